using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Describes a mapping for custom event sources.
    /// </summary>
    /// <remarks>
    /// It allows the client to override standard event source names with custom acronyms and localizations.
    /// </remarks>
    public class EventSourceInfo
    {
        /// <summary>
        /// The acronym key used for matching.
        /// </summary>
        [JsonProperty(PropertyName = "acronyms")]
        public string Acronyms { get; set; }

        /// <summary>
        /// The display name of the event source.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// The localized display names. Where keys in the dictionary are the lower-cased culture codes 
        /// (e.g., "en", "zh-cn", "de-at", etc.).
        /// </summary>
        [JsonProperty(Required = Required.Default, PropertyName = "localization")]
        public IDictionary<string, string> Localization { get; set; }
    }
}
