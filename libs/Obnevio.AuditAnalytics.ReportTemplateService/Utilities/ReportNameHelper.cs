using System;
using System.Linq;

namespace Obnevio.AuditAnalytics.ReportTemplateService.Utilities
{
    public static class ReportNameHelper
    {
        /// <summary>
        /// Names of the predefined reports (DefaultReports/&lt;schema&gt;/&lt;name&gt;.xml); no user report may take them.
        /// </summary>
        private static readonly string[] ReservedNames = { "Deletions", "Failed Logons", "Page Creation" };

        /// <summary>
        /// Prefix of the drafts made from legacy links; they are shown untitled.
        /// </summary>
        private const string DraftPrefix = "Draft_";

        /// <summary>
        /// Case-insensitive. The predefined reports carry the same names in both modes.
        /// </summary>
        public static bool IsReservedNames(string name, bool isCloud = false)
        {
            return ReservedNames.Contains(name?.Trim(), StringComparer.OrdinalIgnoreCase);
        }

        public static string[] GetResrvedNames()
        {
            return ReservedNames.ToArray();
        }

        public static string GetDisplayName(string name)
        {
            return name == null || name.StartsWith(DraftPrefix, StringComparison.Ordinal) ? string.Empty : name;
        }
    }
}
