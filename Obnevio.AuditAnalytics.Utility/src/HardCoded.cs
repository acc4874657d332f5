/*
 * Collects shared constant names and identifiers, plus helpers that recognise general-report data
 * source IDs and property paths. TryGetCustomerId and GetGeneralDataSourceName are inverses around
 * the "at-general-" prefix.
 */
using System;
using System.Text.RegularExpressions;

namespace Obnevio.AuditAnalytics.Utility
{
    public static class HardCoded
    {
        public const string GeneralReportSource = "general";
        public const string GeneralReportCatalog = "4ccbead2-23a5-4f0f-a322-fd2aee63f6d7";
        public const string GeneralReportRepoPrefix = "at-general-";

        public const string DummyCustomerId = "123456789";

        public const string GlobalBufferQueue = "at-general-buffer";


        public const string SQSCreateCatalogTypeAttr = "Type";
        public const string SQSCreateCatalogActionAttr = "Action";

        public const string FailedLogonName = "Failed Logons";

        public const string RegistryBase = "SOFTWARE\\Obnevio\\Audit Trail";

        public const string GeneralSchemaId = "unified";
        public const string DefaultLfsSchema = "lfs";
        public const string UnifiedLfsSchema = "commonSchema";
        public const string HybridLfsSchema = "hybrid";

        public const string ConfigFolderOptionName = "ConfigFolder";

        public static class ColumnNames
        {
            public const string EventSource = "eventSource";
        }

        public const string OperationIdKey = "OperationId";

        public const string OperationIdHeader = "X-OperationID";

        private static readonly Regex GeneralSourceIdExp = new("^at-general-(?<customerId>.+)", RegexOptions.Compiled);

        private static readonly Regex ChangesPropRegex = new(@"^changes\.[^\.]*\.(name|oldValue|newValue|value)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public static bool IsGeneralRepo(string dataSourceId)
        {
            return TryGetCustomerId(dataSourceId, out _);
        }

        /// <summary>
        /// The pattern needs at least one character after the prefix and is case-sensitive.
        /// "at-general-42" yields "42", while "at-general-" or "AT-general-42" return false with
        /// customerId left empty.
        /// </summary>
        public static bool TryGetCustomerId(string dataSourceId, out string customerId)
        {
            customerId = string.Empty;
            if (string.IsNullOrEmpty(dataSourceId))
            {
                return false;
            }
            var match = GeneralSourceIdExp.Match(dataSourceId);
            if (match.Success)
            {
                customerId = match.Groups["customerId"].Value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The pattern matches "changes.", one dot-free segment, then name, oldValue, newValue or
        /// value, ignoring case. The end is unanchored, so "changes.owner.oldValue" and
        /// "changes.owner.values" match but "changes.a.b.name" does not.
        /// </summary>
        public static bool IsChangesChildProperty(string propId)
        {
            if (string.IsNullOrEmpty(propId))
            {
                return false;
            }
            return ChangesPropRegex.IsMatch(propId);
        }

        public static bool IsRequestDataChildProperty(string propId)
        {
            if (string.IsNullOrEmpty(propId))
            {
                return false;
            }
            return propId.StartsWith(@"requestData.", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gives "at-general-42" for "42", which TryGetCustomerId maps back to "42".
        /// </summary>
        public static string GetGeneralDataSourceName(string customerId)
        {
            return GeneralReportRepoPrefix + customerId;
        }
    }
}
