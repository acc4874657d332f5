/*
 * Turns client filter objects into criteria on OverallReportParams, reads them back for the
 * client, and formats result rows with each field's display filters. UpdateEventFilter parses the
 * field type and predicate names and sends each filter to the date-range, trustee or generic
 * builder. Each builder ends in param.AddCriteria, with isPre passed through to choose the target.
 * GetAllFormattedConstraints later turns criterion sets back into DataFilterObj lists.
 * ApplyDisplayFilters rewrites the selected columns of each result row in place.
 */
using Newtonsoft.Json;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.TrusteeService.Models;
using ReportInterval = WebAuditReport.Interval;
using Obnevio.AuditAnalytics.I18n;
using Obnevio.AuditAnalytics.Utility.Helper;

using WebAuditReport.Models;

namespace WebAuditReport
{

    static class ReportParamsExtensions
    {
        // RAD way of appling filters
        public static List<DataFilterObj> UpdateEventFilters(this OverallReportParams param, IEnumerable<DataFilterObj> criteriaList, bool isPre = false)
        {
            foreach (var criteria in criteriaList)
            {
                UpdateEventFilter(param, criteria, isPre);
            }

            return param.GetAllFormattedConstraints(isPre ? param.SelectedCriterionSets : param.PreSelectedCriterionSets);
        }

        internal static void UpdateEventFilter(this OverallReportParams param, DataFilterObj criteria, bool isPre = false)
        {
            // Both names are parsed ignoring case; an unknown name throws ArgumentException, which
            // stops a batch partway with earlier criteria already added.
            DataFieldType dataFieldType = (DataFieldType)Enum.Parse(typeof(DataFieldType), criteria.fieldType, true);
            CriterionType criterionType = (CriterionType)Enum.Parse(typeof(CriterionType), criteria.predId, true);

            // For date fields the parsed predicate is not used; the criterion is always added as
            // IN_DATE_RANGE.
            if (dataFieldType == DataFieldType.DATETIME)
            {
                param.AddDateRangeConstraints(criteria.colId, criteria.nodeID, criteria.dateRange, isPre);
            }
            else if (dataFieldType == DataFieldType.TRUSTEE)
            {
                if (criteria.trusteeInfo != null)
                {
                    AddTrusteeConstraints(param, criteria.colId, criterionType, criteria.nodeID, criteria.trusteeInfo, isPre);
                }
                else
                {
                    // Without trustee details the value is cast to string, so a value of any other
                    // type throws InvalidCastException.
                    AddTrusteeConstraintsByName(param, criteria.colId, criterionType, criteria.nodeID, (string)criteria.value, isPre);
                }
            }
            else
            {
                AddConstraints(param, criteria.colId, criterionType, criteria.nodeID, criteria.value, isPre);
            }
        }

        public static List<DataFilterObj> ApplyDefaultFilters(this OverallReportParams param, IEnumerable<DataFilterObj> criteriaList, bool isPre = true)
        {
            foreach (var criteria in criteriaList)
            {
                // A default is skipped when its column is already a selected or pre-selected
                // field, so user choices are not doubled; isPre defaults to true here, unlike in
                // UpdateEventFilters.
                if (!param.SelectedFields.Any(set => set.FieldId == criteria.colId) && !param.PreSelectedFields.Any(set => set.FieldId == criteria.colId))
                {
                    UpdateEventFilter(param, criteria, isPre);
                }
            }

            return param.GetAllFormattedConstraints(isPre ? param.SelectedCriterionSets : param.PreSelectedCriterionSets);
        }

        public static List<DataFilterObj> GetDefaultDateRangeFilter(this OverallReportParams param, int? ageInDays = null)
        {
            // A null age falls back to Configuration.DateRange, e.g. a setting of 7 gives one
            // BYAGE filter covering 7 days on the index timestamp column.
            ageInDays = ageInDays ?? Configuration.DateRange;
            return new List<DataFilterObj>()
                {
                    new DataFilterObj()
                    {
                        fieldType = DataFieldType.DATETIME.ToString(),
                        predId = CriterionType.IN_DATE_RANGE.ToString(),
                        colId = param.IndexTimestampName,
                        nodeID = 0,
                        dateRange = new ClientDateRangeObj()
                        {
                            rangeType = "BYAGE",
                            ageInDays = ageInDays.Value
                        }
                    }
                };
        }

        public static void AddDateRangeConstraints(this OverallReportParams param, string column, int nodeID, ClientDateRangeObj dateRangeObj, bool isPre = false)
        {
            // The node id travels inside the serialized interval as uid, and
            // GetAllFormattedConstraints deserializes that text back into an interval.
            ReportInterval interval = new ReportInterval(dateRangeObj, column) { uid = nodeID };
            param.AddCriteria(column, new Models.Criteria() { Relation = CriterionType.IN_DATE_RANGE.ToString(), Value = interval.Serialize() }, isPre);
        }

        public static void AddTrusteeConstraintsByName(OverallReportParams param, string column, CriterionType predicate, int nodeID, string name, bool isPre = false)
        {
            // Wraps a bare name in one trustee entry with placeholder type fields so both trustee
            // paths share AddTrusteeConstraints, which reads only TrusteeName.
            ClientTrusteeInfoObj[] infos = new ClientTrusteeInfoObj[] { new ClientTrusteeInfoObj()
                {
                    TrusteeName = name,
                    TrusteeFullName = string.Empty,
                    TrusteeType = "x",
                    TrusteeTypeText = "UNKNOWN" }
            };
            AddTrusteeConstraints(param, column, predicate, nodeID, infos, isPre);
        }

