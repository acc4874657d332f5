using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Linq;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Important code of Audit profile. To modify it, need re-index
    /// 
    /// a) default start from: 1970-01-01T12:00:00Z
    /// b) first time cloud config: 365 days
    /// </summary>
    public static class StartFromConfig
    {
        public const string DefaultStartFrom = "1970-01-01T12:00:00Z";
        /// <summary>
        /// A TimeSpan-style value, 365 days, not an absolute time.
        /// </summary>
        public const string DefaultStartFromForCloud = "365.00:00:00";
        public const string DefaultStartFromForCloud_Full = "2014-01-01T12:00:00Z";

        /// <summary>
        /// When set, this overrides both defaults, but not the cloud full-log customers.
        /// </summary>
        public static string StartFrom;

        public static string InitStartFrom(bool cloudMode, string customerId)
        {
            // Listed cloud customers always index from the full-history date, whatever StartFrom
            // holds.
            if (cloudMode && CustomersIndexFullLog.Contains(customerId))
            {
                return DefaultStartFromForCloud_Full;
            }
            if (string.IsNullOrEmpty(StartFrom))
            {
                return cloudMode ? DefaultStartFromForCloud : DefaultStartFrom;
            }
            else
            {
                return StartFrom;
            }
        }

        public static string[] CustomersIndexFullLog = new string[0];
    }
}
