/*
 * Caches search results per customer and deletes the remote result when an entry leaves the cache.
 * All state is static, so every instance shares one cache, and every public method locks
 * OrderedList, which also serializes the timer's sweep. Each customer list keeps entries in
 * insertion order, while OrderedList holds (customer, search) keys in least-recently-used order
 * because Get and Renew move a key to its end. Add enforces the per-customer and total limits, and
 * the operation ids kept on each entry let RemoveOperationId drop a running search that no
 * operation still needs.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace Obnevio.AuditAnalytics.ReportService.Services;

internal sealed class SearchResultCacher : ISearchResultCacher, IDisposable
{
    private static readonly ConcurrentDictionary<string, List<CachedSearchInfo>> CustomerToSearchInfos = new();
    private static readonly List<(string customerId, string searchId)> OrderedList = new();
    private ServiceConfig Options { get; }
    private CacheOptions CacheOptions => Options.EffectiveCacheOptions;
    private Timer CleanTimer { get; }

    public SearchResultCacher(ServiceConfig options)
    {
        Options = options;
        // ClearInterval is at least one minute, so a configured 0.5 still gives a 60,000 ms
        // interval; AutoReset keeps the timer firing until Dispose stops it.
        CleanTimer = new Timer(TimeSpan.FromMinutes(options.EffectiveCacheOptions.ClearInterval).TotalMilliseconds) { Enabled = true, AutoReset = true };
        CleanTimer.Elapsed += ClearExpiredItems;
    }

    /// <summary>
    /// Runs on a timer thread and takes the same lock as the public methods.
    /// </summary>
    private void ClearExpiredItems(object sender, ElapsedEventArgs e)
    {
        lock (OrderedList)
        {
            foreach (var customerId in CustomerToSearchInfos.Keys)
            {
                CustomerToSearchInfos.TryGetValue(customerId, out var cachedList);
                if (cachedList != null)
                {
                    var first = cachedList.FirstOrDefault();
                    // Only expired entries at the front of each list are removed, and the scan
                    // stops at the first live one; entries added with isRetrieved false expire at
                    // DateTimeOffset.MaxValue and are not removed here.
                    while (first?.IsExpired == true)
                    {
                        cachedList.RemoveAt(0);
                        OrderedList.Remove((first.Info.Source.CustomerId, first.Info.SearchId));
                        // SafelyDeleteSearchResult swallows errors, so a failing remote delete
                        // does not stop the sweep.
                        first.Info?.SafelyDeleteSearchResult("Expired");
                        first = cachedList.FirstOrDefault();
                    }
                }
            }
        }
    }

    public SearchInfo Get(string customerId, string searchId)
    {
        lock (OrderedList)
        {
            if (string.IsNullOrEmpty(searchId))
            {
                throw new ArgumentNullException(nameof(searchId));
            }
            if (CustomerToSearchInfos.TryGetValue(customerId, out var customerList) && customerList.Count > 0)
            {
                var cachedInfo = customerList.FirstOrDefault(item => string.Equals(searchId, item.Info?.SearchId));
                if (cachedInfo?.Info is { } info)
                {
                    // cache hit
                    AuditPerfCounters.RecordCacheHit();
                    LogHelper.Log(ResourceWrapper.DebugSearchCacheHit, LogHelper.BuildAttributes("customer_id", customerId), info.ResultId, searchId);

                    // A hit moves the key to the end of OrderedList, making it the last candidate
                    // for total-size eviction in Add; the customer list order and the expiry stay
                    // unchanged.
                    OrderedList.Remove((info.Source.CustomerId, info.SearchId));
                    OrderedList.Add((info.Source.CustomerId, info.SearchId));
                    return info;
                }
            }
            // cache miss
            LogHelper.Log(ResourceWrapper.DebugSearchCacheMiss, LogHelper.BuildAttributes("customer_id", customerId), searchId);
            AuditPerfCounters.RecordCacheMiss();
            return null;
        }
    }

    /// <summary>
    /// Renew the cached time if exsits
    /// </summary>
    public void Renew(string customerId, string searchId)
    {
        lock (OrderedList)
        {
            if (string.IsNullOrEmpty(searchId))
            {
                throw new ArgumentNullException(nameof(searchId));
            }
            if (CustomerToSearchInfos.TryGetValue(customerId, out var customerList) && customerList.Count > 0)
            {
                var cachedInfo = customerList.FirstOrDefault(item => string.Equals(searchId, item.Info?.SearchId));
                // On a hit, expiry restarts at now plus LifeTime (5 minutes by default), even for
                // an entry that was added with no expiry.
                if (cachedInfo?.Info is { } info)
                {
                    // cache hit
                    cachedInfo.Expires = DateTimeOffset.Now + CacheOptions.LiftTimeSpan;
                    LogHelper.Log(ResourceWrapper.DebugSearchCacheRenew, LogHelper.BuildAttributes("customer_id", customerId), info.ResultId, searchId);

                    OrderedList.Remove((info.Source.CustomerId, info.SearchId));
                    OrderedList.Add((info.Source.CustomerId, info.SearchId));
                }
            }
        }
    }

    public SearchInfo Add(SearchInfo searchInfo, string operationId, bool isRetrieved = false)
    {
        lock (OrderedList)
        {
            // With the lock held, GetOrAdd and the plain List operations below are not raced by
            // the other cache methods.
            var customerList = CustomerToSearchInfos.GetOrAdd(searchInfo.Source.CustomerId, new List<CachedSearchInfo>());
            var findInCache = customerList.FirstOrDefault(item => string.Equals(searchInfo.SearchId, item.Info?.SearchId));
            // Attention: if the cached search exists with the same search Id,
            if (findInCache != null)
            {
                // search Id exists in the cache but the search result Id is different
                if (findInCache.Info != null && searchInfo.ResultId != findInCache.Info.ResultId)
                {
                    // cache failure, since the searchId exists with different search result Id
                    // Remove current searchId from cache
                    AuditPerfCounters.RecordCacheFailure();
                    LogHelper.Log(ResourceWrapper.DebugSearchCacheInvalid, searchInfo.GetLogAttributes(), findInCache.Info.ResultId, findInCache.Info.SearchId, searchInfo.ResultId);
                    OrderedList.Remove((findInCache.Info.Source.CustomerId, findInCache.Info.SearchId));
                    //delete search result but keep the session
                    findInCache.Info?.SafelyDeleteSearchResult("Re-search");
                }
                // The old entry and its key are dropped whether or not the result id differed;
                // only a differing result id has its remote result deleted, because an equal one
                // is now referenced by the new entry, and the old entry's operation ids are
                // discarded.
                OrderedList.Remove((searchInfo.Source.CustomerId, searchInfo.SearchId));
                customerList.Remove(findInCache);
            }
            // Entries from retrieved searches expire after LifeTime; others get
            // DateTimeOffset.MaxValue and stay until evicted, renewed or removed.
            findInCache = new CachedSearchInfo
            {
                Info = searchInfo,
                Expires = isRetrieved ? (DateTimeOffset.Now + CacheOptions.LiftTimeSpan) : DateTimeOffset.MaxValue,
            };
            findInCache.OperationIds.Add(operationId);

            customerList.Add(findInCache);
            OrderedList.Add((findInCache.Info.Source.CustomerId, findInCache.Info.SearchId));

            // Evicts the customer's oldest inserted entry, e.g. with the default limit of 20 the
            // 21st add removes customerList[0]; Remove re-enters the lock, which Monitor allows on
            // the same thread.
            if (customerList.Count > CacheOptions.MaxItemPerCustomer)
            {
                LogHelper.Log(ResourceWrapper.DebugSearchCacheFullForCustomer, searchInfo.GetLogAttributes(), CacheOptions.MaxItemPerCustomer.ToString());
                Remove(searchInfo.Source.CustomerId, customerList[0].Info.SearchId, "Customer cache full");
            }
            // A MaxTotalItems of 0 means no limit; otherwise the least recently used key across
            // all customers is removed, one entry per call.
            if (CacheOptions.MaxTotalItems > 0 && OrderedList.Count > CacheOptions.MaxTotalItems)
            {
                LogHelper.Log(ResourceWrapper.DebugSearchCacheFull, searchInfo.GetLogAttributes(), CacheOptions.MaxTotalItems.ToString());
                var toRemove = OrderedList[0];
                Remove(toRemove.customerId, toRemove.searchId, "Cache full");
            }
            return searchInfo;
        }
    }

    public SearchInfo Remove(string customerId, string searchId, string reason)
    {
        lock (OrderedList)
        {
            // A missing customer or search returns null without touching counters or the remote
            // result.
            if (!CustomerToSearchInfos.TryGetValue(customerId, out var customerList) || customerList == null)
            {
                return null;
            }

            var findInCache = customerList.FirstOrDefault(item => string.Equals(searchId, item.Info?.SearchId));
            if (findInCache == null)
            {
                return null;
            }
            AuditPerfCounters.RecordCacheRemoved();
            // The remote delete runs before the entry is unlinked and its errors are swallowed, so
            // the unlinking below still happens.
            findInCache.Info?.SafelyDeleteSearchResult(reason);

            OrderedList.Remove((findInCache.Info.Source.CustomerId, findInCache.Info.SearchId));

            customerList.Remove(findInCache);
            return findInCache.Info;
        }
    }


    public SearchInfo RemoveOperationId(string operationId, string reason, bool removeSearchResultIfPossible = false)
    {
        lock (OrderedList)
        {
            // remove operation Id and delete the search result if all operation Ids are removed since operation started
            foreach (var customerList in CustomerToSearchInfos.Values)
            {
                // Within each customer list, only the first entry holding the operation id is
                // considered.
                var toRemove = customerList.FirstOrDefault(it => it.OperationIds.Contains(operationId));

                if (toRemove != null)
                {
                    // The entry and its remote result are removed only when requested, the search
                    // is still running and this operation is its last holder; otherwise just the
                    // id is detached and the loop goes on to the other customers.
                    if (removeSearchResultIfPossible && !toRemove.Info.SearchFinished && toRemove.OperationIds.Count == 1)
                    {
                        return Remove(toRemove.Info.Source.CustomerId, toRemove.Info.SearchId, reason);
                    }
                    toRemove.OperationIds.Remove(operationId);
                }
            }
            // Null is also returned when the id was only detached.
            return null;
        }
    }

    public void AddOperationId(string customerId, string searchId, string operationId)
    {
        lock (OrderedList)
        {
            if (string.IsNullOrEmpty(searchId))
            {
                throw new ArgumentNullException(nameof(searchId));
            }
            if (CustomerToSearchInfos.TryGetValue(customerId, out var customerList) && customerList.Count > 0)
            {
                var cachedInfo = customerList.FirstOrDefault(item => string.Equals(searchId, item.Info?.SearchId));
                if (cachedInfo?.Info is { } info)
                {
                    // Nothing happens when the search is not cached.
                    cachedInfo.OperationIds.Add(operationId);
                }
            }
        }
    }

    public void RemoveAll()
    {
        lock (OrderedList)
        {
            foreach (var customerId in CustomerToSearchInfos.Keys)
            {
                CustomerToSearchInfos.TryGetValue(customerId, out var cachedList);
                if (cachedList != null)
                {
                    foreach (var item in cachedList)
                    {
                        item.Info?.SafelyDeleteSearchResult("Clean up");
                    }
                    // Lists are emptied, but customer keys stay in the dictionary.
                    cachedList.Clear();
                }
            }
            OrderedList.Clear();
        }
    }

    public void Dispose()
    {
        // The timer is stopped first so no sweep starts after cleanup; RemoveAll then clears the
        // static cache shared by every instance.
        CleanTimer.Stop();
        CleanTimer.Dispose();
        RemoveAll();
    }

    private class CachedSearchInfo
    {
        public SearchInfo Info { get; set; }
        public DateTimeOffset Expires { get; set; }
        /// <summary>
        /// An entry also counts as expired at exactly its Expires instant.
        /// </summary>
        public bool IsExpired => DateTimeOffset.Now >= Expires;
        /// <summary>
        /// Ids of operations using this search; Add seeds it with the adding operation.
        /// </summary>
        public readonly HashSet<string> OperationIds = new();
    }
}