        public static void AddTrusteeConstraints(OverallReportParams param, string column, CriterionType predicate, int nodeID, ClientTrusteeInfoObj[] trusteeInfo, bool isPre = false)
        {
            // Adds one criterion per trustee, all with the same column and predicate; nodeID is
            // not used, and an empty array adds nothing.
            foreach (ClientTrusteeInfoObj trustinfo in trusteeInfo)
            {
                param.AddCriteria(column, new Models.Criteria() { Relation = predicate.ToString(), Value = trustinfo.TrusteeName }, isPre);
            }
        }

        public static void AddConstraints(OverallReportParams param, string column, CriterionType predicate, int nodeID, object val, bool isPre = false)
        {
            // A null value is stored as an empty string and any other value as its ToString()
            // text.
            param.AddCriteria(column, new Models.Criteria() { Relation = predicate.ToString(), Value = val?.ToString() ?? string.Empty }, isPre);
        }

        public static void ApplyDisplayFilters(this OverallReportParams param, Obnevio.AuditAnalytics.ReportService.Models.SearchResult dtReport)
        {
            // A missing result or item list leaves everything unchanged.
            if (dtReport?.Items == null)
                return;

            // Cache display filters for each field
            var fids = param.SelectedColumns.ToDictionary(col => col, col => col);
            // Each field is looked up once, before the rows are visited. The array holds the
            // single-value filter first and the multi-value filter second, which may be null.
            // Columns whose field or display filter is missing are dropped, so their values stay
            // raw.
            var fpair = fids.ToDictionary(kv => kv.Key,
                kv =>
                {
                    var field = param.DataFieldManager.FindFromID(kv.Value);
                    if (field?.DisplayFilter != null)
                    {
                        return new IDisplayFilter[] { field.DisplayFilter, field.MultiValueDisplayFilter };
                    }
                    else
                    {
                        return null;
                    }
                }).Where(kv => kv.Value != null);

            // Each row must be a string-keyed dictionary. A selected column absent from a row is
            // read as null and written back with the formatted null, which adds the key.
            foreach (IDictionary<string, object> row in dtReport.Items)
            {
                foreach (var format in fpair)
                {
                    var colname = format.Key;
                    row.TryGetValue(colname, out var input);
                    // Only string input starting with "[" and a field that has a multi-value
                    // filter take that path, e.g. "[\"a\",\"b\"]"; other values, including
                    // non-strings, use the single-value filter.
                    if (input is string inputStr
                        && inputStr.StartsWith("[")
                        && format.Value.Last() != null
                        )
                    {
                        // Multivalued data is JSON-serialized with the prefix [, so use the multivalue formatter.
                        row[colname] = format.Value.Last().FormatForReport(param, inputStr);
                    }
                    else
                    {
                        row[colname] = format.Value.First().FormatForReport(param, input);
                    }
                }
            }

        }

        /// <summary>
        /// Creates one entry per operand, so a criterion with two operands yields two entries
        /// sharing the same column and predicate.
        /// </summary>
        public static List<DataFilterObj> GetAllFormattedConstraints(this OverallReportParams param, IEnumerable<CriterionSet> source)
        {
            List<DataFilterObj> list = new List<DataFilterObj>();
            foreach (CriterionSet criterionSet in source)
            {
                foreach (Criterion criterion in criterionSet.Criterias)
                {
                    foreach (Operand operand in criterion.Operands)
                    {
                        DataFilterObj dataFilter = new DataFilterObj
                        {
                            colId = criterionSet.FieldID,
                            colDisplayName = criterionSet.FieldName,
                            fieldType = criterionSet.FieldType.ToString(),
                            predDisplayName = lString.localize(criterion.Name), // criterion.Name is a lext key already, eg: "lt.predicateEqual"
                            predId = criterion.CriterionType.ToString()
                        };

                        string operandStr = operand.val;
                        // backend parameters (DataFilter.cs) required string types for low and high value so serialize them
                        if (criterionSet.FieldType == DataFieldType.DATETIME)
                        {
                            // previously serialized interval containing the dto
                            ReportInterval result = ReportInterval.Deserialize(operandStr);
                            // The interval is initialized with param before its date range is
                            // taken for the client.
                            result.InitUtcForChart(param);
                            dataFilter.dateRange = result.dro;
                        }
                        else if (criterionSet.FieldType == DataFieldType.BOOLEAN)
                        {
                            // visually formats the display the boolean
                            dataFilter.value = operandStr.ToLowerInvariant();
                        }
                        else if (criterionSet.FieldID == "prop_data")
                        {
                            // event_desc uses LIKE to call an event, some codes are ;ABC;DEF;REG
                            if (criterion.CriterionType == CriterionType.LIKE || criterion.CriterionType == CriterionType.UNLIKE)
                            {
                                // Splits on semicolons and drops empty pieces, then trims percent
                                // signs from both ends of each, e.g. "%ABC%;%DEF%" gives
                                // "ABC;DEF". When nothing remains, value stays unset.
                                var chopped = operandStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                if (chopped.Any())
                                {
                                    dataFilter.value = string.Join(";", chopped.Select(item => item.Trim(new char[] { '%' })));
                                }
                            }
                            else
                            {
                                dataFilter.value = StringUtil.ExtractSerializedFieldData(operandStr);
                            }
                        }
                        else
                        {
                            // A null or empty operand leaves value unset rather than empty.
                            if (!string.IsNullOrEmpty(operandStr))
                            {
                                dataFilter.value = operandStr;
                            }
                        }
                        list.Add(dataFilter);
                    }
                }
            }

            return list;
        }
    }
}
