/*
 * Builds the log attributes for an overall report request: the data-source attributes for its
 * customer and selected repository, plus its operation id under "operation_id".
 */
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.ReportService.Utilities
{
    internal static class ReportParamsExtension
    {
        internal static IDictionary<string, object> GetLogAttributes(this RemotableOverallReportParams param)
        {
            return LogHelper.ForDataSource(param.CustomerId, param.SelAuditRepository).Append("operation_id", param.OperationId);
        }
    }
}
