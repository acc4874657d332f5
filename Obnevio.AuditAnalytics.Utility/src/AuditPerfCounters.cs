/*
 * Routes every audit metric call through one static facade to a backend picked at startup:
 * App.Metrics with Prometheus output, or the performance-counter implementation. CreateInstance
 * must run before any other member, since each of them dereferences the shared InnerCounter field,
 * and Initialize is forwarded to whichever backend was chosen. Besides forwarding, the facade
 * counts distinct repositories searched recently in a memory cache and publishes that count as the
 * search-catalog gauge, after each search and, optionally, once a minute by timer. CleanUp
 * disposes the backend when it is disposable and disposes the timer, and GetPerformanceMetricsText
 * renders a Prometheus text snapshot.
 */
using Obnevio.AuditAnalytics.Utility.PerfCounter;
using Obnevio.AuditAnalytics.Utility.Interfaces;
using System;
using System.Runtime.Caching;
using System.Threading.Tasks;
using App.Metrics;
using App.Metrics.Formatters.Prometheus;
using System.Linq;
using System.IO;
using System.Text;

namespace Obnevio.AuditAnalytics.Utility
{
    /// <summary>
    /// A class that wraps performance counter operations
    /// </summary>
    public static class AuditPerfCounters
    {
        /// <summary>
        /// Keys are repository names. Under the sliding policy, an entry expires once it has gone
        /// one minute without access, so GetCount reflects repositories searched within roughly the
        /// last minute.
        /// </summary>
        private static readonly MemoryCache SearchedCatalogs = new("SearchedCatalogs");
        private static readonly CacheItemPolicy cacheRepoPolicy = new() { SlidingExpiration = TimeSpan.FromMinutes(1) };
        /// <summary>
        /// Assigned only by CreateInstance; calling any forwarding method before that dereferences
        /// null.
        /// </summary>
        private static IAuditPerfCounters InnerCounter;
        private static System.Threading.Timer? SearchedCatalogTimer { get; set; }
        public static void CreateInstance(bool usePrometheus, bool autoUpdateCatalogStatistic = false)
        {
            if (usePrometheus)
            {
                InnerCounter = new AuditTrailMetricsWrapper();
            }
            else
            {
                InnerCounter = new AuditTrailPerformanceCounter();
            }

            if (autoUpdateCatalogStatistic)
            {
                // Republishing the count every minute lets the gauge fall as entries expire even
                // when no searches arrive. The first tick comes one minute after creation.
                SearchedCatalogTimer = new System.Threading.Timer((_) =>
                {
                    InnerCounter.RecordSearchCatalog(SearchedCatalogs.GetCount());
                }, null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
            }
        }

        public static void Initialize()
        {
            InnerCounter.Initialize();
        }

        public static void RecordSearchPerf(string repository, long elapsed)
        {
            InnerCounter.RecordSearchPerf(repository, elapsed);
            // AddOrGetExisting inserts only when the key is absent, so repeated searches of one
            // repository count once. For example, searches of A, B, then A within a minute publish
            // a count of 2.
            SearchedCatalogs.AddOrGetExisting(new CacheItem(repository, repository), cacheRepoPolicy);
            InnerCounter.RecordSearchCatalog(SearchedCatalogs.GetCount());
        }

        public static void RecordCatalogPerf(long timeUsed, bool hasEvents, bool failed)
        {
            InnerCounter.RecordCatalogPerf(timeUsed, hasEvents, failed);
        }

        public static void ResetWaitingCatalogs(long totalNumber)
        {
            InnerCounter.ResetWaitingCatalogs(totalNumber);
        }

        public static void ReduceWaitingCatalogs()
        {
            InnerCounter.ReduceWaitingCatalogs();
        }

        public static void RecordIndexingProgress(double failedRatio, int unavailable, int outdated)
        {
            InnerCounter.RecordIndexingProgress(failedRatio, unavailable, outdated);
        }

        public static void RecordIndexPerf(long eventCount)
        {
            InnerCounter.RecordIndexPerf(eventCount);
        }

        public static void RecordQueueUsage(long eventCount)
        {
            InnerCounter.RecordQueueUsage(eventCount);
        }

        public static void RecordCacheHit()
        {
            InnerCounter.RecordCacheHit();
        }

        public static void RecordCacheMiss()
        {
            InnerCounter.RecordCacheMiss();
        }

        public static void RecordCacheFailure()
        {
            InnerCounter.RecordCacheFailure();
        }

        public static void RecordCacheRemoved()
        {
            InnerCounter.RecordCacheRemoved();
        }

        public static void RecordMigrationProgress(Models.MigrationProgress progress)
        {
            InnerCounter.RecordMigrationProgress(progress);
        }

        public static void RecordMigrationIndexingProgress(long pendingLength)
        {
            InnerCounter.RecordMigrationIndexingProgress(pendingLength);
        }

        public static void CleanUp()
        {
            // The backend is disposed only when it implements IDisposable. The timer is handed to
            // SafeDispose even when autoUpdateCatalogStatistic was false and the timer was never
            // created.
            if (InnerCounter is IDisposable disposableCounter)
            {
                disposableCounter.Dispose();
            }

            Helper.FrameworkHelper.SafeDispose(SearchedCatalogTimer);
        }

        public static async Task<string> GetPerformanceMetricsText()
        {
            // Text output exists only for the App.Metrics backend; with the performance-counter
            // backend this throws NotSupportedException.
            if (InnerCounter is not AuditTrailMetricsWrapper wrapper)
            {
                throw new NotSupportedException();
            }

            var snapshot = wrapper.Metrics.Snapshot.Get();

            using var stream = new MemoryStream();
            // Both Prometheus formatters are registered in the wrapper, so the plain-text one is
            // selected explicitly. The snapshot is written into memory and the bytes are decoded
            // as UTF-8.
            await wrapper.Metrics.OutputMetricsFormatters.First(f => f is MetricsPrometheusTextOutputFormatter).WriteAsync(stream, snapshot).ConfigureAwait(false);
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }
}
