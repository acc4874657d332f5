// Stand-in for part of App.Metrics.Formatters.Prometheus (the served 1.1.2 targets App.Metrics 1.x): snapshot data grouped into Prometheus metric families.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Metrics.Histogram;

namespace App.Metrics.Formatters.Prometheus
{
    internal sealed class PrometheusFamily
    {
        public string Name;
        public string Type;
        public List<(MetricTags Tags, double Value, HistogramValue Summary)> Metrics = new();

        public static readonly (double Quantile, System.Func<HistogramValue, double> Get)[] Quantiles =
        {
            (0.5, h => h.Median), (0.75, h => h.Percentile75), (0.95, h => h.Percentile95), (0.99, h => h.Percentile99),
        };

        /// <summary>
        /// App.Metrics counters may go down, so they are gauges here; meters are counters of their
        /// total marks; histograms are summaries.
        /// </summary>
        public static List<PrometheusFamily> FromSnapshot(MetricsDataValueSource metricsData)
        {
            var families = new Dictionary<string, PrometheusFamily>();
            var ordered = new List<PrometheusFamily>();
            void Add<T>(string context, MetricValueSourceBase<T> source, string type, string suffix, double value, HistogramValue summary)
            {
                var name = SafeName(context + "_" + (source.IsMultidimensional ? source.MultidimensionalName : source.Name) + suffix);
                if (!families.TryGetValue(name, out var family))
                {
                    families[name] = family = new PrometheusFamily { Name = name, Type = type };
                    ordered.Add(family);
                }
                family.Metrics.Add((source.Tags, value, summary));
            }

            foreach (var context in metricsData.Contexts)
            {
                foreach (var gauge in context.Gauges) Add(context.Context, gauge, "gauge", string.Empty, gauge.Value, null);
                foreach (var counter in context.Counters) Add(context.Context, counter, "gauge", string.Empty, counter.Value.Count, null);
                foreach (var meter in context.Meters) Add(context.Context, meter, "counter", "_total", meter.Value.Count, null);
                // Timers and Apdex scores in the snapshot are skipped here, so they never reach
                // either formatter, unlike App.Metrics, which also writes timers as summaries.
                foreach (var histogram in context.Histograms) Add(context.Context, histogram, "summary", string.Empty, 0, histogram.Value);
            }
            return ordered;
        }

        private static string SafeName(string name)
        {
            var result = new StringBuilder();
            foreach (var c in name.ToLowerInvariant())
            {
                result.Append(char.IsLetterOrDigit(c) && c < 128 || c == '_' || c == ':' ? c : '_');
            }
            return result.ToString();
        }

        public static IEnumerable<(string Key, string Value)> Labels(MetricTags tags)
        {
            return tags.Count == 0 ? Enumerable.Empty<(string, string)>() : tags.Keys.Zip(tags.Values, (k, v) => (SafeName(k), v));
        }
    }
}
