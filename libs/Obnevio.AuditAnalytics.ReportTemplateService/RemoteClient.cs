/*
 * Calls the report service's report-template routes over HTTP, one method per route. Each method
 * builds its request through Request, which puts the escaped data source first in the relative
 * path and then raises PreRequest so subscribers can alter the message. Each method disposes its
 * request when the call returns. It passes GetResult a default suited to its return type: an empty
 * array for lists, null for single objects, false for DeleteReport. Instances come only from
 * CreateNoDiInstance, since the constructor is private.
 */
using Obnevio.AuditAnalytics.ApiConnector;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ReportTemplateService
{
    public sealed class PreRequestEventArgs : EventArgs
    {
        public HttpRequestMessage Request { get; set; }
    }

    /// <summary>
    /// Client of the report service's report-template routes. PreRequest lets the caller add the
    /// headers naming the user (x-lfat-customer, x-lfat-userId, x-lfat-username) to each request.
    /// </summary>
    public sealed class RemoteClient : BaseRemoteClient, IReportTemplateService
    {
        /// <summary>
        /// Raised once for each request, synchronously, while Request builds it; all handlers
        /// receive the same message object, so headers added by one are seen by the next and stay
        /// on the request that is sent.
        /// </summary>
        public event EventHandler<PreRequestEventArgs> PreRequest;

        private RemoteClient() { }

        /// <summary>
        /// apiBase needs a trailing slash, e.g. "api/v1/report-template/".
        /// </summary>
        public static RemoteClient CreateNoDiInstance(Uri endpoint, string apiBase)
        {
            // Built once here and captured by the lambda, so every BuildClient call on this
            // instance returns the same HttpClient.
            var client = new HttpClient { BaseAddress = new Uri(endpoint, apiBase) };
            return new RemoteClient { BuildClient = () => client };
        }

        private HttpRequestMessage Request(HttpMethod method, string dataSource, string path, HttpContent content = null)
        {
            // Uri.EscapeDataString throws on a null data source, so callers must give one;
            // escaping keeps a '/' inside it from starting a new path segment, e.g. "a/b" becomes
            // "a%2Fb".
            var request = BuildRequest(method, Uri.EscapeDataString(dataSource) + path, content);
            PreRequest?.Invoke(this, new PreRequestEventArgs { Request = request });
            return request;
        }

        /// <summary>
        /// Same escaping for a report id, plus the leading slash that separates it from the data
        /// source: "r 1" gives "/r%201".
        /// </summary>
        private static string Segment(string value) => "/" + Uri.EscapeDataString(value);

        public async Task<IEnumerable<ReportMetadata>> GetReports(string dataSource, bool writable = false, CancellationToken cancellationToken = default)
        {
            // The interpolation formats the bool as "True" or "False", so the path is e.g.
            // "{escaped data source}?writable=False".
            using var request = Request(HttpMethod.Get, dataSource, $"?writable={writable}");
            return await GetResult(request, nameof(GetReports), cancellationToken, Array.Empty<ReportMetadata>()).ConfigureAwait(false);
        }

        public async Task<IEnumerable<ReportMetadata>> GetReportsByName(string dataSource, string name, CancellationToken cancellationToken = default)
        {
            // A null name makes EscapeDataString throw before any request is sent.
            using var request = Request(HttpMethod.Get, dataSource, "/by-name?name=" + Uri.EscapeDataString(name));
            return await GetResult(request, nameof(GetReportsByName), cancellationToken, Array.Empty<ReportMetadata>()).ConfigureAwait(false);
        }

        public async Task<ReportTemplate> LoadReport(string dataSource, string reportId, bool isDraft = false, CancellationToken cancellationToken = default)
        {
            using var request = Request(HttpMethod.Get, dataSource, Segment(reportId) + $"?isDraft={isDraft}");
            return await GetResult<ReportTemplate>(request, nameof(LoadReport), cancellationToken, null).ConfigureAwait(false);
        }

        public async Task<ReportMetadata> SaveReport(string dataSource, ReportTemplate template, bool force = false, CancellationToken cancellationToken = default)
        {
            using var content = CreateHttpContent(template);
            using var request = Request(HttpMethod.Post, dataSource, $"?force={force}", content);
            return await GetResult<ReportMetadata>(request, nameof(SaveReport), cancellationToken, null).ConfigureAwait(false);
        }

        public async Task<string> RenameReport(string dataSource, string reportId, string newName, bool force = false, CancellationToken cancellationToken = default)
        {
            // A null newName is sent as an empty value instead of throwing, and force follows as a
            // second query parameter.
            using var request = Request(HttpMethod.Put, dataSource, Segment(reportId) + "/name?newName=" + Uri.EscapeDataString(newName ?? string.Empty) + $"&force={force}");
            return await GetStringResult(request, nameof(RenameReport), cancellationToken).ConfigureAwait(false);
        }

        public async Task ShareReport(string dataSource, string reportId, CancellationToken cancellationToken = default)
        {
            using var request = Request(HttpMethod.Put, dataSource, Segment(reportId) + "/share");
            await GetResult(request, nameof(ShareReport), cancellationToken).ConfigureAwait(false);
        }

        public async Task<bool> DeleteReport(string dataSource, string reportId, CancellationToken cancellationToken = default)
        {
            using var request = Request(HttpMethod.Delete, dataSource, Segment(reportId));
            return await GetResult(request, nameof(DeleteReport), cancellationToken, false).ConfigureAwait(false);
        }
    }
}
