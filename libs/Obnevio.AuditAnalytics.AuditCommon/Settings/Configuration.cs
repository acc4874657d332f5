using System;
using System.Configuration;
using System.Globalization;

namespace Obnevio.AuditAnalytics.AuditCommon.Settings
{
    /// <summary>
    /// The site's settings, read from the appSettings of its web.config.
    /// </summary>
    public static class Configuration
    {
        public static bool IsCloud => GetBool(nameof(IsCloud));

        public static bool IsCloudDevEnv => GetBool(nameof(IsCloudDevEnv));

        /// <summary>The site's anonymous mode: every request runs as the anonymous user.</summary>
        public static bool AllowAnonymous => GetBool(nameof(AllowAnonymous));

        public static bool AllowOldBrowsers => GetBool(nameof(AllowOldBrowsers));

        /// <summary>When set, pages redirect to https on this host name.</summary>
        public static string Hostname => Get(nameof(Hostname));

        public static Uri ReportServiceEndpoint => new Uri(Get(nameof(ReportServiceEndpoint)));

        /// <summary>How long a call to the report service may take; the setting is in seconds.</summary>
        public static TimeSpan ServiceRequestTimeout => TimeSpan.FromSeconds(GetInt(nameof(ServiceRequestTimeout), 600));

        /// <summary>The folder server-side exports are written under.</summary>
        public static string ExportFolder => Environment.ExpandEnvironmentVariables(Get(nameof(ExportFolder)) ?? string.Empty);

        public static int RowsInExcel => GetInt(nameof(RowsInExcel), 1000000);

        /// <summary>Cells fetched per search request while exporting.</summary>
        public static int CellsPerRequest => GetInt(nameof(CellsPerRequest), 100000);

        /// <summary>Days covered by the default date range filter.</summary>
        public static int DateRange => GetInt(nameof(DateRange), 7);

        /// <summary>Minutes a data source's schema stays cached after its last use.</summary>
        public static int SchemaCacheLiftTime => GetInt(nameof(SchemaCacheLiftTime), 30);

        public static bool AnalyticsEngineEnabled => GetBool(nameof(AnalyticsEngineEnabled));

        public static Uri AnalyticsEngineUri => new Uri(Get(nameof(AnalyticsEngineUri)));

        public static bool UsePrometheus => GetBool(nameof(UsePrometheus));

        public static bool HideSourceSelector => GetBool(nameof(HideSourceSelector));

        public static bool HideObjectSearchOption => GetBool(nameof(HideObjectSearchOption));

        public static string LfTrackingKey => Get(nameof(LfTrackingKey));

        public static string LfTrackingEnv => Get(nameof(LfTrackingEnv));

        /// <summary>Catalogs whose chart fields still carry the old tag field type; comma separated.</summary>
        public static string[] DeprecatedTemplateGeneralCatalog =>
            (Get(nameof(DeprecatedTemplateGeneralCatalog)) ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        public static Mode Mode => Enum.TryParse(Get(nameof(Mode)), true, out Mode mode) ? mode : Mode.Normal;

        /// <summary>
        /// A fixed "now" for one customer's queries, from the setting "Now:&lt;customerId&gt;" (UTC, ISO 8601);
        /// null when there is none.
        /// </summary>
        public static DateTime? GetConfigedNow(string customerId)
        {
            var value = Get("Now:" + customerId);
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var now))
            {
                return now;
            }
            return null;
        }

        private static string Get(string key) => ConfigurationManager.AppSettings[key];

        private static bool GetBool(string key) => bool.TryParse(Get(key), out var value) && value;

        private static int GetInt(string key, int defaultValue) => int.TryParse(Get(key), out var value) ? value : defaultValue;
    }

    /// <summary>How the site's data is laid out: Migrated sends each chart its catalog.</summary>
    public enum Mode
    {
        Normal,
        Migrated
    }
}
