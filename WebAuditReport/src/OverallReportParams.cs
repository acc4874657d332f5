/*
 * Holds the parameters of one audit report query and turns them into the remotable form sent to
 * the report service. Field filters are resolved against the schema's fields into criterion sets,
 * and the sets are cached until criteria are added. The schema is loaded once per instance through
 * SchemaDetailsManager, blocking on the async load. Remote params are then built from the
 * criterion sets whose columns are filterable, together with the chosen events, columns and sort
 * options. Cached schema, criterion and time zone objects are not serialized and are rebuilt on
 * first use after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using WebAuditReport;
using WebAuditReport.Models;
using WebAuditReport.TimezoneConverter;
using WebAuditReport.Utilities;
using ConfigurationSettings = Obnevio.AuditAnalytics.AuditCommon.Settings;

namespace WebAuditReport
{
    [Serializable]
    public class OverallReportParams : QueryParams
    {
        [NonSerialized]
        private IEnumerable<CriterionSet> selectedCriterionSets;

        internal DataFieldManager DataFieldManager => SchemaDetails.DataFieldManager;

        [NonSerialized]
        private IEnumerable<CriterionSet> preSelectedCriterionSets;
        [NonSerialized]
        private SchemaDetails schemaDetails;

        /// <summary>
        /// Converts SelectedFields once and caches the array, turning a null SelectedFields into an
        /// empty array first. Filters whose field id cannot be resolved convert to null and are
        /// dropped. ClearCriteria and AddPostCriteria reset the cache so the next read converts
        /// again.
        /// </summary>
        internal IEnumerable<CriterionSet> SelectedCriterionSets => selectedCriterionSets ?? (selectedCriterionSets = (SelectedFields ?? (SelectedFields = new FieldFilter[0])).Select(Convert).Where(criteria => criteria != null).ToArray());
        /// <summary>
        /// Same as SelectedCriterionSets for the pre filters; only AddPreCriteria resets this
        /// cache.
        /// </summary>
        internal IEnumerable<CriterionSet> PreSelectedCriterionSets => preSelectedCriterionSets ?? (preSelectedCriterionSets = (PreSelectedFields ?? (PreSelectedFields = new FieldFilter[0])).Select(Convert).Where(criteria => criteria != null).ToArray());

        internal SchemaDetails SchemaDetails
        {
            get
            {
                if (schemaDetails == null)
                {
                    if (string.IsNullOrEmpty(SchemaId))
                    {
                        // The default id depends on the repository and deployment: "unified" for a
                        // general repository, otherwise "lfs" on cloud and "commonSchema"
                        // elsewhere. It is written back to SchemaId so later reads and
                        // serialization use it.
                        SchemaId = HardCoded.IsGeneralRepo(Repository) ? "unified" : ConfigurationSettings.Configuration.IsCloud ? "lfs" : "commonSchema";
                    }
                    // Blocks on the async load; SchemaDetailsManager also caches the result per
                    // schema id across instances.
                    schemaDetails = SchemaDetailsManager.Load(SchemaId).ConfigureAwait(false).GetAwaiter().GetResult();
                }

                return schemaDetails;
            }
        }

        internal WholeEventSelection Options => SchemaDetails.WholeEventSelection;

        internal TimezoneSettings TimezoneSettings => new TimezoneSettings() { Timezone = TimeZone };

        private string dataTimeZone;

        public string DataTimeZone
        {
            get
            {
                return dataTimeZone;
            }
            set
            {
                // Clearing the cached TimeZoneInfo makes the next DataTimeZoneInfo read resolve
                // the new id.
                dataTimeZoneInfo = null;
                dataTimeZone = value;
            }
        }

        [NonSerialized]
        private TimeZoneInfo dataTimeZoneInfo;

        public TimeZoneInfo DataTimeZoneInfo
        {
            get
            {
                if (dataTimeZoneInfo == null)
                {
                    if (string.IsNullOrEmpty(DataTimeZone))
                    {
                        // With no explicit data time zone, the schema's own time zone is used.
                        dataTimeZoneInfo = Schema.TimeZoneInfo;
                    }
                    else
                    {
                        try
                        {
                            dataTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(DataTimeZone);
                        }
                        catch
                        {
                            // Any failure to resolve the id, for example an unknown id, falls back
                            // to UTC instead of throwing.
                            dataTimeZoneInfo = TimeZoneInfo.Utc;
                        }
                    }
                }

                return dataTimeZoneInfo;
            }
        }

        public AuditSchema Schema => SchemaDetails.Schema;

        public string IndexKeyName => Schema.IndexingKeyName;

        public string IndexTimestampName => Schema.IndexingTimestampName;

        public string IndexTypeName => Schema.IndexingEventTypeName;

        /// <summary>
        /// Note, when defining fields, CustomerId is supposed to be the customer Id used to call AS, NOT the query filter value that user sets in AT
        /// </summary>
        public string CustomerId { get; internal set; }

        #region Contruction

        public OverallReportParams() { }

        public OverallReportParams(string reportId)
        {
            ReportId = reportId;
        }

        public OverallReportParams(string customerId, QueryParams query)
            : base(query)
        {
            CustomerId = customerId;

            // Post filters are applied before pre filters, both after the base constructor has
            // copied the query.
            foreach (var dataFilterObj in Filters)
            {
                this.UpdateEventFilter(dataFilterObj, false);
            }

            foreach (var dataFilterObj in PreFilters)
            {
                this.UpdateEventFilter(dataFilterObj, true);
            }
        }

        internal DataField[] GetAllSelectedColumns() 
        { 
            // Hidden columns are dropped even when they are among the selected columns.
            return Options.GetColumns(SelectedColumns, SelectedEvents).Where(col => col.Visibility != VisibilityOption.Hidden).ToArray();
        }

        internal IEnumerable<AuditEventType> GetAllSelectedEvents()
        {
            return Options.GetEvents(SelectedEvents);
        }

        #endregion

        #region Criteria Methods
        public void ClearCriteria()
        {
            // Only post criteria are cleared; PreSelectedFields and their cached sets stay
            // unchanged.
            SelectedFields = new FieldFilter[0];
            selectedCriterionSets = null;
        }

        public FieldFilter AddCriteria(string fieldId, Criteria criteria, bool isPre = false)
        {
            return isPre ? AddPreCriteria(fieldId, criteria) : AddPostCriteria(fieldId, criteria);
        }

        public FieldFilter AddPostCriteria(string fieldId, Criteria criteria)
        {
            // SelectedFields is read directly here, so it must be non-null; reading
            // SelectedCriterionSets or calling ClearCriteria first sets it to an empty array.
            FieldFilter found = SelectedFields.FirstOrDefault(f => f.FieldId == fieldId);
            if (found == null)
            {
                found = new FieldFilter { FieldId = fieldId };
                SelectedFields = LinqHelper.Concat(SelectedFields, found).ToArray();
            }
            if (found.Criterias == null)
            {
                found.Criterias = new[] { criteria };
            }
            else
            {
                // Criteria accumulate per field: a second call for the same field id yields a
                // filter with two criteria, even if both are equal.
                found.Criterias = LinqHelper.Concat(found.Criterias, criteria).ToArray();
            }
            // The cached sets are stale after the change and get rebuilt on the next read.
            selectedCriterionSets = null;
            return found;
        }

        public FieldFilter AddPreCriteria(string fieldId, Criteria criteria)
        {
            FieldFilter found = PreSelectedFields.FirstOrDefault(f => f.FieldId == fieldId);
            if (found == null)
            {
                found = new FieldFilter { FieldId = fieldId };
                PreSelectedFields = LinqHelper.Concat(PreSelectedFields, found).ToArray();
            }
            if (found.Criterias == null)
            {
                found.Criterias = new[] { criteria };
            }
            else
            {
                found.Criterias = LinqHelper.Concat(found.Criterias, criteria).ToArray();
            }
            preSelectedCriterionSets = null;
            return found;
        }

        /// <summary>
        /// Returns null when the field id matches no common or customized field, which the callers
        /// filter out. Each criterion is applied to the set in the order stored in the filter.
        /// </summary>
        private CriterionSet Convert(FieldFilter ff)
        {
            DataField field = GetField(ff.FieldId);
            if (field == null)
            {
                return null;
            }
            CriterionSet criteriaSet = new CriterionSet(field);
            foreach (Criteria criteria in ff.Criterias)
            {
                criteriaSet.AddOrUpdate(criteria.CriterionType, criteria.Value);
            }
            return criteriaSet;
        }


        private DataField GetField(string fieldName)
        {
            // Common columns are checked first, so a dotted id that is also a common column never
            // reaches the nested lookup.
            var dataField = Array.Find(Options.CommonColumns, df => df.FieldID == fieldName);
            if (dataField == null && fieldName.Contains('.'))
            {
                // handle nested props: for example, CustomizedInfo.HtmlReportParams.BrandLogo
                var (eventName, propName, _) = PropertyNameHelper.ParseNestedPropName(fieldName);
                // Only the first segment is used, as event name, to pick customized fields; the
                // match is then on the full dotted id, so
                // "CustomizedInfo.HtmlReportParams.BrandLogo" searches the fields of
                // "CustomizedInfo".
                return Options.GetCustomizedFields(SelectedEvents, eventName).FirstOrDefault(d => d.FieldID == fieldName);
            }

            return dataField;
        }

        /// <summary>
        /// A dotted id counts as available only when its root column is DYNAMIC, OBJECT or CHANGES.
        /// A dotted id whose root is not in the list is not available.
        /// </summary>
        private static bool IsColAvailable(IEnumerable<DataField> listAvailCols, string fieldId)
        {
            if (fieldId.Contains('.')) // for nested type
            {
                string rootId = fieldId.Split('.')[0];
                DataField schemaRoot = listAvailCols.FirstOrDefault(f => f.FieldID == rootId);
                // For example, "Changes.OldValue" is available only if a column with id "Changes"
                // exists and has one of the three container types.
                return schemaRoot != null && (schemaRoot.type == DataFieldType.DYNAMIC || schemaRoot.type == DataFieldType.OBJECT || schemaRoot.type == DataFieldType.CHANGES);
            }

            return listAvailCols.Any(f => f.FieldID == fieldId);
        }

        private List<string> GetAllDefinedCondition(IEnumerable<DataField> listAvailCols, Dictionary<string, object> queryStringParameters)
        {
            // Each criterion set writes its query parameters into the dictionary passed in, so the
            // returned clauses and that dictionary must be used together.
            return SelectedCriterionSets
                .Where(cs => IsColAvailable(listAvailCols, cs.FieldID))
                .SelectMany(cs => cs.GetSqlClause(this, queryStringParameters))
                .ToList();
        }

        private List<string> GetAllDefinedPreCondition(IEnumerable<DataField> listAvailCols, Dictionary<string, object> queryStringParameters)
        {
            return PreSelectedCriterionSets
                .Where(cs => IsColAvailable(listAvailCols, cs.FieldID))
                .SelectMany(cs => cs.GetSqlClause(this, queryStringParameters))
                .ToList();
        }

        #endregion


        #region ReportService Methods

        public RemotableOverallReportParams getRemotableOverallReportParams(string customerId, string optId = null)
        {
            // The set uses DataField.EqualityComparer, so the event type column is added once even
            // when it is already selected.
            var cols = new HashSet<DataField>(GetAllSelectedColumns(), DataField.EqualityComparer)
            {
                GetField(Schema.IndexingEventTypeName)
            };
            return GetRemotableParams(customerId, optId, cols);
        }

        public RemotableOverallReportParams getRemotableOverallReportParamsForExport(string customerId, IDataExporter exporter, string optId = null)
        {
            var cols = exporter.GetExpanededColumns();
            // The type column is appended only when it is missing from SelectedColumns.
            if (!SelectedColumns.Contains(Schema.KeyNames.Type)) // must add entity_type
            {
                cols = cols.Append(DataFieldManager.FindFromID(Schema.KeyNames.Type));
            }
            return GetRemotableParams(customerId, optId, cols);
        }

        private RemotableOverallReportParams GetRemotableParams(string customerId, string optId, IEnumerable<DataField> colsToRetrieve)
        {
            // Criteria on columns outside the filterable list are left out of both condition lists
            // without error.
            var availColumns = Options.GetAllFilterableColumns().ToList();

            #region predefined conditions
            var queryStringParameters = new Dictionary<string, object>();
            var predefinedConditions = GetAllDefinedCondition(availColumns, queryStringParameters);

            // Pre conditions get their own parameter dictionary, sent alongside their clause list.
            var preQueryStringParameters = new Dictionary<string, object>();
            var predefinedPreConditions = GetAllDefinedPreCondition(availColumns, preQueryStringParameters);
            #endregion 

            var whatEvents = new RemotableWholeEventSelection(
                GetAllSelectedEvents().Select(et => et.EventName).ToList(),
                colsToRetrieve.Select(df => df?.FieldID).Where(f => !string.IsNullOrEmpty(f)).ToList());

            return new RemotableOverallReportParams(customerId, predefinedConditions, queryStringParameters, predefinedPreConditions, preQueryStringParameters, whatEvents, PrimarySortColumn,
                                                    PrimarySortDir, SecondarySortColumn, SecondarySortDir, Repository, optId, GlobalObjectSearchOption);
        }

        #endregion

        #region Logging

        internal string GetTrackableQuery()
        {
            // Pre criteria come first, then post criteria, joined with "; ".
            return string.Join("; ", PreSelectedCriterionSets.Concat(SelectedCriterionSets).Select(item => item.GetTrackableQuery(this)));
        }

        internal string GetTrackableSortOpt()
        {
            if (string.IsNullOrEmpty(PrimarySortColumn))
            {
                return null;
            }
            // Output is "primary direction" followed by " secondary direction" when a secondary
            // column is set; without a primary column null is returned.
            var output = new System.Text.StringBuilder(PrimarySortColumn + " " + PrimarySortDir);
            if (!string.IsNullOrEmpty(SecondarySortColumn))
            {
                output.Append(" " + SecondarySortColumn + " " + SecondarySortDir);
            }
            return output.ToString();
        }

        internal DateTime GetNowForQuery()
        {
            // A value configured for the customer takes precedence over NowInQuery, and an unset
            // NowInQuery falls back to the current UTC time.
            DateTime? cfgedNow = ConfigurationSettings.Configuration.GetConfigedNow(CustomerId);
            if (cfgedNow != null)
            {
                return cfgedNow.Value;
            }
            // no cfged datetime, we check now
            if (this.NowInQuery == default(DateTime))
            {
                return DateTime.UtcNow;
            }
            return NowInQuery;
        }

        internal IDictionary<string, object> GetLogAttributes()
        {
            // Each log entry carries the customer, the data source and the report id.
            return LogHelper.BuildAttributes("customer_id", CustomerId)
                            .Append("data_source", Repository)
                            .Append("at_report_id", ReportId);
        }

        #endregion
    }
}
