/*
 * Names a tag that groups event type names under one display name, with optional localizations.
 * The static comparers order and match tags by TagName ignoring case, the same scheme
 * AuditEventType uses for EventName.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    [Serializable]
    public class AuditEventTypeTag
    {
        public static Comparer<AuditEventTypeTag> DefaultComparer { get; } = Comparer<AuditEventTypeTag>.Create((left, right) =>
        {
            return string.Compare(left?.TagName, right?.TagName, true);
        });

        [JsonProperty("eventNameTag")]
        public string TagName { get; set; }

        [JsonProperty("eventNameTagDisplayName")]
        public string DisplayName { get; set; }

        [JsonProperty("eventNameTagDisplayNameLocalization")]
        public IDictionary<string, string> Localization { get; set; }

        /// <summary>
        /// Plain name strings, not AuditEventType objects.
        /// </summary>
        [JsonProperty("eventNames")]
        public string[] EventNames { get; set; }

        public AuditEventTypeTag()
        {
        }

        /// <summary>
        /// Shallow copy: the EventNames array and Localization dictionary are shared with the
        /// source, so edits to either show in both.
        /// </summary>
        public AuditEventTypeTag(AuditEventTypeTag source)
        {
            TagName = source.TagName;
            DisplayName = source.DisplayName;
            Localization = source.Localization;
            EventNames = source.EventNames;
        }

        [NonSerialized]
        public static readonly IEqualityComparer<AuditEventTypeTag> DefaultEqualityComparer = new AuditEventTypeTagEqualityComparer();

        private class AuditEventTypeTagEqualityComparer : IEqualityComparer<AuditEventTypeTag>
        {
            public bool Equals(AuditEventTypeTag left, AuditEventTypeTag right)
            {
                if (left == right)
                {
                    return true;
                }

                if (left == null || right == null)
                {
                    return false;
                }

                // Ordinal, case-insensitive match; two tags with null TagName compare equal.
                return string.Equals(left.TagName, right.TagName, StringComparison.OrdinalIgnoreCase);
            }

            public int GetHashCode(AuditEventTypeTag obj)
            {
                // Returns 0 for a null tag or a null name, in line with Equals.
                if (obj?.TagName == null)
                {
                    return 0;
                }

                return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.TagName);
            }
        }
    }
}
