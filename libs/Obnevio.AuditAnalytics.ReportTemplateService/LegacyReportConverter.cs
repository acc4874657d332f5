using Obnevio.AuditAnalytics.ReportTemplateService.Models;

namespace Obnevio.AuditAnalytics.ReportTemplateService
{
    public static class LegacyReportConverter
    {
        /// <summary>
        /// Brings a report saved before version 2 to the current structure: the criteria and event
        /// selection nodes exist, and the report is marked with the schema and version it now
        /// follows ("commonSchema", 3 on premises; "lfs", 2 otherwise).
        /// </summary>
        public static SavedReport Convert(SavedReport report, bool isOnPremises)
        {
            report.WholeCriteria ??= new WholeCriteriaNode();
            report.WholeCriteria.CriterionSet ??= new CriterionSetNode[0];
            report.WholeEventSelection ??= new WholeEventSelectionNode { EventGroupOptions = new EventGroupOptionNode[0] };
            report.SchemaId = isOnPremises ? "commonSchema" : "lfs";
            report.Version = isOnPremises ? 3 : 2;
            return report;
        }
    }
}
