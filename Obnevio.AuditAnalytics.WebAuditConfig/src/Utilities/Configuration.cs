using System;
using System.Configuration;

namespace Obnevio.AuditAnalytics.WebAuditConfig.Utilities
{
    /// <summary>
    /// The config site's settings, read from the appSettings of its web.config.
    /// </summary>
    public static class Configuration
    {
        /// <summary>When set, pages redirect to https on this host name.</summary>
        public static string Hostname => AuditCommon.Settings.Configuration.Hostname;

        public static bool AllowOldBrowsers => AuditCommon.Settings.Configuration.AllowOldBrowsers;

        /// <summary>The site's anonymous mode: every request runs as the anonymous user.</summary>
        public static bool AllowAnonymous => AuditCommon.Settings.Configuration.AllowAnonymous;

        /// <summary>The import service, which holds the profiles, catalogs, log folders and migration.</summary>
        public static Uri ImportServiceEndpoint => new Uri(ConfigurationManager.AppSettings[nameof(ImportServiceEndpoint)]);

        /// <summary>The user directory file that trustees are looked up in; empty for the directory's default.</summary>
        public static string UserDirectory => ConfigurationManager.AppSettings[nameof(UserDirectory)];
    }
}
