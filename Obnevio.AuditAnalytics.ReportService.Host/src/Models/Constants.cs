/*
 * Holds one compile-time string constant, the module name for this service.
 */
namespace Obnevio.AuditAnalytics.ReportService.Models
{
    public static class Constants
    {
        public const string LfModuleName = "Audit Report Service";
    }
}
