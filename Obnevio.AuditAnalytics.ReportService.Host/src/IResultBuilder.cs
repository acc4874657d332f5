using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.FTSClient;
using Obnevio.AuditAnalytics.AuditUtils;
using System;
using System.Linq;

namespace Obnevio.AuditAnalytics.ReportService
{
    /// <summary>
    /// Builds the FTS result options for a search and maps the FTS result back to the service's
    /// SearchResult.
    /// </summary>
    public interface IResultBuilder
    {
        /// <summary>
        /// Expand search parameters to FTS search options
        /// By default, we use Descending order, which introduces minimum overhead on FTS.
        /// </summary>
        GetSearchResultOptions BuildResultOption(RemotableOverallReportParams param, Obnevio.AuditAnalytics.ProfileManager.Models.AuditSchema schema, int pageNum = 0, int? pageSize = null);

        /// <summary>
        /// Convert result type from FTS result to SearchResult
        /// </summary>
        SearchResult ConvertResult(RemotableOverallReportParams param, HighlevelSearchResult result, Obnevio.AuditAnalytics.ProfileManager.Models.DataSourceProfile lfInfo, Obnevio.AuditAnalytics.ProfileManager.Models.AuditSchema schema);
    }
}
