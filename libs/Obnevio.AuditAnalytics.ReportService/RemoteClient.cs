/*
 * Sends report searches and raw export requests to the report service over HTTP. Each factory
 * builds one HttpClient through RemoteTimeout and captures it in the BuildClient delegate, so all
 * requests of that instance share it. Every call opens a linked cancellation source from
 * RemoteTimeout.Start, builds its request and awaits GetResult under that token. Since the
 * HttpClient itself never times out, that source alone decides how long a call waits.
 */
using Obnevio.AuditAnalytics.ApiConnector;
using Obnevio.AuditAnalytics.ReportService.Models;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ReportService
{
    /// <summary>
    /// Client of the report service's search routes (report/search, report/cancel).
    /// </summary>
    public sealed class RemoteClient : BaseRemoteClient, IReportService
    {
        /// <summary>
        /// Default wait for each call, set only by the factory; zero or negative means no limit.
        /// </summary>
        private TimeSpan Timeout { get; set; }

        private RemoteClient() { }

        /// <summary>
        /// apiBase needs a trailing slash. timeout is the default request timeout; a search with its
        /// own Timeout (milliseconds) waits that long instead.
        /// </summary>
        public static RemoteClient CreateNoDiInstance(Uri endpoint, string apiBase, TimeSpan timeout)
        {
            var client = RemoteTimeout.CreateClient(endpoint, apiBase);
            return new RemoteClient { BuildClient = () => client, Timeout = timeout };
        }

        public async Task<SearchResult> Search(RemotableOverallReportParams param, int pageNum, int pageSize, CancellationToken cancellationToken = default)
        {
            // A Timeout on the query, in milliseconds, overrides the client's default: 30000 gives
            // 30 seconds, and 0 gives no limit at all because Start ignores a zero span.
            using var cts = RemoteTimeout.Start(param.Timeout.HasValue ? TimeSpan.FromMilliseconds(param.Timeout.Value) : Timeout, cancellationToken);
            using var content = CreateHttpContent(param);
            using var request = BuildRequest(HttpMethod.Post, $"report/search?pageNum={pageNum}&pageSize={pageSize}", content);
            return await GetResult<SearchResult>(request, nameof(Search), cts.Token, null).ConfigureAwait(false);
        }

        public async Task CancelLongOperation(string customerId = null, string dataSource = null, string trackId = null)
        {
            // There is no caller token here, so only the client's default timeout can end the
            // call.
            using var cts = RemoteTimeout.Start(Timeout, default);
            // Missing arguments are sent as empty values, and each one is escaped so characters
            // such as & or spaces cannot break the query string.
            using var request = BuildRequest(HttpMethod.Post, "report/cancel?customerId=" + Uri.EscapeDataString(customerId ?? string.Empty)
                + "&dataSource=" + Uri.EscapeDataString(dataSource ?? string.Empty) + "&operationId=" + Uri.EscapeDataString(trackId ?? string.Empty));
            await GetResult(request, nameof(CancelLongOperation), cts.Token).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Client of the report service's raw export routes (export/raw, export/{trackId}).
    /// </summary>
    public sealed class RemoteExportClient : BaseRemoteClient, IExportService
    {
        private TimeSpan Timeout { get; set; }

        private RemoteExportClient() { }

        public static RemoteExportClient CreateNoDiInstance(Uri endpoint, string apiBase, TimeSpan timeout)
        {
            var client = RemoteTimeout.CreateClient(endpoint, apiBase);
            return new RemoteExportClient { BuildClient = () => client, Timeout = timeout };
        }

        public async Task<Guid> Raw(RemotableOverallReportParams param, string[] dataSources, string[] headers, string exportFile, CancellationToken cancellationToken = default)
        {
            // Unlike Search, an export waits only the client's default time; the Timeout inside
            // param is not read here.
            using var cts = RemoteTimeout.Start(Timeout, cancellationToken);
            using var content = CreateHttpContent(new ExportRequest { Params = param, DataSources = dataSources, Headers = headers, ExportFile = exportFile });
            using var request = BuildRequest(HttpMethod.Post, "export/raw", content);
            return await GetResult(request, nameof(Raw), cts.Token, Guid.Empty).ConfigureAwait(false);
        }

        public async Task<ExportStatus> Status(Guid trackId, CancellationToken cancellationToken = default)
        {
            using var cts = RemoteTimeout.Start(Timeout, cancellationToken);
            // The track id returned by Raw forms the resource path; the same path with DELETE
            // cancels the export.
            using var request = BuildRequest(HttpMethod.Get, $"export/{trackId}");
            return await GetResult<ExportStatus>(request, nameof(Status), cts.Token, null).ConfigureAwait(false);
        }

        public async Task Cancel(Guid trackId, CancellationToken cancellationToken = default)
        {
            using var cts = RemoteTimeout.Start(Timeout, cancellationToken);
            using var request = BuildRequest(HttpMethod.Delete, $"export/{trackId}");
            await GetResult(request, nameof(Cancel), cts.Token).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// The HttpClient never times out by itself, so each request can wait its own time.
    /// </summary>
    internal static class RemoteTimeout
    {
        internal static HttpClient CreateClient(Uri endpoint, string apiBase)
        {
            // BaseAddress joins apiBase onto endpoint by the Uri rules, which is why apiBase needs
            // its trailing slash: under "api/v1/" the relative path "report/search" is appended,
            // while "api/v1" would let it replace the last segment.
            return new HttpClient { BaseAddress = new Uri(endpoint, apiBase), Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        }

        /// <summary>
        /// A timeout of zero or less means no timeout.
        /// </summary>
        internal static CancellationTokenSource Start(TimeSpan timeout, CancellationToken cancellationToken)
        {
            // The returned source is cancelled when the caller's token is cancelled or when the
            // timer fires; the caller owns it and must dispose it.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            if (timeout > TimeSpan.Zero)
            {
                cts.CancelAfter(timeout);
            }
            return cts;
        }
    }
}
