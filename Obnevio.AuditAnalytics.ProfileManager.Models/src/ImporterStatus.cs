using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// The progress of building catalogs
    /// </summary>
    public sealed class ImporterStatus
    {
        /// <summary>
        /// The time of the event of last indexed event, earliest event
        /// </summary>
        [JsonProperty("LET")]
        public DateTime LastEventTime { get; set; }

        /// <summary>
        /// The id of the event of last indexed event, earliest event
        /// </summary>
        [JsonProperty("LEI")]
        public long LastEventId { get; set; }

        /// <summary>
        /// The time of the event of largest indexed event, earliest event
        /// </summary>
        [JsonProperty("LIET")]
        public DateTime LargestIndexedEventTime { get; set; }

        /// <summary>
        ///  The id of the event of largest indexed event, earliest event
        /// </summary>
        [JsonProperty("LIEI")]
        public long LargestIndexedEventId { get; set; }

        /// <summary>
        /// The indexing progress of each file in this catalog
        /// </summary>
        [JsonProperty("IP")]
        public CatalogIndexProgress IndexingProgress = new CatalogIndexProgress();

        /// <summary> File name is id, logs in cache </summary>
        [JsonIgnore]
        public Dictionary<string, AuditLogFile> AuditLogs { get; set; }

        /// <summary>  order by TimeOfDay\id  </summary>
        [JsonProperty]
        private AuditLogFile[] Files { get; set; }
        /// <summary>
        /// Keys compare case-insensitively, so lookups by file id ignore case.
        /// </summary>
        public ImporterStatus() => AuditLogs = new Dictionary<string, AuditLogFile>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// return the oldest log
        /// return null, when MaxStatusLogNumber is not reach max
        /// </summary>
        public AuditLogFile GetOldestLog()
        {
            // Returns a log only once the cache holds exactly MaxStatusLogNumber entries; with
            // fewer, or more, it returns null.
            if (AuditLogs?.Count > 0 && AuditLogs.Count == ProfileManagerSettings.MaxStatusLogNumber)
            {
                // Sorting by DefaultComparer ascending puts the oldest first; an empty set cannot
                // reach here because Count is checked above.
                return AuditLogs.OrderBy(log => log.Value, AuditLogInfo.DefaultComparer).FirstOrDefault().Value;
            }
            return null;
        }

        internal AuditLogFile GetNewestLog()
        {
            // Same comparer sorted descending, so the first entry is the newest; an empty or null
            // cache gives null.
            return AuditLogs?.Count > 0 ? AuditLogs.OrderByDescending(log => log.Value, AuditLogInfo.DefaultComparer).FirstOrDefault().Value : null;
        }

        /// <summary>
        /// The dictionary is JsonIgnore, so its values are copied into the private Files array just
        /// before writing.
        /// </summary>
        [OnSerializing]
        internal void OnSerializing(StreamingContext context)
        {
            // A null cache leaves Files null, and the Files property is then written as null.
            Files = AuditLogs?.Values.ToArray();
        }

        /// <summary>
        /// Rebuilds the cache from Files after reading; if Files is absent, the constructor's empty
        /// dictionary stays.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (Files != null)
            {
                // Ids compare case-insensitively, as in a new cache; for repeated ids the last entry wins.
                AuditLogs = Files.GroupBy(item => item.Id, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.Last(), StringComparer.OrdinalIgnoreCase);
            }
        }

        public bool TryGet(string logId, out AuditLogFile logInfo)
        {
            return AuditLogs.TryGetValue(logId, out logInfo);
        }

        /// <summary>
        /// Searches the logs currently in the AuditLogs cache.
        /// </summary>
        public bool TryGetByGuid(Guid guid, out AuditLogFile logInfo)
        {
            if (AuditLogs == null)
            {
                logInfo = null;
                return false;
            }
            logInfo = AuditLogs.Values.FirstOrDefault(f => f.Guid == guid);
            return logInfo != null;
        }

        public string ToJson(bool indent = true)
        {
            // Ignoring default values drops zero ids, default times and null fields from the
            // output.
            return JsonConvert.SerializeObject(this, new JsonSerializerSettings()
            {
                Formatting = indent ? Formatting.Indented : Formatting.None,
                DefaultValueHandling = DefaultValueHandling.Ignore
            });
        }

        public override string ToString()
        {
            return ToJson(true);
        }
    }
}
