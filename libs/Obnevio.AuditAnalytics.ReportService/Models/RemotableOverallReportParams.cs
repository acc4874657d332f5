/*
 * Carries a report query between the report site and the report service as JSON through
 * Newtonsoft.Json. The public constructor takes sort directions as text and stores them as the
 * PrimaryIsDesc and SecondaryIsDesc flags. The private constructor lets the deserializer create an
 * empty instance and fill it through the setters. Event and column choices travel in a separate
 * RemotableWholeEventSelection.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.ReportService.Models
{
    /// <summary>
    /// A report query as the report site sends it to the report service: conditions with '?'
    /// placeholders, their values in placeholder order, the selected events and columns, the sort
    /// order and the data source.
    /// </summary>
    public sealed class RemotableOverallReportParams
    {
        /// <summary>
        /// Json.NET uses this parameterless constructor because of the attribute and then sets each
        /// property, so the direction flags arrive as booleans and IsDesc does not run on
        /// deserialization.
        /// </summary>
        [JsonConstructor]
        private RemotableOverallReportParams() { }

        public RemotableOverallReportParams(string customerId, List<string> definedConditions, Dictionary<string, object> queryStringParameters,
            List<string> definedPreConditions, Dictionary<string, object> preQueryStringParameters, RemotableWholeEventSelection options,
            string primarySortCol, string primarySortDir, string secondarySortCol, string secondarySortDir,
            string selAuditRepository, string operationId, bool globalObjectSearchOption)
        {
            CustomerId = customerId;
            DefinedConditions = definedConditions;
            QueryStringParameters = queryStringParameters;
            DefinedPreConditions = definedPreConditions;
            PreQueryStringParameters = preQueryStringParameters;
            Options = options;
            PrimarySortCol = primarySortCol;
            // Only a direction equal to DESC in any letter case gives true; for example "desc"
            // sorts descending, while "ASC", an empty string or null all sort ascending.
            PrimaryIsDesc = IsDesc(primarySortDir);
            SecondarySortCol = secondarySortCol;
            SecondaryIsDesc = IsDesc(secondarySortDir);
            SelAuditRepository = selAuditRepository;
            OperationId = operationId;
            GlobalObjectSearchOption = globalObjectSearchOption;
        }

        public string CustomerId { get; set; }

        public List<string> DefinedConditions { get; set; }

        public Dictionary<string, object> QueryStringParameters { get; set; }

        public List<string> DefinedPreConditions { get; set; }

        public Dictionary<string, object> PreQueryStringParameters { get; set; }

        public RemotableWholeEventSelection Options { get; set; }

        public string PrimarySortCol { get; set; }

        public bool PrimaryIsDesc { get; set; }

        public string SecondarySortCol { get; set; }

        public bool SecondaryIsDesc { get; set; }

        public string SelAuditRepository { get; set; }

        public string OperationId { get; set; }

        public bool GlobalObjectSearchOption { get; set; }

        /// <summary>
        /// Milliseconds the report site waits for a search; null uses the client's timeout.
        /// </summary>
        public int? Timeout { get; set; }

        private static bool IsDesc(string sortDir) => "DESC".Equals(sortDir, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The two lists are stored as given, not copied, so later changes the caller makes to them
    /// show through here.
    /// </summary>
    public sealed class RemotableWholeEventSelection
    {
        public RemotableWholeEventSelection(List<string> selectedEvents, List<string> selectedColumns)
        {
            SelectedEvents = selectedEvents;
            SelectedColumns = selectedColumns;
        }

        public List<string> SelectedEvents { get; }

        public List<string> SelectedColumns { get; }
    }
}
