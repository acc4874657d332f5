using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.ApiClient.StreamHandler;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Base class for client-side task "Dynamic Query" and "Modify Change"
    /// </summary>
    [Serializable]
    public class DynamicCustomization
    {
        /// <summary>
        /// Free-text keyword mapping.
        /// </summary>
        [JsonProperty("keyCustomization")]
        public KeyCustomization[] KeyCustomizations { get; set; }
    }

    /// <summary>
    /// Used by task "Dynamic Query".
    /// </summary>
    [Serializable]
    public sealed class RequestDataCustomization : DynamicCustomization
    {
        /// <summary>
        /// The similar feature of <see cref="KeyCustomizations"/> but for values in free-text keywords queries (e.g. <c>name:foo OR bar</c>).
        /// </summary>
        public string ValueCustomization { get; set; }

        /// <summary>
        /// Create a copy of <see cref="RequestDataCustomization"/> with localized <see cref="KeyCustomization.DisplayName"/>.
        /// </summary>
        public RequestDataCustomization GetCustomzed(CultureInfo culture)
        {
            // Builds a new instance, so the stored customization stays unlocalized. A null
            // KeyCustomizations array stays null instead of becoming empty.
            return new RequestDataCustomization()
            {
                KeyCustomizations = KeyCustomizations?.Select(key => key.GetCustomized(culture)).ToArray(),
                ValueCustomization = ValueCustomization
            };
        }
    }

    /// <summary>
    /// Used by task "Modify Change".
    /// </summary>
    [Serializable]
    public sealed class ChangesCustomization : DynamicCustomization
    {
        /// <summary>
        /// Create a copy of <see cref="ChangesCustomization"/> with localized <see cref="KeyCustomization.DisplayName"/>.
        /// </summary>
        public ChangesCustomization GetCustomzed(CultureInfo culture)
        {
            // Same as the request variant. Keys are localized into fresh copies, and null stays
            // null.
            return new ChangesCustomization()
            {
                KeyCustomizations = KeyCustomizations?.Select(key => key.GetCustomized(culture)).ToArray() 
                                }; 
        }
    }

    /// <summary>
    /// Mapping and localization. It is used for both <see cref="ChangesCustomization"/> and <see cref="RequestDataCustomization"/>
    /// </summary>
    [Serializable]
    public sealed class KeyCustomization
    {

        /// <summary>
        /// Matching the key in the audit <see cref="Key"/> (i.e. "Creator" matches Audit.User)
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public string Key { get; set; }
        
        /// <summary>
        /// The value used to replace the <see cref="Key"/> in all strings (like English, Chinese, Japanese, etc.)  
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        public string DisplayName { get; set; }

        /// <summary>
        /// If the key pointed to a collection or a complex object (and it can be modeled as a <i>Dictionary</i>).
        /// When <c>true</c>, the UI must support sub-keys. 
        /// For example, the property <c>name id="11"</c> should be matched with the key (i.e. creator) by the sub-key “id".
        /// </summary>
        public bool Expandable { get; set; }

        /// <summary>
        /// The type of the properties. Must be one of the values in <see cref="JsonKeyType.KnownTypes"/>.
        /// </summary>
        public string Type { get; set; }


        /// <summary>
        /// The localization for <see cref="DisplayName"/>. Where Keys in the dictionary are lower cased culture code (e.g. "en", "zh-cn", "de-at", etc.).
        /// </summary>
        public IDictionary<string, string> Localization { get; set; }

        /// <summary>
        /// Limited value mapping (use this mapping when the value is an enum).
        /// </summary>
        public IDictionary<string, string> ValueMapping { get; set; }

        /// <summary>
        /// The localization for each <see cref="ValueMapping"/> item. Where Keys in the dictionary are lower cased culture code (e.g. "en", "zh-cn", "de-at", etc.).
        /// </summary>
        public IDictionary<string, IDictionary<string, string>> ValueLocalization { get; set; }

        /// <summary>
        /// The service URL to provide <see cref="ValueMapping"/>.
        /// </summary>
        public string ValuesProvider { get; set; }

        /// <summary>
        /// Retrieves the localized string for this customization's display name.
        /// </summary>
        /// <param name="culture">The culture for localization.</param>
        /// <returns>The localized display name.</returns>
        public string GetLocalizedName(CultureInfo culture)
        {
            // Localization may be null. DisplayName is passed in as the fallback text for the
            // lookup.
            return CultureInfoExtensionHelper.GetLocalizedString(culture, Localization, DisplayName);
        }

        /// <summary>
        /// Retrieves the localized value mappings for this customization.
        /// </summary>
        /// <param name="culture">The culture for localization.</param>
        /// <returns>The localized mapping dictionary, or <c>null</c> if no value mapping exists.</returns>
        public IDictionary<string, string> GetLocalizedValues(CultureInfo culture)
        {
            // Without a base mapping there is nothing to localize, so null is returned even when
            // ValueLocalization holds entries.
            if (ValueMapping == null) { return null; }
            return CultureInfoExtensionHelper.GetLocalizedStrings(culture, ValueLocalization, ValueMapping);
        }

        /// <summary>
        /// Create a copy of this objects with localized name defined in <see cref="Localization"/>.
        /// </summary>
        public KeyCustomization GetCustomized(CultureInfo culture) => new KeyCustomization()
        {
            Key = this.Key,
            DisplayName = GetLocalizedName(culture),
            Expandable = this.Expandable,
            Type = this.Type,
            ValueMapping = GetLocalizedValues(culture),
            ValuesProvider = this.ValuesProvider,
        };


        /// <summary>
        /// Default comparer (comparing only by <see cref="Key"/>).
        /// </summary>
        public static readonly IEqualityComparer<KeyCustomization> DefaultComparer = new EqualityComparer();

        /// <summary>
        /// Comprehensive comparison (finding if keys have been modified from default).
        /// </summary>
        public static readonly IEqualityComparer<KeyCustomization> CompleteComparer = new CompleteEqualityComparer();

        /// <summary>
        /// Key and Type are matched ignoring case, but DisplayName is matched exactly. A change of
        /// display-name casing alone therefore counts as a modification. A null field hashes the
        /// same as an empty string.
        /// </summary>
        private class CompleteEqualityComparer : IEqualityComparer<KeyCustomization> {

            /// <summary>
            /// Compares the <see cref="Key"/>,<see cref="Type"/>, and <see cref="DisplayName"/> of two objects.
            /// </summary>
            public bool Equals(KeyCustomization x, KeyCustomization y)
            {
                if (ReferenceEquals(x, y)) { return true; }
                if (x is null || y is null) { return false; }
                return string.Equals(x.Key, y.Key, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(x.Type, y.Type, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(x.DisplayName, y.DisplayName);
            }

            /// <summary>
            /// Generates a hash code based on the <see cref="Key"/>, <see cref="Type"/>, and <see cref="DisplayName"/>.
            /// </summary>
            public int GetHashCode(KeyCustomization obj)
            {
                // Returns 0 for null so that the hash agrees with Equals, which treats two nulls
                // as equal.
                if (obj == null) { return 0; }
                unchecked
                {
                    return ((StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Key ?? string.Empty) * 397)
                        ^ StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Type ?? string.Empty)) * 397
                        ^ (obj.DisplayName ?? string.Empty).GetHashCode();
                }
            }
        }

        /// <summary>
        /// Matches on Key alone, ignoring case. Two customizations for the same key count as
        /// duplicates even if Type or DisplayName differ.
        /// </summary>
        private class EqualityComparer : IEqualityComparer<KeyCustomization>
        {

            /// <summary>
            /// Compares the <see cref="Key"/> of two objects (case-insensitive).
            /// </summary>
            public bool Equals(KeyCustomization x, KeyCustomization y)
            {
                if (ReferenceEquals(x, y)) { return true; }
                if (x is null || y is null) { return false; }
                return string.Equals(x.Key, y.Key, StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>
            /// Generates a hash code based on the <see cref="Key"/> string.
            /// </summary>
            public int GetHashCode(KeyCustomization obj)
            {
                // The hash ignores case, matching Equals, so keys differing only in case hash
                // the same.
                if (obj == null || string.IsNullOrEmpty(obj.Key)) { return 0; }
                return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Key);
            }
        }
    }
}
