/*
 * Calls the trustee routes of the report service, with each request path relative to the base
 * address set at creation. It passes GetResult a default: null for GetUser, an empty array for
 * AutoComplete. Unlike RemoteClient it raises no event before sending, so it adds no per-user
 * headers.
 */
using Obnevio.AuditAnalytics.ApiConnector;
using Obnevio.AuditAnalytics.TrusteeService.Models;
using Obnevio.AuditAnalytics.TrusteeService.Trustee;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.TrusteeService
{
    /// <summary>
    /// Client of the report service's trustee routes.
    /// </summary>
    public sealed class TrusteeServiceClient : BaseRemoteClient, ITrusteeService, ITrusteeAutoComplete
    {
        private TrusteeServiceClient() { }

        /// <summary>
        /// apiBase needs a trailing slash, e.g. "api/v1/trustee/".
        /// </summary>
        public static TrusteeServiceClient CreateNoDiInstance(Uri endpoint, string apiBase)
        {
            // Created once and captured, so BuildClient always returns this same HttpClient.
            var client = new HttpClient { BaseAddress = new Uri(endpoint, apiBase) };
            return new TrusteeServiceClient { BuildClient = () => client };
        }

        public async Task<TrusteeInfo> GetUser(string customerId, string userId, CancellationToken cancellationToken = default)
        {
            // Null ids are sent as empty values instead of making EscapeDataString throw; e.g.
            // customerId "c 1" is sent as "c%201".
            using var request = BuildRequest(HttpMethod.Get, $"user?customerId={Uri.EscapeDataString(customerId ?? string.Empty)}&userId={Uri.EscapeDataString(userId ?? string.Empty)}");
            return await GetResult<TrusteeInfo>(request, nameof(GetUser), cancellationToken, null).ConfigureAwait(false);
        }

        public async Task<IEnumerable<TrusteeAutoCompleteSuggestion>> AutoComplete(string customerId, TrusteeAutoCompleteInput input, CancellationToken cancellationToken = default)
        {
            using var content = CreateHttpContent(input);
            // The serialized input goes in the body, and the escaped customerId in the query.
            using var request = BuildRequest(HttpMethod.Post, "auto-complete?customerId=" + Uri.EscapeDataString(customerId ?? string.Empty), content);
            return await GetResult(request, nameof(AutoComplete), cancellationToken, Array.Empty<TrusteeAutoCompleteSuggestion>()).ConfigureAwait(false);
        }
    }
}
