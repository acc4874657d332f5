using Obnevio.AuditAnalytics.ApiClient.JsonHandler;
using Newtonsoft.Json;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Represents the current progress and status of a catalog reindexing process from FTS.
    /// </summary>
    /// <remarks>
    /// This class maps to the JSON response of the FTS reindexing status API.
    /// </remarks>
    public sealed class CatalogIndexProgress
    {
        /// <summary>
        /// The calculated status of the reindexing operation (e.g., Running, Completed, Error).
        /// </summary>
        [JsonProperty]
        public CalculatedStatus Status { get; set; }

        /// <summary>
        /// Total number of files expected to be indexed.
        /// </summary>
        [JsonProperty]
        public uint TotalFilesCount { get; set; }

        /// <summary>
        /// Number of files that have been successfully indexed so far.
        /// </summary>
        [JsonProperty]
        public uint IndexedFilesCount { get; set; }
    }
}
