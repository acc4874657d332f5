/*
 * File formats an export can produce: Excel, HTML, ZIP or CSV.
 */
namespace WebAuditReport.ExportReport
{
    public enum ExportType
    {
        EXCEL,
        HTML,
        ZIP,
        CSV
    }
}
