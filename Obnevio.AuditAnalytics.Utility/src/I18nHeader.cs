/*
 * Moves the caller's culture between client and service: outgoing calls carry the current thread
 * culture, either as a SOAP "International" header in the ws-i18n namespace or as an HTTP
 * Accept-Language header, and incoming calls read that header back to set the thread's culture and
 * UI culture. The Set methods read the current outgoing operation context and the Init methods the
 * incoming one, so each needs an active call.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Threading;

namespace Obnevio.AuditAnalytics.Utility
{
    [DataContract(Namespace = "http://vendor.example/namespaces/audit-analytics/v1", Name = "International")]
    public class I18nHeader
    {
        const string DefaultLanguage = "en-us";

        [DataMember(Name = "Locale")]
        public string Locale { get; set; }

        [DataMember(Name = "TZ")]
        public string TimeZone { get; set; }

        public static void SetI18nHeader()
        {
            // Only Locale is filled in; TimeZone stays null in the sent header.
            var i18nHeader = new I18nHeader
            {
                Locale = Thread.CurrentThread.CurrentCulture.Name
            };

            MessageHeader header = MessageHeader.CreateHeader("International", "http://www.w3.org/2005/09/ws-i18n", i18nHeader);
            OperationContext.Current.OutgoingMessageHeaders.Add(header);
        }

        public static void SetWebI18nHeader()
        {
            WebOperationContext.Current.OutgoingRequest.Headers.Add("Accept-Language", Thread.CurrentThread.CurrentCulture.Name);
        }

        public static void InitI18nFromHeader()
        {
            var headers = OperationContext.Current.IncomingMessageHeaders;
            var headerIndex = headers.FindHeader("International", "http://www.w3.org/2005/09/ws-i18n");
            // FindHeader returns -1 when the header is absent, leaving the thread culture as it
            // is.
            if (headerIndex <= -1)
            {
                return;
            }
            try
            {
                var i18nHeader = headers.GetHeader<I18nHeader>(headerIndex);
                i18nHeader.SetupLocale();
            }
            catch (Exception e)
            {
                // A header that fails to deserialize, or a locale that CultureInfo rejects, is
                // logged and ignored, so the call proceeds with the current culture.
                Helper.LogHelper.Log(e);
            }
        }


        public static void InitWebI18nFromHeader()
        {
            // Entries without a q value count as 1.0, and the stable sort keeps header order among
            // ties, so "fr;q=0.5,de" picks de.
            var languages = WebOperationContext.Current.IncomingRequest.Headers.Get("Accept-Language")
                ?.Split(',')
                .Select(StringWithQualityHeaderValue.Parse)
                .OrderByDescending(s => s.Quality ?? 1.0)
                .ToArray();

            // A missing header falls back to en-us.
            var lang = languages == null || languages.Length == 0 ? DefaultLanguage : languages[0].Value;

            if (!string.IsNullOrEmpty(lang))
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(lang);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);

                I18n.Properties.LogResource.Culture = null;
                I18n.Properties.UIResource.Culture = null;
            }
        }


        /// <summary>
        /// Sets the thread culture and lets both resources use the thread UI culture, so logged and
        /// UI messages follow the caller's locale.
        /// </summary>
        void SetupLocale()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Locale);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Locale);

            I18n.Properties.LogResource.Culture = null;
            I18n.Properties.UIResource.Culture = null;
        }

        class AcceptLanguage
        {
            public string Lang { get; set; }
            public int Weight { get; set; } = 1;
        }

    }
}
