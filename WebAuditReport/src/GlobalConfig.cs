using Obnevio.AuditAnalytics.Utility;
using System;

namespace WebAuditReport
{
    /// <summary>
    /// Global configuration
    /// </summary>
    public static class GlobalConfig
    {
        /// <summary>
        /// App Path
        /// </summary>
        public static string AppPath
        {
            // This is the base directory of the application domain, which includes the trailing
            // separator.
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// Set whether "COMMON" should be set in first tab
        /// </summary>
        public static bool bPutCommonsOnTop = true;
        /// <summary>
        /// Set here but not read in this class.
        /// </summary>
        public static bool bNoEventChecks = true;
        /// <summary>
        /// Common table name for each query
        /// </summary>
        public static string CommonTable = "audit_event";
        /// <summary>
        /// ID of common table
        /// </summary>
        public static string CommonID = "event_id";
        /// <summary>
        /// Event type column name
        /// </summary>
        public static string EventTypeCol = "audit_event.event_type";
        /// <summary>
        /// Timestamp column name
        /// </summary>
        public static string EventTimeCol = "event_time";
        /// <summary>
        /// Trustee column name
        /// </summary>
        public static string TrusteeCol = "trustee";
        /// <summary>
        /// All events view name
        /// </summary>
        public static string AllView = "all_events";
        /// <summary>
        /// ID of common group
        /// </summary>
        public static string CommonGroupID = "COMMON";
    }
}
