using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Obnevio.AuditAnalytics.Utility.Helper;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Represent one audit log found in audit source
    /// </summary>
    public class AuditLogInfo
    {
        /// <summary>
        /// Artificial log name for audit data found in audit trail index
        /// </summary>
        public const string CurrentLogName = "Current";

        /// <summary>
        /// Orders logs by last event id, then end time, then last modified time, then id, so logs
        /// sort in event order with ties settled the same way every time.
        /// </summary>
        public static readonly Comparer<AuditLogInfo> DefaultComparer = Comparer<AuditLogInfo>.Create(CompareAuditLog);

        /// <summary>
        /// Matches names like "&lt;repo&gt;-&lt;yyyyMMdd&gt;-&lt;n&gt;.log"; the trailing number is
        /// read as seconds added to that date.
        /// </summary>
        private static readonly Regex pattern_ra = new Regex(@"^(?'repo'.+)-(?'date'\d{8})-(?'suffix'\d+).log", RegexOptions.Compiled);

        /// <summary>
        /// Matches names like "&lt;time&gt;_&lt;first id&gt;_&lt;last id&gt;....log", where time is
        /// milliseconds since the Unix epoch.
        /// </summary>
        private static readonly Regex pattern_s3 = new Regex(@"^(?'time'\d+)_(?'firstEventId'\d+)_(?'lastEventId'\d+).*.log", RegexOptions.Compiled);

        /// <summary>
        /// Pattern for name of log file that originally exported from S3
        /// </summary>
        private static readonly Regex pattern_s3Name = new Regex(@"^(\d{8})_(?'time'\d+)_(?'firstEventId'\d+)_(?'lastEventId'\d+).*.log", RegexOptions.Compiled);

        /// <summary>
        /// Filename of import
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Serialized form of the log name, omitted when it equals the id
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("N")]
        public string Name2 // get/set proxy
        {
            // Returns null while Name equals Id, so the name is left out of the JSON and rebuilt
            // from Id when it is read back.
            get
            {
                if (!IsIdDeserialisable())
                    return Name;
                return null; // there's no point to serialize this since it can be deserialized from Id
            }
            set
            {
                Name = value;
            }
        }

        /// <summary>
        /// The name of log, such as log id or current
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Name { get; set; }

        /// <summary>
        /// The event id in the first event in the log, serialize only
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("FI")]
        public long FirstEventId { get; set; }

        /// <summary>
        /// The event id in the last event in the log, serialize only
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("LI")]
        public long LastEventId { get; set; }

        /// <summary>
        /// Timestamp of start time of this log
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DateTime StartTimestamp => StartTimestampUtc.ToLocalTime();

        /// <summary>
        /// Timestamp of start time of this log in UTC, serialize only
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ST")]
        public DateTime StartTimestampUtc { get; set; }

        /// <summary>
        /// Timestamp of end time of this log
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DateTime EndTimestamp => EndTimestampUtc.ToLocalTime();

        /// <summary>
        /// Timestamp of end time of this log in UTC, serialize only
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ET")]
        public DateTime EndTimestampUtc { get; set; }

        /// <summary>
        /// Size of log, in bytes
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("S")]
        public long FileSize { get; set; }

        /// <summary>
        /// Unique id for this file
        /// </summary>
        public Guid Guid { get; set; }

        /// <summary>
        /// Log schema version
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Version { get; set; }

        /// <summary>
        /// Specify whether log file is compressed
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsCompressed { get; set; }

        /// <summary>
        /// File last modified time
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DateTime LastModified => LastModifiedUtc.ToLocalTime();

        /// <summary>
        /// File last modified time in UTC, serialize only
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("MT")]
        public DateTime LastModifiedUtc { get; set; }

        /// <summary>
        /// Whether this is the artificial current log, whose content can still change
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool CanBeChanged => CurrentLogName.Equals(Name, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// A null log sorts before any non-null log, and two nulls are equal. The final step
        /// assumes Id is not null.
        /// </summary>
        public static int CompareAuditLog(AuditLogInfo firstLog, AuditLogInfo secondLog)
        {
            if (firstLog == null)
            {
                if (secondLog == null)
                    return 0;

                return -1;
            }
            if (secondLog == null)
                return 1;

            if (firstLog.LastEventId < secondLog.LastEventId) return -1;
            if (firstLog.LastEventId > secondLog.LastEventId) return 1;
            if (firstLog.EndTimestampUtc < secondLog.EndTimestampUtc) return -1;
            if (firstLog.EndTimestampUtc > secondLog.EndTimestampUtc) return 1;
            if (firstLog.LastModifiedUtc < secondLog.LastModifiedUtc) return -1;
            if (firstLog.LastModifiedUtc > secondLog.LastModifiedUtc) return 1;
            // Ordinal-insensitive string comparison on Id is the last tiebreak once events and
            // times are all equal.
            return firstLog.Id.CompareTo(secondLog.Id);
        }

        /// <summary>
        /// Parses from Name, minus the export prefix if there is one, not from Id directly.
        /// </summary>
        public void TryParseLogInfoFromName()
        {
            TryParseLogInfoFromName(GetFileName());
        }

        /// <summary>
        /// Leaves every property unchanged when no pattern matches. Parse failures, such as a
        /// suffix too big for int, are logged and swallowed, so fields may be partly set.
        /// </summary>
        public void TryParseLogInfoFromName(string fileName)
        {
            try
            {
                var match = pattern_ra.Match(fileName);
                if (match.Success)
                {
                    // For example "repo-20240102-3600.log" gives 2024-01-02 01:00:00 UTC.
                    EndTimestampUtc = DateTime.SpecifyKind(
                        DateTime.ParseExact(match.Result("${date}"), "yyyyMMdd", CultureInfo.InvariantCulture)
                        .AddSeconds(int.Parse(match.Result("${suffix}"))), DateTimeKind.Utc);
                    return;
                }

                match = pattern_s3.Match(fileName);
                if (match.Success)
                {
                    // embed unit is ms
                    EndTimestampUtc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(long.Parse(match.Result("${time}")));
                    FirstEventId = long.Parse(match.Result("${firstEventId}"));
                    LastEventId = long.Parse(match.Result("${lastEventId}"));
                }
            }
            catch (Exception e)
            {
                LogHelper.Log(e, null);
            }
        }

        private string GetFileName()
        {
            // The prefix is cut only when Name equals Id, meaning the name came from a file name.
            if (IsIdDeserialisable() && pattern_s3Name.IsMatch(Name))
            {
                return Name.Substring(9);
            }

            return Name;
        }

        /// <summary>
        /// Runs after JSON reading. A missing "N" means the name was left out because it equaled
        /// Id, so it is rebuilt and the times and ids are parsed again from the name.
        /// </summary>
        [OnDeserialized]
        internal void CorrectProperties(StreamingContext context)
        {
            if (string.IsNullOrEmpty(Name))
            {
                Name = Id;
                TryParseLogInfoFromName();
            }
        }

        private bool IsIdDeserialisable()
        {
            return Id == Name;
        }
    }
}
