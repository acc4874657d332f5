/*
 * Copies report settings between OverallReportParams and the node tree of a SavedReport, in both
 * directions. FromOverallReportParams writes column layout, sort, time zone, criteria, event
 * selection and chart options into the saved report, building each node through the per-node
 * extension methods below. Fill reads the same parts back into a params object. Each node builder
 * is paired with a Fill that reverses it, so a setting added on one side needs its counterpart on
 * the other to survive a save and load.
 */
using System.Collections.Generic;
using System.Linq;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using WebAuditReport.Utilities;

namespace WebAuditReport
{
    public static class SavedReportExtension
    {
        /// <summary>
        /// Mutates and returns the given SavedReport. Column layout and time zone are written only
        /// when the params carry a value, so otherwise the report keeps what it had.
        /// </summary>
        public static SavedReport FromOverallReportParams(this SavedReport savedReport, OverallReportParams param)
        {
            // Column order and width
            if (!param.ColumnDisplayState.IsEmpty)
            {
                savedReport.ColumnOrderWithWidths = param.ColumnDisplayState.ToSerializedString(); 
            }

            // Sort information
            savedReport.PrimarySortCol = param.PrimarySortColumn; 
            savedReport.PrimarySortDir = param.PrimarySortDir; 
            savedReport.SecondarySortCol = param.SecondarySortColumn;
            savedReport.SecondarySortDir = param.SecondarySortDir;
            // The time zone is stored by name as StandardName; Fill later resolves it through
            // TimeZoneHelper and keeps its Id.
            if (!string.IsNullOrEmpty(param.TimezoneSettings.Timezone))
            {
                savedReport.TimeZone = new TimeZoneNode()
                {
                    StandardName = param.TimezoneSettings.Timezone
                };
            }
            
            // Search and filter
            savedReport.WholeCriteria = new WholeCriteriaNode();
            // Criteria are rebuilt on each save, replacing any earlier criteria in the report.
            savedReport.WholeCriteria.FromCriterionSet(param.SelectedCriterionSets, param.PreSelectedCriterionSets, param.GlobalObjectSearchOption);

            // Event selection
            savedReport.WholeEventSelection = new WholeEventSelectionNode().FromOverallReportParams(param);

            // Chart options
            savedReport.ChartOption = new ChartOptionNode().FromOverallReportParams(param);

            return savedReport;
        }

        /// <summary>
        /// Overwrites the parts of param that the report holds. Sort fields are always copied,
        /// while a null criteria, event or chart node leaves the matching params untouched.
        /// </summary>
        public static OverallReportParams Fill(this SavedReport savedReport, OverallReportParams param)
        {
            // Column order and width
            if(!string.IsNullOrEmpty(savedReport.ColumnOrderWithWidths))
            {
                param.ColumnDisplayState.FromSerializedString(savedReport.ColumnOrderWithWidths);
            }
            
            // A missing or unresolved time zone yields an empty string rather than null.
            param.TimeZone = TimezoneConverter.TimeZoneHelper.GetTimeZone(savedReport.TimeZone)?.Id ?? string.Empty;

            // Sort information
            param.PrimarySortColumn = savedReport.PrimarySortCol;
            param.PrimarySortDir = savedReport.PrimarySortDir;
            param.SecondarySortColumn = savedReport.SecondarySortCol;
            param.SecondarySortDir = savedReport.SecondarySortDir;

            // Search and filter
            savedReport.WholeCriteria?.Fill(param);

            // Event Filter
            savedReport.WholeEventSelection?.Fill(param);

            // Chart Options
            savedReport.ChartOption?.Fill(param);

            return param;
        }
    }

    public static class WholeCriteriaNodeExtension
    {
        /// <summary>
        /// Both sequences are converted one node per CriterionSet; a null sequence makes the LINQ
        /// Select throw.
        /// </summary>
        internal static WholeCriteriaNode FromCriterionSet(this WholeCriteriaNode wholeCriteriaNode, IEnumerable<CriterionSet> criterionSets, IEnumerable<CriterionSet> preCriterionSets, bool globalObjectSearchOption = false)
        {
            wholeCriteriaNode.GlobalObjectSearchOption = globalObjectSearchOption;
            wholeCriteriaNode.CriterionSet = criterionSets.Select(criterion => new CriterionSetNode().FromCriterionSet(criterion)).ToArray();
            wholeCriteriaNode.PreCriterionSet = preCriterionSets.Select(criterion => new CriterionSetNode().FromCriterionSet(criterion)).ToArray();
            return wholeCriteriaNode;
        }

