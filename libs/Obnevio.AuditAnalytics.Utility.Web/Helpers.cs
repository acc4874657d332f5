using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json;
using Obnevio.AuditAnalytics.Utility.Helper;

namespace Obnevio.AuditAnalytics.Utility.Web
{
    public static class QueryStringEx
    {
        /// <summary>Builds "k1=v1&amp;k2=v2" from key, value pairs, both URL-encoded.</summary>
        public static string Build(params string[] keyValues)
        {
            var parts = new List<string>();
            for (int i = 0; i + 1 < keyValues.Length; i += 2)
            {
                parts.Add(HttpUtility.UrlEncode(keyValues[i]) + "=" + HttpUtility.UrlEncode(keyValues[i + 1]));
            }
            return string.Join("&", parts);
        }

        /// <summary>The repository named by "repo", else by "repository".</summary>
        public static string GetRepositoryName(this NameValueCollection parameters)
        {
            var repo = parameters["repo"];
            return string.IsNullOrEmpty(repo) ? parameters["repository"] : repo;
        }
    }

    public static class LocaleHelper
    {
        /// <summary>
        /// The first language of the request's Accept-Language that names a culture, else the
        /// current UI culture.
        /// </summary>
        public static CultureInfo GetUserCulture(this HttpRequest request)
        {
            foreach (var language in request?.UserLanguages ?? new string[0])
            {
                try
                {
                    return CultureInfo.GetCultureInfo(language.Split(';')[0].Trim());
                }
                catch (CultureNotFoundException)
                {
                    // Try the next one.
                }
            }
            return CultureInfo.CurrentUICulture;
        }

        /// <summary>The supported language nearest to the request's culture, e.g. "fr" or "zh-Hans".</summary>
        public static string GetBrowserLanguage(HttpRequest request) => GetUserCulture(request).GetLfLang();
    }

    public static class UserAgentHelper
    {
        private static readonly Regex InternetExplorer = new Regex(@"MSIE \d+|Trident/\d+", RegexOptions.Compiled);

        /// <summary>The unsupported browser the request comes from (Internet Explorer), else null.</summary>
        public static string GetUnsupportUa(HttpRequestBase request)
        {
            var match = InternetExplorer.Match(request.UserAgent ?? string.Empty);
            return match.Success ? match.Value : null;
        }
    }

    public static class HttpApiHelper
    {
        public static HttpContent CreateHttpContent(object content) =>
            new StringContent(JsonConvert.SerializeObject(content), Encoding.UTF8, "application/json");
    }
}
