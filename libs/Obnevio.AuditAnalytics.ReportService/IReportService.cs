using Obnevio.AuditAnalytics.ReportService.Models;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ReportService
{
    public interface IReportService
    {
        /// <summary>
        /// Runs the search of the report parameters and returns the page pageNum (1-based) of
        /// pageSize rows.
        /// </summary>
        Task<SearchResult> Search(RemotableOverallReportParams param, int pageNum, int pageSize, CancellationToken cancellationToken = default);

        /// <summary>
        /// Stops the search started under the operation id trackId.
        /// </summary>
        Task CancelLongOperation(string customerId = null, string dataSource = null, string trackId = null);
    }

    public interface IExportService
    {
        /// <summary>
        /// Starts writing the rows of every data source into exportFile and returns the track id
        /// that Status and Cancel take.
        /// </summary>
        Task<System.Guid> Raw(RemotableOverallReportParams param, string[] dataSources, string[] headers, string exportFile, CancellationToken cancellationToken = default);

        Task<ExportStatus> Status(System.Guid trackId, CancellationToken cancellationToken = default);

        Task Cancel(System.Guid trackId, CancellationToken cancellationToken = default);
    }

    public interface IStatusService
    {
        /// <summary>
        /// Whether the data source has not been searched for the idle time.
        /// </summary>
        Task<bool> IsDataSourceIdle(string customerId, string dataSource, CancellationToken cancellationToken = default);
    }
}
