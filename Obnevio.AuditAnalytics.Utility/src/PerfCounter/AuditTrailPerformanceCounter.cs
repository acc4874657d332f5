/*
 * Publishes audit-trail search, indexing and migration metrics to Windows performance counters.
 * Initialize creates the three counter categories when the search category is missing; the
 * recording methods then look counters up by name through a per-instance cache that opens each one
 * on first use as writable and resets it to 0. Initialize and the recording methods hand their
 * work to IgnoreException, which runs it on Task.Run and swallows failures, logging only the
 * first. Because Initialize also runs in the background, a counter requested before its category
 * exists fails, and that null result stays cached. Dispose releases the cached counters.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility.Interfaces;
using Obnevio.AuditAnalytics.Utility.Models;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.Utility.PerfCounter
{
    /// <summary>
    /// This is not a singleton.
    /// In this way, we can make the usage in Migration Tool more clear.
    /// We will no get performance counter that from other migration tool, and the higher level logic will not be influenced by indexing something else.
    /// </summary>
    public class AuditTrailPerformanceCounter : IAuditPerfCounters, IDisposable
    {
        /// <summary>
        /// Category names; every counter name used below must match a name created under the same
        /// category in Initialize.
        /// </summary>
        private const string CategoryNameForSearch = "LfAt:Search";
        private const string CategoryNameForIndex = "LfAt:Index";
        private const string CategoryNameForMigrate = "LfAt:Migrate";

        /// <summary>
        /// Set after the first swallowed exception so only that one is logged.
        /// </summary>
        private bool IsErrorReported = false;

        /// <summary>
        /// A collection share the same lifetime of this instance.
        /// When this instance dispose, all performance counter will dispose.
        /// </summary>
        private readonly ConcurrentDictionary<string, PerformanceCounter> CachedCounters =
            new ConcurrentDictionary<string, PerformanceCounter>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Please use the AuditTrailPerfCounterFactory to create and initialize it.
        /// </summary>
        internal AuditTrailPerformanceCounter()
        {

        }

        /// <summary>
        /// Only the search category is checked; when it is absent all three categories are created,
        /// and when it exists nothing is created. The call returns before the work finishes, and a
        /// failure such as missing rights to create categories is swallowed and logged once.
        /// </summary>
        public void Initialize()
        {
            IgnoreException(() =>
            {
                if (!PerformanceCounterCategory.Exists(CategoryNameForSearch))
                {
                    LogHelper.Log(I18n.Properties.ResourceWrapper.DebugGeneralMessage, "Performance counter not installed, add the performance counter to system.");
                    // Average counters come in pairs: an AverageCount64 holds the summed
                    // milliseconds and the AverageBase declared right after it holds the sample
                    // count, an order Windows requires.
                    PerformanceCounterCategory.Create(
                        CategoryNameForSearch,
                        "Performance of searching in Obnevio Audit Trail",
                        PerformanceCounterCategoryType.SingleInstance,
                        new CounterCreationDataCollection
                        {
                            new CounterCreationData("Search",
                                "The average number of milliseconds it takes to do each search from LFFTS between the samples.",
                                PerformanceCounterType.AverageCount64),
                            new CounterCreationData("Search BASE",
                                "The average number of milliseconds it takes to do each search from LFFTS between the samples (BASE).",
                                PerformanceCounterType.AverageBase),
                            new CounterCreationData("Total Search Time",
                                "The total number of milliseconds it takes to do all searches from LFFTS.",
                                PerformanceCounterType.NumberOfItems64),
                            new CounterCreationData("Total Search Count",
                                "The total number searches send to LFFTS.",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Avg. Search Time",
                                "The average number of milliseconds it takes to do each search from LFFTS.",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Searched Catalog",
                                "The total number of repository in the past 1 minute.",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Searched Catalog Delta",
                                "The total number of repository in the two most recent sample intervals.",
                                PerformanceCounterType.CounterDelta32),
                            new CounterCreationData("Cache Hit",
                                "Number of hit for search cache",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Cache Hit/sec",
                                "Number of hit for search cache per second",
                                PerformanceCounterType.RateOfCountsPerSecond32),
                            new CounterCreationData("Cache Miss",
                                "Number of missing for search cache",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Cache Miss/sec",
                                "Number of missing for search cache per second",
                                PerformanceCounterType.RateOfCountsPerSecond32),
                            new CounterCreationData("Cache Failure",
                                "Number of failed using search cache",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Cache Failure/sec",
                                "Number of failed using search cache per second",
                                PerformanceCounterType.RateOfCountsPerSecond32),
                            new CounterCreationData("Cache Remove",
                                "Number of operations to remove search cache",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Cache Remove/sec",
                                "Number of operations to remove search cache per second",
                                PerformanceCounterType.RateOfCountsPerSecond32),
                        });

                    // Created only in the missing-search-category branch, so a machine that
                    // already has the search category never gets this one from here.
                    PerformanceCounterCategory.Create(
                        CategoryNameForIndex,
                        "Performance of indexing in Obnevio Audit Trail",
                         PerformanceCounterCategoryType.SingleInstance,
                        new CounterCreationDataCollection
                        {
                            new CounterCreationData("Catalog",
                                "Number of catalogs have been processed by Audit Trail Importing Service.",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Catalog Time",
                                "The average number of milliseconds it takes to process a catalog.",
                                PerformanceCounterType.AverageCount64),
                            new CounterCreationData("Catalog Time BASE",
                                "The average number of milliseconds it takes to process a catalog (BASE).",
                                PerformanceCounterType.AverageBase),
                            new CounterCreationData("Avg. Catalog Time",
                                "The average number of milliseconds it takes to process a catalog over all time.",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Catalog Processed",
                                "Number of catalogs have been processed (with events indexed) by Audit Trail Importing Service.",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Catalog Failed",
                                "Number of catalogs failed to be processed by Audit Trail Importing Service.",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Catalog in Queue",
                                "The number of currently waiting catalogs of Audit Trail Importing Service.",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Indexed Event",
                                "LFS Audit Event indexed",
                                PerformanceCounterType.NumberOfItems64),
                            new CounterCreationData("Queue Usage",
                                "Unified Audit Event indexed through Message Queue",
                                PerformanceCounterType.NumberOfItems64),
                            new CounterCreationData("LFS Events/Sec",
                                "LFS Audit Event indexed per second",
                                PerformanceCounterType.RateOfCountsPerSecond32),
                            new CounterCreationData("Unified Events/Sec",
                                "Unified Audit Event indexed through Message Queue per second",
                                PerformanceCounterType.RateOfCountsPerSecond32),
                        });


                    // All migration counters are NumberOfItems32 gauges that the migration methods
                    // overwrite with absolute values rather than increment.
                    PerformanceCounterCategory.Create(
                        CategoryNameForMigrate,
                        "Performance of schema migration in Obnevio Audit Trail",
                         PerformanceCounterCategoryType.SingleInstance,
                        new CounterCreationDataCollection
                        {
                            new CounterCreationData("Pending",
                                "The number of customers that is waiting for indexing.",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Switching",
                                "The number of customers that are waiting for switching",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Finished",
                                "The number of customers that are finished (indexed and switched)",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Failed",
                                "The number of customers that failed to finish migration",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Failed - Index",
                                "The number of customers that failed to index",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("Failed - Switch",
                                "The number of customers that failed to switch catalog",
                                PerformanceCounterType.NumberOfItems32),
                            new CounterCreationData("FTS Indexing Queue",
                                "The number of events that are pending for indexing in LFFTS.",
                                PerformanceCounterType.NumberOfItems32),
                        });
                }
            });
        }

        /// <summary>
        /// Names listed in SearchActions go to the search category and every other name to the
        /// index category; migration names go through TryGetMigrateCounter instead.
        /// </summary>
        private PerformanceCounter TryGet(string actionName, string repository = null)
        {
            if (SearchActions.Contains(actionName))
                return TryGetSearchCounter(actionName, repository);
            else
                return TryGetIndexCounter(actionName);
        }

        /// <summary>
        /// GetOrAdd keeps one counter per name for this instance's lifetime. The cache key is the
        /// counter name alone, ignoring case, so whichever getter asks first fixes the category for
        /// that name. When creation throws, the error is logged and null is cached, so later calls
        /// for the name keep returning null.
        /// </summary>
        private PerformanceCounter TryGetSearchCounter(string actionName, string repository = null)
        {
            return CachedCounters.GetOrAdd(actionName, (key) =>
            {
                try
                {
                    // readOnly false opens the counter for writing, and RawValue = 0 clears the
                    // value left on the system counter before this instance started counting.
                    return new PerformanceCounter(
                        AuditTrailPerformanceCounter.CategoryNameForSearch,
                        key,
                        false)
                    { RawValue = 0 };
                }
                catch (Exception ex)
                {
                    LogHelper.DebugLevelLog(ex, null);
                    return null;
                }
            });
        }

        private PerformanceCounter TryGetIndexCounter(string actionName)
        {
            // Same caching as TryGetSearchCounter, with a local function as the factory; a name
            // already cached by another getter returns that counter.
            return CachedCounters.GetOrAdd(actionName, Create);

            PerformanceCounter Create(string key)
            {
                try
                {
                    return new PerformanceCounter(
                                    AuditTrailPerformanceCounter.CategoryNameForIndex,
                                    key,
                                    false)
                    { RawValue = 0 };
                }
                catch (Exception ex)
                {
                    LogHelper.DebugLevelLog(ex, null);
                    return null;
                }
            }

        }

        /// <summary>
        /// Same caching pattern for the migration category, including caching null when creation
        /// fails.
        /// </summary>
        private PerformanceCounter TryGetMigrateCounter(string actionName)
        {
            return CachedCounters.GetOrAdd(actionName, (key) =>
            {
                try
                {
                    return new PerformanceCounter(
                        CategoryNameForMigrate,
                        key,
                        false)
                    { RawValue = 0 };
                }
                catch (Exception ex)
                {
                    LogHelper.DebugLevelLog(ex, null);
                    return null;
                }
            });
        }

        /// <summary>
        /// Wrap the action inside a try-catch block.
        /// Ignore the exception.
        /// 
        /// For most scenarios, performance counter is not the critical.
        /// For example, we do not want the indexing to be failed because the performance can not recorded.
        /// </summary>
        /// <param name="action"></param>
        private void IgnoreException(Action action)
        {
            // The action is queued on the thread pool and not awaited, so the caller returns at
            // once and separate calls can run in any order or at the same time.
            Task.Run(() =>
            {
                try
                {
                    action.Invoke();
                }
                catch (Exception ex)
                {
                    // Only log once for the first exception
                    if (!IsErrorReported)
                    {
                        LogHelper.Log(ex, null);
                        IsErrorReported = true;
                    }
                }
            });
        }

        /// <summary>
        /// Example: a 120 ms search adds 120 to Search and Total Search Time, and 1 to Search BASE
        /// and Total Search Count.
        /// </summary>
        public void RecordSearchPerf(string repository, long elapsed)
        {
            IgnoreException(() =>
            {
                PerformanceCounter averDuration = TryGetSearchCounter(ActionNames.Search, repository);
                // Only a missing Search counter returns early; the other lookups are used
                // directly, so a null one throws, IgnoreException swallows it and the remaining
                // updates in this call are skipped.
                if (averDuration == null)
                    return;

                averDuration.IncrementBy(elapsed);
                TryGetSearchCounter(ActionNames.Search + " BASE", repository).Increment();
                TryGetSearchCounter("Total Search Time", repository).IncrementBy(elapsed);
                TryGetSearchCounter("Total Search Count", repository).Increment();

                // NextSample reads the sum and count gathered since this instance reset the
                // counter; for example, raw 600 over base 4 gives 150 ms, and a zero base gives 0
                // instead of dividing by zero.
                var sampleValue = averDuration.NextSample();
                TryGetSearchCounter("Avg. Search Time", repository).RawValue = sampleValue.BaseValue == 0
                    ? 0
                    : sampleValue.RawValue / sampleValue.BaseValue;

                // Searched Catalog Delta is a CounterDelta32, so a monitor shows the increase
                // between samples rather than the total.
                TryGetSearchCounter("Searched Catalog Delta", repository).Increment();
            });
        }

        /// <summary>
        /// Overwrites the gauge with the caller's count; if the counter is null, setting RawValue
        /// throws inside the task and is swallowed.
        /// </summary>
        public void RecordSearchCatalog(long count)
        {
            IgnoreException(() =>
            {
                TryGetSearchCounter("Searched Catalog").RawValue = count;
            });
        }

        /// <summary>
        /// Every call increments Catalog. Time and average are recorded only when hasEvents is
        /// true, and failed separately increments Catalog Failed, so one call can count as both
        /// processed and failed.
        /// </summary>
        public void RecordCatalogPerf(long timeUsed, bool hasEvents, bool failed)
        {
            IgnoreException(() =>
            {
                PerformanceCounter tryGetIndexCounter = TryGetIndexCounter(ActionNames.Catalog);
                if (tryGetIndexCounter == null)
                    return;

                tryGetIndexCounter.Increment();

                //successfully process this catalog
                if (hasEvents)
                {
                    TryGetIndexCounter("Catalog Processed").Increment();
                    var timeCounter = TryGetIndexCounter("Catalog Time");
                    timeCounter.IncrementBy(timeUsed);
                    TryGetIndexCounter("Catalog Time BASE").Increment();

                    // Example: catalogs taking 200 and 400 ms leave raw 600 over base 2, so Avg.
                    // Catalog Time becomes 300.
                    var sampleValue = timeCounter.NextSample();
                    TryGetIndexCounter("Avg. Catalog Time").RawValue = sampleValue.BaseValue == 0
                        ? 0
                        : sampleValue.RawValue / sampleValue.BaseValue;
                }

                if (failed)
                {
                    TryGetIndexCounter("Catalog Failed").Increment();
                }
            });
        }

        /// <summary>
        /// Sets the queue gauge to an absolute total; ReduceWaitingCatalogs then lowers it by one
        /// per call.
        /// </summary>
        public void ResetWaitingCatalogs(long totalNumber)
        {
            IgnoreException(() =>
            {
                PerformanceCounter tryGetIndexCounter = TryGetIndexCounter("Catalog in Queue");
                if (tryGetIndexCounter == null)
                    return;

                tryGetIndexCounter.RawValue = totalNumber;
            });
        }

        public void ReduceWaitingCatalogs()
        {
            IgnoreException(() =>
            {
                PerformanceCounter tryGetIndexCounter = TryGetIndexCounter("Catalog in Queue");
                if (tryGetIndexCounter == null)
                    return;

                // Nothing stops the gauge from going below zero if more reductions arrive than the
                // last reset total.
                tryGetIndexCounter.IncrementBy(-1);
            });
        }

        public void RecordIndexingProgress(double failedRatio, int unavailable, int outdated)
        {
        }

        /// <summary>
        /// The null-conditional skips a counter whose creation failed, without throwing.
        /// </summary>
        public void RecordIndexPerf(long eventCount)
        {
            IgnoreException(() => TryGetIndexCounter("Indexed Event")?.IncrementBy(eventCount));
        }

        /// <summary>
        /// The same count is added to Queue Usage, Indexed Event and both per-second counters, each
        /// in its own task, so one failing counter does not stop the others.
        /// </summary>
        public void RecordQueueUsage(long eventCount)
        {
            IgnoreException(() => TryGetIndexCounter("Queue Usage")?.IncrementBy(eventCount));

            IgnoreException(() => TryGetIndexCounter("Indexed Event")?.IncrementBy(eventCount));
            IgnoreException(() => TryGetIndexCounter("LFS Events/sec")?.IncrementBy(eventCount));

            IgnoreException(() => TryGetIndexCounter("Unified Events/sec")?.IncrementBy(eventCount));
        }

        /// <summary>
        /// Each cache method updates a running total and a RateOfCountsPerSecond32 counter, whose
        /// raw count a monitor turns into a per-second rate by sampling.
        /// </summary>
        public void RecordCacheHit()
        {
            IgnoreException(() => TryGetSearchCounter("Cache Hit")?.Increment());
            IgnoreException(() => TryGetSearchCounter("Cache Hit/sec")?.Increment());
        }

        public void RecordCacheMiss()
        {
            IgnoreException(() => TryGetSearchCounter("Cache Miss")?.Increment());
            IgnoreException(() => TryGetSearchCounter("Cache Miss/sec")?.Increment());
        }

        public void RecordCacheFailure()
        {
            IgnoreException(() => TryGetSearchCounter("Cache Failure")?.Increment());
            IgnoreException(() => TryGetSearchCounter("Cache Failure/sec")?.Increment());
        }

        public void RecordCacheRemoved()
        {
            IgnoreException(() => TryGetSearchCounter("Cache Remove")?.Increment());
            IgnoreException(() => TryGetSearchCounter("Cache Remove/sec")?.Increment());
        }

        /// <summary>
        /// Each of the six gauges is overwritten in its own task, so one missing counter does not
        /// block the rest; progress.Indexed is not written here. A null progress throws inside each
        /// task and is swallowed.
        /// </summary>
        public void RecordMigrationProgress(MigrationProgress progress)
        {
            IgnoreException(() =>
             {
                 PerformanceCounter tryGetMigrateCounter = TryGetMigrateCounter("Pending");
                 if (tryGetMigrateCounter == null)
                     return;

                 tryGetMigrateCounter.RawValue = progress.Pending;
             });

            IgnoreException(() =>
            {
                PerformanceCounter tryGetMigrateCounter = TryGetMigrateCounter("Switching");
                if (tryGetMigrateCounter == null)
                    return;

                tryGetMigrateCounter.RawValue = progress.Switching;
            });

            IgnoreException(() =>
            {
                PerformanceCounter tryGetMigrateCounter = TryGetMigrateCounter("Finished");
                if (tryGetMigrateCounter == null)
                    return;

                tryGetMigrateCounter.RawValue = progress.Finished;
            });

            IgnoreException(() =>
            {
                PerformanceCounter tryGetMigrateCounter = TryGetMigrateCounter("Failed");
                if (tryGetMigrateCounter == null)
                    return;

                tryGetMigrateCounter.RawValue = progress.Failed;
            });

            IgnoreException(() =>
            {
                PerformanceCounter tryGetMigrateCounter = TryGetMigrateCounter("Failed - Index");
                if (tryGetMigrateCounter == null)
                    return;

                tryGetMigrateCounter.RawValue = progress.FailedIndex;
            });

            IgnoreException(() =>
            {
                PerformanceCounter tryGetMigrateCounter = TryGetMigrateCounter("Failed - Switch");
                if (tryGetMigrateCounter == null)
                    return;

                tryGetMigrateCounter.RawValue = progress.FailedSwitch;
            });
        }

        /// <summary>
        /// Overwrites the FTS Indexing Queue gauge with the caller's current pending length.
        /// </summary>
        public void RecordMigrationIndexingProgress(long pendingLength)
        {
            IgnoreException(() =>
            {
                PerformanceCounter tryGetMigrateCounter = TryGetMigrateCounter("FTS Indexing Queue");
                if (tryGetMigrateCounter == null)
                    return;

                tryGetMigrateCounter.RawValue = pendingLength;
            });
        }

        /// <summary>
        /// Search and Catalog match counter names created in Initialize, and Search is the one name
        /// TryGet sends to the search category through SearchActions.
        /// </summary>
        public sealed class ActionNames
        {
            public const string Search = "Search";
            public const string Catalog = "Catalog";

            public const string IndexedEvent = "IndexedEvent";
            public const string Queue = "Queue";
        }

        /// <summary>
        /// Each cached counter is disposed in its own try block, so one failure does not stop the
        /// rest; a null entry left by a failed creation throws here and is caught.
        /// </summary>
        public void Dispose()
        {
            foreach (var counter in CachedCounters.Values)
            {
                try
                {
                    counter.Dispose();
                }
                catch { }
            }
        }

        /// <summary>
        /// Only Search is listed, so TryGet sends every other name, including Search BASE, to the
        /// index category.
        /// </summary>
        private static readonly string[] SearchActions = new string[]
        {
            ActionNames.Search
        };
    }
}
