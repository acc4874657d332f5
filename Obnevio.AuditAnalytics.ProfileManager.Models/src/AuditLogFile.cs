/*
 * Tracks a single audit log file on top of the shared AuditLogInfo metadata: its repository, its
 * download and parse locations, and how far processing got. Progress is packed into two bits
 * serialized as PF. IsFinished reads true only once the inherited CanBeChanged is false.
 * UpdateInfo merges metadata from another record of the log without overwriting event ids already
 * set. CleanParsed deletes parsed output and resets the parse state.
 */
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    public class AuditLogFile : AuditLogInfo
    {
        [JsonIgnore]
        private bool isFinished;

        [JsonProperty("R")]
        public string RepositoryName;

        [JsonIgnore]
        public DateTime DownloadAt { get { return DownloadAtUtc.ToLocalTime(); } }

        [JsonIgnore]
        public DateTime DownloadAtUtc { get; set; }

        [JsonProperty("IC")]
        public long IndexedCount { get; set; }

        [JsonIgnore]
        public string LocalPath { get; set; }

        [JsonIgnore]
        public string ParsedPath { get; set; }

        [JsonIgnore]
        public bool IsParsedLogCompressed { get; set; }

        public int EventCount { get; set; } = 0;

        [JsonIgnore]
        public bool IsParsed { get; set; }

        [JsonIgnore]
        public bool IsFinished
        {
            // The stored flag is masked by CanBeChanged, so a log that can still change never
            // reads as finished, even when PF had bit 2 set.
            get { return !CanBeChanged && isFinished; }
            set { isFinished = value; }
        }

        [JsonProperty("PF")]
        public int Flag
        {
            // Bit 1 is IsParsed and bit 2 is the effective IsFinished: parsed and finished gives
            // 3, finished alone gives 2. For a log that can still change, bit 2 is never written.
            get
            {
                return (IsParsed ? 1 : 0)
                    + (IsFinished ? 2 : 0);
            }
            set
            {
                // Higher bits are ignored; e.g. 6 sets IsParsed false and stores isFinished true.
                IsParsed = (value & 1) == 1;
                IsFinished = (value & 2) == 2;
            }
        }

        public AuditLogFile()
        {
        }

        /// <summary>
        /// Copies the base fields and normalizes all three timestamps to UTC; paths, counts and
        /// flags keep their defaults.
        /// </summary>
        public AuditLogFile(AuditLogInfo log)
        {
            Id = log.Id;
            Name = log.Name;
            StartTimestampUtc = GetUtcDateTime(log.StartTimestampUtc);
            EndTimestampUtc = GetUtcDateTime(log.EndTimestampUtc);
            FileSize = log.FileSize;
            Guid = log.Guid;
            FirstEventId = log.FirstEventId;
            LastEventId = log.LastEventId;
            Version = log.Version;
            IsCompressed = log.IsCompressed;
            LastModifiedUtc = GetUtcDateTime(log.LastModifiedUtc);
        }

        internal IDictionary<string, object> GetLogAttributes()
        {
            return LogHelper.BuildAttributes("data_source", RepositoryName);
        }

        private static DateTime GetUtcDateTime(DateTime dt)
        {
            // Unspecified values are only relabeled as UTC with no shift, so 10:00 stays 10:00.
            // Local values are converted, and UTC values pass through.
            switch (dt.Kind)
            {
                case DateTimeKind.Unspecified:
                    // Specify it as utc
                    return DateTime.SpecifyKind(dt, DateTimeKind.Utc);
                case DateTimeKind.Local:
                    return dt.ToUniversalTime();
            }

            return dt;
        }

        public void CleanParsed()
        {
            // Only the parse state is reset; IsFinished, LocalPath and the counts are left as they
            // were.
            IsParsed = false;

            if (!string.IsNullOrEmpty(ParsedPath))
            {
                // Compressed output is one file and uncompressed output is a directory, so the
                // delete call follows IsParsedLogCompressed.
                if (IsParsedLogCompressed)
                {
                    // Delete compressed file
                    if (File.Exists(ParsedPath))
                        File.Delete(ParsedPath);
                }
                else
                {
                    // Delete directory
                    Common.SafeDeleteDirectory(ParsedPath);
                }
            }

            ParsedPath = null;
        }

        /// <summary>
        /// RepositoryName, Guid, IsCompressed and Version are always taken from logFile, while
        /// first and last event data are filled only while still 0. With both ids at 0, an update
        /// carrying First 100 and Last 0 sets only the start. A later one with Last 500 sets the
        /// end, and this method never overwrites either afterwards. Returns this for chaining.
        /// </summary>
        public AuditLogFile UpdateInfo(AuditLogFile logFile)
        {
            RepositoryName = logFile.RepositoryName;

            if (FirstEventId == 0)
            {
                StartTimestampUtc = logFile.StartTimestampUtc;
                // Ensure that first event id equals indexed-start id when updating indexed log
                FirstEventId = logFile.FirstEventId;
            }

            Guid = logFile.Guid;
            IsCompressed = logFile.IsCompressed;
            Version = logFile.Version;

            if (LastEventId == 0 && logFile.LastEventId != 0)
            {
                // If uploading unfinished .audevt, ignore end timestamp and last event id
                LastEventId = logFile.LastEventId;
                EndTimestampUtc = logFile.EndTimestampUtc;
            }

            return this;
        }
    }
}
