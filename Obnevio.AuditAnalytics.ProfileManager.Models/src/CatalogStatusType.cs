using Newtonsoft.Json;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Status carries the text values Running or Failed. Which other fields apply depends on that
    /// value.
    /// </summary>
    public class CatalogStatusType
    {
        /// <summary>
        /// Running, Failed
        /// </summary>
        [JsonProperty]
        public string Status { get; set; }

        /// <summary>
        /// Error message when catalog statis is Failed
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Progress details that would only be valid when catalog status is Running
        /// </summary>
        [JsonProperty]
        public CatalogIndexProgress Progress { get; set; }
    }
}
