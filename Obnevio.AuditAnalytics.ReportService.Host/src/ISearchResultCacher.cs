using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.FTSClient;
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Obnevio.AuditAnalytics.ReportService
{
    /// <summary>
    /// Caches finished FTS searches by customer and search id; each entry tracks the operation ids
    /// that use it and is disposed when removed or expired.
    /// </summary>
    public interface ISearchResultCacher : IDisposable
    {
        /// <summary>
        /// Get the search result by search Id
        /// </summary>
        /// <param name="searchId">The search Id returned in <see cref="SearchResult"/></param>
        /// <returns>The SearchInfo returned by FTS, which will be disposed when cache is expired</returns>
        SearchInfo Get(string customerId, string searchId);

        /// <summary>
        /// Add a FTS has completed
        /// </summary>
        /// <param name="searchInfo">The search result returned by FTS.</param>
        /// <param name="operationId">ID of the operation that produces this result. When the operation is finalized, the result will be removed.</param>
        SearchInfo Add(SearchInfo searchInfo, string operationId, bool isRetrieved = false);

        /// <summary>
        /// Remove the search result. The SearchInfo will be disposed.
        /// </summary>
        SearchInfo Remove(string customerId, string searchId, string reason);

        /// <summary>
        /// Remove the search result if the operationId is the only operationId associated with the search result.
        /// The SearchInfo will be disposed.
        /// </summary>
        /// <param name="operationId"></param>
        /// <param name="reason"></param>
        /// <param name="removeSearchResultIfPossible"></param>
        /// <returns></returns>
        SearchInfo RemoveOperationId(string operationId, string reason, bool removeSearchResultIfPossible = false);

        /// <summary>
        /// Associate the given operationId with the search result.
        /// When all associated operationIds are removed from the search result, this search result will be disposed. 
        /// </summary>
        void AddOperationId(string customerId, string searchId, string operationId);

        /// <summary>
        /// Remove all result in the cache
        /// </summary>
        void RemoveAll();

        /// <summary>
        /// Renew lifetime of the search result to LFCache. This is usually used when paging
        /// </summary>
        /// <param name="searchId"></param>
        void Renew(string customerId, string searchId);
    }
}
