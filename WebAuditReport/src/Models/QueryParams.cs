/*
 * Holds a report query: repository, schema, selected events, filters, sort columns, chart
 * settings, column display state and timezone, exchanged as JSON through Newtonsoft.Json. Criteria
 * and FieldFilter describe conditions on single fields. Array members start as empty arrays, so a
 * new instance has no nulls there.
 */
using System;
using System.Web;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using WebAuditReport.Models;

namespace WebAuditReport.Models
{
    [Serializable]
    public class Criteria
    {
        public string Relation { get; set; }

        public string Value { get; set; }

        public string Name
        {
            get
            {
                // The resource key is built from Relation; for example, relation EQ looks up
                // CRITERION_TYPE_EQ_DESC.
                return lString.localize("CRITERION_TYPE_" + Relation + "_DESC");
            }
        }

        /// <summary>
        /// Enum.Parse is case-sensitive here and throws when Relation is null or not a
        /// CriterionType member name.
        /// </summary>
        public CriterionType CriterionType => (CriterionType)Enum.Parse(typeof(CriterionType), Relation);
    }

    [Serializable]
    public class FieldFilter
    {
        public string FieldId { get; set; }

        public Criteria[] Criterias { get; set; }
    }

    public class QueryParams
    {
        [JsonProperty("nowInQuery")]
        public DateTime NowInQuery { get; set; } = DateTime.UtcNow;

        public string ReportId { get; set; }

        public string Repository { get; set; }

        public string ReportName { get; set; }

        public string SchemaId { get; set; }

        public string[] SelectedEvents { get; set; } = new string[0];

        public DataFilterObj[] Filters { get; set; } = new DataFilterObj[0];

        /// <summary>
        /// JsonIgnore keeps this field, and PreSelectedFields below, out of serialized JSON, so it
        /// is empty after deserialization.
        /// </summary>
        [JsonIgnore]
        public FieldFilter[] SelectedFields = new FieldFilter[0];

        public DataFilterObj[] PreFilters { get; set; } = new DataFilterObj[0];

        [JsonIgnore]
        public FieldFilter[] PreSelectedFields = new FieldFilter[0];

        public bool GlobalObjectSearchOption { get; set; } = true;

        /// <summary>
        /// Derived from ColumnDisplayState on every read rather than stored, so setting
        /// ColumnDisplayState also changes the selected columns.
        /// </summary>
        public string[] SelectedColumns => ColumnDisplayState.GetColumnOrder();

        public string TimeZone { get; set; }

        [JsonProperty("primarySortCol")]
        public string PrimarySortColumn { get; set; }

        public string PrimarySortDir { get; set; }

        [JsonProperty("secondarySortCol")]
        public string SecondarySortColumn { get; set; }

        public string SecondarySortDir { get; set; }

        public ChartParams ChartParams { get; set; } = new ChartParams();
        /// <summary>
        /// True only when an x-axis column has been chosen.
        /// </summary>
        public bool HasChartPreferences => !string.IsNullOrEmpty(this.ChartParams.ChartXAxis);

        public ReportGridColumnState ColumnDisplayState { get; set; } = new ReportGridColumnState();

        public QueryParams() { }

        /// <summary>
        /// Array members are assigned by reference, so the copy and the source share the same array
        /// instances, and changing an element in one shows in the other.
        /// </summary>
        public QueryParams(QueryParams copy)
        {
            this.ReportId = copy.ReportId;
            this.Repository = copy.Repository;
            this.ReportName = copy.ReportName;
            this.SchemaId = copy.SchemaId;
            this.SelectedEvents = copy.SelectedEvents;
            this.Filters = copy.Filters;
            this.SelectedFields = copy.SelectedFields;
            this.PreFilters = copy.PreFilters;
            this.PreSelectedFields = copy.PreSelectedFields;
            this.GlobalObjectSearchOption = copy.GlobalObjectSearchOption;
            this.TimeZone = copy.TimeZone;
            this.PrimarySortColumn = copy.PrimarySortColumn;
            this.PrimarySortDir = copy.PrimarySortDir;
            this.SecondarySortColumn = copy.SecondarySortColumn;
            this.SecondarySortDir = copy.SecondarySortDir;
            this.ChartParams = copy.ChartParams;
            this.NowInQuery = copy.NowInQuery;
            this.ColumnDisplayState = copy.ColumnDisplayState;
        }
    }
}
