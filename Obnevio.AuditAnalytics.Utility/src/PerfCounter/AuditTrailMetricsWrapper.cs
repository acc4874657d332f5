/*
 * Implements the audit metrics interface on App.Metrics. The constructor builds one metrics root
 * with context "audittrail", no global tags, and both the Prometheus text and protobuf formatters.
 * Each Record method then writes to a metric described by AuditTrailMetricsRegistry: counters and
 * histograms accumulate, gauges keep the last value set, and meters track mark rates. Tags split
 * shared metrics into series such as cache hit versus miss, or lfs versus general event sources.
 * Initialize does nothing here, and this class exports nothing itself; the facade reads Metrics to
 * format a snapshot.
 */
using App.Metrics;
using App.Metrics.Counter;
using App.Metrics.Formatters.Prometheus;
using App.Metrics.Gauge;
using App.Metrics.Histogram;
using App.Metrics.Meter;
using Obnevio.AuditAnalytics.Utility.Interfaces;
using Obnevio.AuditAnalytics.Utility.Models;

namespace Obnevio.AuditAnalytics.Utility.PerfCounter
{
    class AuditTrailMetricsWrapper : IAuditPerfCounters
    {
        public IMetricsRoot Metrics { get; }

        public AuditTrailMetricsWrapper()
        {
            Metrics = AppMetrics.CreateDefaultBuilder().Configuration.Configure(options =>
            {
                // Clearing the global tags keeps the builder's default tags off every series, so
                // the exported labels are only the ones set per call.
                options.GlobalTags.Clear();
                options.DefaultContextLabel = "audittrail";
            })
            .OutputMetrics.AsPrometheusPlainText()
            .OutputMetrics.AsPrometheusProtobuf()
            .Build();
        }

        public void Initialize()
        {
        }

        public void RecordSearchPerf(string repository, long elapsed)
        {
            Metrics.Measure.Histogram.Update(AuditTrailMetricsRegistry.SearchTime, elapsed);
        }

        public void RecordSearchCatalog(long count)
        {
            Metrics.Measure.Gauge.SetValue(AuditTrailMetricsRegistry.SearchCatalog, count);
        }

        public void RecordCatalogPerf(long timeUsed, bool hasEvents, bool failed)
        {
            // Every call counts one catalog. For example, (120, false, true) increments the
            // counter and marks a failure but records no time, because hasEvents is false.
            Metrics.Measure.Counter.Increment(AuditTrailMetricsRegistry.IndexCatalog);
            if (hasEvents)
            {
                Metrics.Measure.Histogram.Update(AuditTrailMetricsRegistry.IndexCatalogTime, timeUsed);
            }

            if (failed)
            {
                Metrics.Measure.Meter.Mark(AuditTrailMetricsRegistry.IndexCatalogFailure);
            }
        }

        public void ResetWaitingCatalogs(long totalNumber)
        {
            ((IResetableMetric)Metrics.Provider.Counter.Instance(AuditTrailMetricsRegistry.IndexCatalogPending)).Reset();
            // The Reset just before this zeroes the pending counter, so this increment sets it to
            // exactly totalNumber. For example, resetting with 40 and then making three
            // ReduceWaitingCatalogs calls leaves 37.
            Metrics.Measure.Counter.Increment(AuditTrailMetricsRegistry.IndexCatalogPending, totalNumber);
        }

        public void ReduceWaitingCatalogs()
        {
            Metrics.Measure.Counter.Decrement(AuditTrailMetricsRegistry.IndexCatalogPending);
        }

        public void RecordIndexingProgress(double failedRatio, int unavailable, int outdated)
        {
            Metrics.Measure.Gauge.SetValue(AuditTrailMetricsRegistry.IndexRepositoryFailureRatio, failedRatio);
            Metrics.Measure.Gauge.SetValue(AuditTrailMetricsRegistry.IndexRepositoryUnavailable, unavailable);
            Metrics.Measure.Gauge.SetValue(AuditTrailMetricsRegistry.IndexRepositoryOutdated, outdated);
        }

        public void RecordIndexPerf(long eventCount)
        {
            // Adds eventCount to index_events under source=lfs; RecordQueueUsage adds to the same
            // counter under source=general.
            Metrics.Measure.Counter.Increment(AuditTrailMetricsRegistry.IndexEvents, new MetricTags("source", "lfs"), eventCount);
        }

        public void RecordQueueUsage(long eventCount)
        {
            Metrics.Measure.Counter.Increment(AuditTrailMetricsRegistry.IndexEvents, new MetricTags("source", "general"), eventCount);
        }

        public void RecordCacheFailure()
        {
            Metrics.Measure.Meter.Mark(AuditTrailMetricsRegistry.SearchCacheFailure);
        }

        public void RecordCacheHit()
        {
            Metrics.Measure.Meter.Mark(AuditTrailMetricsRegistry.SearchCache, new MetricTags("status", "hit"));
        }

        public void RecordCacheMiss()
        {
            Metrics.Measure.Meter.Mark(AuditTrailMetricsRegistry.SearchCache, new MetricTags("status", "miss"));
        }

        public void RecordCacheRemoved()
        {
            Metrics.Measure.Counter.Increment(AuditTrailMetricsRegistry.SearchCacheRemove);
        }

        public void RecordMigrationProgress(MigrationProgress progress)
        {
            // Pending and failed counts each use two stage-tagged series of one gauge, while
            // finished uses a single untagged gauge.
            Metrics.Measure.Gauge.SetValue(AuditTrailMetricsRegistry.MigrationPending, new MetricTags("stage", "index"), progress.Pending);
            Metrics.Measure.Gauge.SetValue(AuditTrailMetricsRegistry.MigrationPending, new MetricTags("stage", "switch"), progress.Switching);
            Metrics.Measure.Gauge.SetValue(AuditTrailMetricsRegistry.MigrationSucceed, progress.Finished);
            Metrics.Measure.Gauge.SetValue(AuditTrailMetricsRegistry.MigrationFailed, new MetricTags("stage", "indexing"), progress.FailedIndex);
            Metrics.Measure.Gauge.SetValue(AuditTrailMetricsRegistry.MigrationFailed, new MetricTags("stage", "switching"), progress.FailedSwitch);
        }

        public void RecordMigrationIndexingProgress(long pendingLength)
        {
            // Holds the latest pending length only; earlier values are overwritten.
            Metrics.Measure.Gauge.SetValue(AuditTrailMetricsRegistry.MigrationIndexing, pendingLength);
        }
    }
}
