/*
 * Declares one operation that turns a data source profile and report parameters into a Cql query.
 */
using Obnevio.AuditAnalytics.AuditUtils;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.FTSClient;
using Obnevio.AuditAnalytics.Utility;

namespace Obnevio.AuditAnalytics.ReportService
{
    public interface IQueryBuilder
    {
        Cql BuildQuery(Obnevio.AuditAnalytics.ProfileManager.Models.DataSourceProfile profile, RemotableOverallReportParams param);
    }
}
