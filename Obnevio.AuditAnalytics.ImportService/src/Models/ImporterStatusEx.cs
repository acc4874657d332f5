using Obnevio.AuditAnalytics.AuditLogConverter.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using System;
using System.Linq;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    internal static class ImporterStatusEx
    {
        /// <summary>
        /// Captured once when the type is first used; the Configuration value read in GetOldestLog
        /// is read live, so the two can differ if the configuration changes afterward.
        /// </summary>
        static readonly int maxStatusLogNumber = Configuration.Instance.MaxStatusLogNumber;

        internal static AuditLogFile GetOldestLog(this ImporterStatus status)
        {
            // An oldest log is reported only when the status list is exactly at its capacity;
            // below capacity the result is null.
            if (status.AuditLogs?.Count > 0 && status.AuditLogs.Count == Configuration.Instance.MaxStatusLogNumber)
            {
                return status.AuditLogs.OrderBy(l => l.Value, AuditLogInfo.DefaultComparer).FirstOrDefault().Value;
            }
            return null;
        }

        internal static AuditLogFile GetNewestLog(this ImporterStatus status)
        {
            if (status.AuditLogs?.Count > 0)
            {
                return status.AuditLogs.OrderByDescending(l => l.Value, AuditLogInfo.DefaultComparer).FirstOrDefault().Value;
            }
            return null;
        }

        internal static void AddImportedLog(this ImporterStatus status, AuditLogFile logInfo)
        {
            // Keyed by log Id, so re-adding the same Id replaces the entry instead of duplicating
            // it.
            status.AuditLogs[logInfo.Id] = logInfo;
        }

        internal static void RemoveOldImportLog(this ImporterStatus status)
        {
            // Keeps the newest entries up to the limit, ordered by AuditLogInfo.DefaultComparer,
            // and discards the rest.
            status.AuditLogs = status.AuditLogs
                .OrderByDescending(l => l.Value, AuditLogInfo.DefaultComparer)
                .Take(maxStatusLogNumber)
                .ToDictionary(log => log.Key, log => log.Value);
        }

        internal static bool IsFileValid(this ImporterStatus status, AuditLogFile log)
        {
            AuditLogFile currentLog = status.GetNewestLog();
            // A log with the same Id as the newest recorded log is accepted so that it can be
            // resumed; two null Ids also compare as equal.
            if (string.Equals(currentLog?.Id, log?.Id))
            {
                return true;
            }

            // check if it's an older log based on the recorded firstEventId, lastEventId
            if (AuditLogInfo.CompareAuditLog(currentLog, log) < 0)
            {
                // the "older" log in question is the last log
                if (currentLog == null)
                {
                    // With no recorded log, any candidate that compares as newer is accepted.
                    return true;
                }
                else
                {
                    // new log's first entry id is greater than curr log's last entry id --> log is new file
                    // eventId restart should be associated with the change in time --> time start should be either the same or greater OR there is no timestamp
                    return (log.FirstEventId >= currentLog.LastEventId) && (log.StartTimestampUtc == default || log.StartTimestampUtc >= currentLog.StartTimestampUtc);
                }
            }
            return false;
        }

        /// <summary>
        /// An event must be strictly newer by id and not older by time; an event with an equal id
        /// is rejected, while an equal time is allowed.
        /// </summary>
        internal static bool IsEventValid(this ImporterStatus status, AuditEvent auditEvent)
        {
            // the check is done on the event (after log file is determined to be new)
            // the newest log is determined by eventId largest for validation
            return auditEvent.EventId > status.LargestIndexedEventId &&
                auditEvent.EventTime >= status.LargestIndexedEventTime;
        }
    }
}
