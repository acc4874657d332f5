/*
 * Describes an audit event type: its name, display name, localized names and customization
 * settings, with JSON names fixed by attributes. The two static comparers order and match
 * instances by EventName ignoring case, so two types whose names differ only in case count as the
 * same.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    [Serializable]
    public class AuditEventType
    {
        public static Comparer<AuditEventType> DefaultComparer { get; } = Comparer<AuditEventType>.Create((left, right) =>
        {
            return string.Compare(left?.EventName, right?.EventName, true);
        });

        [JsonProperty("eventName")]
        public string EventName { get; set; }

        [JsonProperty("eventNameDisplayName")]
        public string DisplayName { get; set; }

        [JsonProperty("eventNameDisplayNameLocalization")]
        public IDictionary<string, string> Localization { get; set; }

        [JsonProperty("changesCustomization")]
        public ChangesCustomization ChangesCustomization { get; set; }

        public RequestDataCustomization RequestDataCustomization { get; set; }

        public AuditEventType()
        {
        }

        /// <summary>
        /// Shallow copy: the Localization dictionary and both customization objects are shared with
        /// the source, not duplicated. A null source throws NullReferenceException.
        /// </summary>
        public AuditEventType(AuditEventType source)
        {
            EventName = source.EventName;
            DisplayName = source.DisplayName;
            Localization = source.Localization;
            ChangesCustomization = source.ChangesCustomization;
            RequestDataCustomization = source.RequestDataCustomization;
        }

        public string GetLocalizedDisplayName(CultureInfo culture)
        {
            // Passes the Localization map and DisplayName as given to the GetLocalizedString
            // culture extension.
            return culture.GetLocalizedString(Localization, DisplayName);
        }

        [NonSerialized]
        public static readonly IEqualityComparer<AuditEventType> DefaultEqualityComparer = new AuditEventTypeEqualityComparer();

        private class AuditEventTypeEqualityComparer : IEqualityComparer<AuditEventType>
        {
            public bool Equals(AuditEventType left, AuditEventType right)
            {
                // The reference check covers the same instance and two nulls. Two instances with
                // null EventName are also equal, since string.Equals treats two nulls as equal.
                if (left == right)
                {
                    return true;
                }

                if (left == null || right == null)
                {
                    return false;
                }

                return string.Equals(left.EventName, right.EventName, StringComparison.OrdinalIgnoreCase);
            }

            public int GetHashCode(AuditEventType obj)
            {
                // A null instance or null name hashes to 0, consistent with Equals treating two
                // null names as equal.
                if (obj?.EventName == null)
                {
                    return 0;
                }

                return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.EventName);
            }
        }
    }
}
