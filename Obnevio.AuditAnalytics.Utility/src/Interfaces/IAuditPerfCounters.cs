/*
 * Declares the calls that report search, catalog, indexing, queue, cache and migration activity as
 * performance measurements.
 */
using Obnevio.AuditAnalytics.Utility.Models;

namespace Obnevio.AuditAnalytics.Utility.Interfaces
{
    /// <summary>
    /// The search, index, cache and migration measurements AuditPerfCounters records.
    /// </summary>
    public interface IAuditPerfCounters
    {
        void Initialize();

        void RecordSearchPerf(string repository, long elapsed);

        void RecordSearchCatalog(long count);

        void RecordCatalogPerf(long timeUsed, bool hasEvents, bool failed);

        /// <summary>
        /// This call takes a total, while ReduceWaitingCatalogs takes nothing, so the waiting count
        /// can only be set here and lowered there.
        /// </summary>
        void ResetWaitingCatalogs(long totalNumber);

        void ReduceWaitingCatalogs();

        void RecordIndexingProgress(double failedRatio, int unavailable, int outdated);

        void RecordIndexPerf(long eventCount);

        void RecordQueueUsage(long eventCount);

        void RecordCacheHit();

        void RecordCacheMiss();

        void RecordCacheFailure();

        void RecordCacheRemoved();

        void RecordMigrationProgress(MigrationProgress progress);

        void RecordMigrationIndexingProgress(long pendingLength);
    }
}
