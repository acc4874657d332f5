using System.Xml.Serialization;

namespace Obnevio.AuditAnalytics.ReportTemplateService.Models
{
    /// <summary>
    /// The content of a saved report, stored as XML: filters, selected events, columns, sort,
    /// time zone and chart. Version 2 is an "lfs" schema report, 3 any other; older ones are
    /// legacy reports.
    /// </summary>
    [XmlRoot("WebAuditReport")]
    public class SavedReport
    {
        public int Version { get; set; }

        public string SchemaId { get; set; }

        public WholeCriteriaNode WholeCriteria { get; set; }

        public WholeEventSelectionNode WholeEventSelection { get; set; }

        public string ColumnOrderWithWidths { get; set; }

        public string PrimarySortCol { get; set; }

        public string PrimarySortDir { get; set; }

        public string SecondarySortCol { get; set; }

        public string SecondarySortDir { get; set; }

        public TimeZoneNode TimeZone { get; set; }

        public ChartOptionNode ChartOption { get; set; }
    }

    public class WholeCriteriaNode
    {
        public bool GlobalObjectSearchOption { get; set; }

        public CriterionSetNode[] CriterionSet { get; set; }

        public CriterionSetNode[] PreCriterionSet { get; set; }
    }

    /// <summary>
    /// The criteria on one field.
    /// </summary>
    public class CriterionSetNode
    {
        public string DatafieldId { get; set; }

        public CriterionNode[] Criterions { get; set; }
    }

    public class CriterionNode
    {
        public CriterionDefNode CriterionDef { get; set; }

        public OperandNode[] Operands { get; set; }
    }

    public class CriterionDefNode
    {
        /// <summary>
        /// The criterion type name, e.g. EQUALS or IN_DATE_RANGE.
        /// </summary>
        public string Type { get; set; }
    }

    public class OperandNode
    {
        public string Value { get; set; }
    }

    public class WholeEventSelectionNode
    {
        public EventGroupOptionNode[] EventGroupOptions { get; set; }
    }

    public class EventGroupOptionNode
    {
        public string EventGroupId { get; set; }

        public EventOptionNode[] EventOptions { get; set; }
    }

    public class EventOptionNode
    {
        public string EventType { get; set; }
    }

    public class TimeZoneNode
    {
        public string StandardName { get; set; }

        /// <summary>
        /// 100 plus an index into the system time zones; below 100 means none.
        /// </summary>
        public int DisplayMode { get; set; }
    }

    public class ChartOptionNode
    {
        public string XAxisSelection { get; set; }

        public string SeriesSelection { get; set; }

        public int TimeUnitSelection { get; set; }

        public int StyleSelection { get; set; }

        public bool ShowLabel { get; set; }
    }
}