        /// <summary>
        /// Flattens the saved tree: each operand of each criterion becomes one AddCriteria call
        /// with the set's field id, and the criterion type becomes the Relation. A set with one
        /// criterion of two operands therefore adds two criteria, and criteria without operands add
        /// nothing.
        /// </summary>
        public static OverallReportParams Fill(this WholeCriteriaNode wholeCriteriaNode, OverallReportParams param)
        {
            param.GlobalObjectSearchOption = wholeCriteriaNode.GlobalObjectSearchOption;
            if (wholeCriteriaNode.CriterionSet != null)
            {
                foreach (CriterionSetNode criterionSet in wholeCriteriaNode.CriterionSet)
                {
                    foreach (CriterionNode criterion in criterionSet.Criterions)
                    {
                        if (criterion.Operands != null)
                        {
                            foreach (OperandNode operands in criterion.Operands)
                            {
                                param.AddCriteria(criterionSet.DatafieldId, new Models.Criteria()
                                {
                                    Relation = criterion.CriterionDef.Type,
                                    Value = operands.Value
                                }, isPre: false);
                            }
                        }
                    }
                }
            }
            // Pre-selected sets take the same path but are added with isPre set to true.
            if (wholeCriteriaNode.PreCriterionSet != null)
            {
                foreach (CriterionSetNode criterionSet in wholeCriteriaNode.PreCriterionSet)
                {
                    foreach (CriterionNode criterion in criterionSet.Criterions)
                    {
                        if (criterion.Operands != null)
                        {
                            foreach (OperandNode operands in criterion.Operands)
                            {
                                param.AddCriteria(criterionSet.DatafieldId, new Models.Criteria()
                                {
                                    Relation = criterion.CriterionDef.Type,
                                    Value = operands.Value
                                }, isPre: true);
                            }
                        }
                    }
                }
            }
            return param;
        }
    }

    public static class CriterionSetNodeExtension
    {
        internal static CriterionSetNode FromCriterionSet(this CriterionSetNode criterionSetNode, CriterionSet criterions)
        {
            criterionSetNode.DatafieldId = criterions.FieldID;
            criterionSetNode.Criterions = criterions.Criterias
                .Select(criterion => new CriterionNode().FromCriterion(criterion)).ToArray();
            return criterionSetNode;
        }
    }

    public static class CriterionNodeExtension
    {
        internal static CriterionNode FromCriterion(this CriterionNode criterionNode, Criterion criterion)
        {
            // The criterion type is stored as its ToString text, which Fill passes back unchanged
            // as the Relation string.
            criterionNode.CriterionDef = new CriterionDefNode()
            {
                Type = criterion.CriterionType.ToString()
            };
            criterionNode.Operands = criterion.Operands.Select(oper => new OperandNode()
            {
                Value = oper.val
            }).ToArray();
            return criterionNode;
        }
    }

    public sealed class CriterionDefNodeExtension
    {

    }

    public sealed class OperandNodeExtension
    {

    }

    public static class WholeEventSelectionNodeExtension
    {
        /// <summary>
        /// For each event group, keeps the selected event names that belong to it. A name found in
        /// several groups is recorded under each, and groups with no selected event are left out.
        /// </summary>
        internal static WholeEventSelectionNode FromOverallReportParams(this WholeEventSelectionNode wholeEventSelectionNode, OverallReportParams param)
        {
            var eventGroupOptionNodes = new List<EventGroupOptionNode>();
            
            foreach (var option in param.Options.Groups)
            {
                // The result selector keeps the selected name itself, one entry per match.
                var selectedEventGroup = option.Events.Join(param.SelectedEvents, eo => eo.EventName, se => se, (eo, et) => et).ToArray();
                if (selectedEventGroup.Length != 0)
                {
                    eventGroupOptionNodes.Add(new EventGroupOptionNode().FromOptions(option, selectedEventGroup));
                }
            }

            wholeEventSelectionNode.EventGroupOptions = eventGroupOptionNodes.ToArray();
            return wholeEventSelectionNode;
        }

