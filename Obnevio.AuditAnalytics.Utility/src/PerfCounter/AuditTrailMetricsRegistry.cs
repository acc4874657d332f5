/*
 * Describes each App.Metrics histogram, gauge, meter and counter that AuditTrailMetricsWrapper
 * records, giving its exported name and, for the cache meters, a unit. Every getter builds a new
 * options object on each read. App.Metrics looks metrics up by name and tags, so repeated reads
 * still address the same metric; identity rests on the Name string plus any tags passed at the
 * call site, not on the object instance.
 */
using App.Metrics;

namespace Obnevio.AuditAnalytics.Utility.PerfCounter
{
    static class AuditTrailMetricsRegistry
    {
        /// <summary>
        /// Takes the elapsed value from RecordSearchPerf as given; no unit is set, so values carry
        /// whatever unit the caller measured in.
        /// </summary>
        public static App.Metrics.Histogram.HistogramOptions SearchTime
        {
            get
            {
                return new App.Metrics.Histogram.HistogramOptions
                {
                    Name = "search_time"
                };
            }
        }

        /// <summary>
        /// Overwritten with the count of distinct repositories searched recently; it holds the last
        /// value, not a running total.
        /// </summary>
        public static App.Metrics.Gauge.GaugeOptions SearchCatalog
        {
            get
            {
                return new App.Metrics.Gauge.GaugeOptions
                {
                    Name = "search_catalog"
                };
            }
        }

        /// <summary>
        /// Shared by cache hits and misses, which are told apart only by a status tag of hit or
        /// miss, so the hit ratio comes from comparing the two tagged series.
        /// </summary>
        public static App.Metrics.Meter.MeterOptions SearchCache
        {
            get
            {
                return new App.Metrics.Meter.MeterOptions
                {
                    Name = "search_cache",
                    MeasurementUnit = App.Metrics.Unit.Calls
                };
            }
        }

        /// <summary>
        /// Kept as a separate meter so failures do not mix into the hit and miss series.
        /// </summary>
        public static App.Metrics.Meter.MeterOptions SearchCacheFailure
        {
            get
            {
                return new App.Metrics.Meter.MeterOptions
                {
                    Name = "search_cache_failure",
                    MeasurementUnit = App.Metrics.Unit.Calls
                };
            }
        }


        /// <summary>
        /// Only ever incremented, so it is a running total of removed cache entries.
        /// </summary>
        public static App.Metrics.Counter.CounterOptions SearchCacheRemove
        {
            get
            {
                return new App.Metrics.Counter.CounterOptions
                {
                    Name = "search_cache_remove"
                };
            }
        }

        /// <summary>
        /// Incremented once per catalog processed, whether or not it had events or failed.
        /// </summary>
        public static App.Metrics.Counter.CounterOptions IndexCatalog
        {
            get
            {
                return new App.Metrics.Counter.CounterOptions
                {
                    Name = "index_catalog"
                };
            }
        }

        /// <summary>
        /// Updated only for catalogs that had events, so empty catalogs do not pull the timing
        /// distribution down.
        /// </summary>
        public static App.Metrics.Histogram.HistogramOptions IndexCatalogTime
        {
            get
            {
                return new App.Metrics.Histogram.HistogramOptions
                {
                    Name = "index_catalog_time"
                };
            }
        }

        /// <summary>
        /// The exported name ends in "failed" while the property says Failure; queries must use the
        /// name string.
        /// </summary>
        public static App.Metrics.Meter.MeterOptions IndexCatalogFailure
        {
            get
            {
                return new App.Metrics.Meter.MeterOptions
                {
                    Name = "index_catalog_failed"
                };
            }
        }

        /// <summary>
        /// Used as a settable level rather than a pure tally: it is reset and raised to a total,
        /// then decremented as catalogs finish.
        /// </summary>
        public static App.Metrics.Counter.CounterOptions IndexCatalogPending
        {
            get
            {
                return new App.Metrics.Counter.CounterOptions
                {
                    Name = "index_catalog_queue"
                };
            }
        }

        /// <summary>
        /// Set together with the unavailable and outdated gauges on each progress report, each
        /// keeping only the latest value.
        /// </summary>
        public static App.Metrics.Gauge.GaugeOptions IndexRepositoryFailureRatio
        {
            get
            {
                return new App.Metrics.Gauge.GaugeOptions
                {
                    Name = "index_repository_failed_ratio"
                };
            }
        }

        public static App.Metrics.Gauge.GaugeOptions IndexRepositoryUnavailable
        {
            get
            {
                return new App.Metrics.Gauge.GaugeOptions
                {
                    Name = "index_repository_unavailable"
                };
            }
        }

        public static App.Metrics.Gauge.GaugeOptions IndexRepositoryOutdated
        {
            get
            {
                return new App.Metrics.Gauge.GaugeOptions
                {
                    Name = "index_repository_outdated"
                };
            }
        }

        /// <summary>
        /// Shared by two callers that are distinguished by a source tag, each adding a batch size
        /// rather than one per call.
        /// </summary>
        public static App.Metrics.Counter.CounterOptions IndexEvents
        {
            get
            {
                return new App.Metrics.Counter.CounterOptions
                {
                    Name = "index_events"
                };
            }
        }


        /// <summary>
        /// Untagged, unlike the pending and failed migration gauges, which are split by stage.
        /// </summary>
        public static App.Metrics.Gauge.GaugeOptions MigrationSucceed
        {
            get
            {
                return new App.Metrics.Gauge.GaugeOptions
                {
                    Name = "migration_succeed"
                };
            }
        }

        /// <summary>
        /// Carries two series, tagged stage=index and stage=switch.
        /// </summary>
        public static App.Metrics.Gauge.GaugeOptions MigrationPending
        {
            get
            {
                return new App.Metrics.Gauge.GaugeOptions
                {
                    Name = "migration_pending"
                };
            }
        }

        /// <summary>
        /// Its stage tags are "indexing" and "switching", which differ from the "index" and
        /// "switch" values used on the pending gauge.
        /// </summary>
        public static App.Metrics.Gauge.GaugeOptions MigrationFailed
        {
            get
            {
                return new App.Metrics.Gauge.GaugeOptions
                {
                    Name = "migration_failed"
                };
            }
        }

        public static App.Metrics.Gauge.GaugeOptions MigrationIndexing
        {
            get
            {
                return new App.Metrics.Gauge.GaugeOptions
                {
                    Name = "migration_indexing"
                };
            }
        }
    }
}
