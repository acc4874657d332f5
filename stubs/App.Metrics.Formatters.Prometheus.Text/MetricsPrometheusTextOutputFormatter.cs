// Stand-in for App.Metrics.Formatters.Prometheus's text formatter (the served 1.1.2 targets App.Metrics 1.x): writes the Prometheus text exposition format.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace App.Metrics.Formatters.Prometheus
{
    public class MetricsPrometheusTextOutputFormatter : IMetricsOutputFormatter
    {
        public MetricsMediaTypeValue MediaType { get; } = new MetricsMediaTypeValue("text", "vnd.appmetrics.metrics.prometheus", "v1", "plain");

        public MetricFields MetricFields { get; set; }

        public Task WriteAsync(Stream output, MetricsDataValueSource metricsData, CancellationToken cancellationToken = default)
        {
            var text = new StringBuilder();
            foreach (var family in PrometheusFamily.FromSnapshot(metricsData))
            {
                text.Append("# TYPE ").Append(family.Name).Append(' ').Append(family.Type).Append('\n');
                foreach (var (tags, value, summary) in family.Metrics)
                {
                    var labels = PrometheusFamily.Labels(tags).ToList();
                    if (summary == null)
                    {
                        Line(text, family.Name, labels, value);
                        continue;
                    }
                    foreach (var (quantile, get) in PrometheusFamily.Quantiles)
                    {
                        Line(text, family.Name, labels.Append(("quantile", Format(quantile))), get(summary));
                    }
                    Line(text, family.Name + "_sum", labels, summary.Sum);
                    Line(text, family.Name + "_count", labels, summary.Count);
                }
            }
            var bytes = new UTF8Encoding(false).GetBytes(text.ToString());
            return output.WriteAsync(bytes, 0, bytes.Length, cancellationToken);
        }

        private static void Line(StringBuilder text, string name, IEnumerable<(string Key, string Value)> labels, double value)
        {
            text.Append(name);
            var pairs = labels.Select(l => l.Key + "=\"" + l.Value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"").ToList();
            if (pairs.Count > 0)
            {
                text.Append('{').Append(string.Join(",", pairs)).Append('}');
            }
            text.Append(' ').Append(Format(value)).Append('\n');
        }

        private static string Format(double value)
        {
            return double.IsPositiveInfinity(value) ? "+Inf" : double.IsNegativeInfinity(value) ? "-Inf" : value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