        internal static OverallReportParams Fill(this WholeEventSelectionNode wholeEventSelectionNode, OverallReportParams param)
        {
            // A report without event groups leaves param.SelectedEvents as it was.
            if (wholeEventSelectionNode.EventGroupOptions == null)
            {
                return param;
            }
            var selectedEvents = new HashSet<string>(); // can contains repeated events
            foreach (EventGroupOptionNode eventGroupOptionNode in wholeEventSelectionNode.EventGroupOptions)
            {
                // Groups are matched by the TagName stored by FromOptions; a saved group that is
                // missing from the current options drops all its saved events.
                var optionsGroup = param.Options.Find(eventGroupOptionNode.EventGroupId);
                if (optionsGroup != null)
                {
                    if (eventGroupOptionNode.EventOptions != null)
                    {
                        foreach (var eventOption in eventGroupOptionNode.EventOptions)
                        {
                            var eventInOptions = optionsGroup.FindEvent(eventOption.EventType);
                            // When an event is not in its saved group, the three listed event
                            // types are looked up in the "EDOC" group instead; any other missing
                            // event is dropped.
                            if (eventInOptions == null)
                            {
                                //EDOC events are special. 
                                if (eventOption.EventType == "AUDITEVT_WRITE_EDOC" 
                                    || eventOption.EventType == "AUDITEVT_WRITE_ALTEDOC"
                                    || eventOption.EventType == "AUDITEVT_DELETE_ALTEDOC")
                                {
                                    eventInOptions = param.Options.Find("EDOC").FindEvent(eventOption.EventType);
                                }
                            }

                            if(eventInOptions != null)
                            {
                                // The set keeps one copy of an event saved under several groups.
                                selectedEvents.Add(eventOption.EventType);
                            }
                        }
                    }
                }
            }
            // Replaces the previous selection; if no saved event is found in the current options,
            // the result is an empty array.
            param.SelectedEvents = selectedEvents.ToArray();
            return param;
        }
    }

    public static class EventGroupOptionNodeExtension
    {
        internal static EventGroupOptionNode FromOptions(this EventGroupOptionNode eventGroupOptionNode, EventGroup option, IEnumerable<string> evts)
        {
            // TagName is the key that Fill passes to Options.Find to locate this group again.
            eventGroupOptionNode.EventGroupId = option.TagName;
            eventGroupOptionNode.EventOptions = evts.Select(evt => new EventOptionNode()
            {
                EventType = evt
            }).ToArray();
            return eventGroupOptionNode;
        }
    }

    public static class ChartOptionNodeExtension
    {
        internal static ChartOptionNode FromOverallReportParams(this ChartOptionNode chartOptionNode, OverallReportParams param)
        {
            // Null axis and series selections are stored as empty strings.
            chartOptionNode.XAxisSelection = param.ChartParams.ChartXAxis ?? string.Empty;
            chartOptionNode.SeriesSelection = param.ChartParams.ChartSeries ?? string.Empty;
            chartOptionNode.TimeUnitSelection = param.ChartParams.ChartTimeUnit;
            chartOptionNode.StyleSelection = param.ChartParams.ChartStyle;
            chartOptionNode.ShowLabel = param.ChartParams.ChartShowLabel;
            return chartOptionNode;
        }

        internal static OverallReportParams Fill(this ChartOptionNode chartOptionNode, OverallReportParams param)
        {
            // A new ChartParams replaces the old one, so every chart setting, including style and
            // time unit, comes from the saved node.
            param.ChartParams = new ChartParams()
            {
                ChartXAxis = chartOptionNode.XAxisSelection,
                ChartSeries = chartOptionNode.SeriesSelection,
                ChartTimeUnit = chartOptionNode.TimeUnitSelection,
                ChartStyle = chartOptionNode.StyleSelection,
                ChartShowLabel = chartOptionNode.ShowLabel,
            };
            return param;
        }
    }
}
