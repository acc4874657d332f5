// Stand-in for App.Metrics.Formatters.Prometheus's protobuf formatter (the served 1.1.2 targets App.Metrics 1.x): writes delimited io.prometheus.client.MetricFamily messages.
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace App.Metrics.Formatters.Prometheus
{
    public class MetricsPrometheusProtobufOutputFormatter : IMetricsOutputFormatter
    {
        public MetricsMediaTypeValue MediaType { get; } = new MetricsMediaTypeValue("application", "vnd.appmetrics.metrics.prometheus", "v1", "protobuf");

        public MetricFields MetricFields { get; set; }

        public Task WriteAsync(Stream output, MetricsDataValueSource metricsData, CancellationToken cancellationToken = default)
        {
            using var result = new MemoryStream();
            foreach (var family in PrometheusFamily.FromSnapshot(metricsData))
            {
                var message = Message(f =>
                {
                    Bytes(f, 1, Encoding.UTF8.GetBytes(family.Name));
                    Varint(f, 3 << 3);
                    Varint(f, family.Type == "counter" ? 0UL : family.Type == "gauge" ? 1UL : 2UL);
                    foreach (var (tags, value, summary) in family.Metrics)
                    {
                        Bytes(f, 4, Message(m =>
                        {
                            foreach (var (key, label) in PrometheusFamily.Labels(tags))
                            {
                                Bytes(m, 1, Message(l => { Bytes(l, 1, Encoding.UTF8.GetBytes(key)); Bytes(l, 2, Encoding.UTF8.GetBytes(label)); }));
                            }
                            if (summary == null)
                            {
                                Bytes(m, family.Type == "counter" ? 3 : 2, Message(v => Double(v, 1, value)));
                                return;
                            }
                            Bytes(m, 4, Message(s =>
                            {
                                Varint(s, 1 << 3);
                                Varint(s, (ulong)summary.Count);
                                Double(s, 2, summary.Sum);
                                foreach (var (quantile, get) in PrometheusFamily.Quantiles)
                                {
                                    Bytes(s, 3, Message(q => { Double(q, 1, quantile); Double(q, 2, get(summary)); }));
                                }
                            }));
                        }));
                    }
                });
                Varint(result, (ulong)message.Length);
                result.Write(message, 0, message.Length);
            }
            var bytes = result.ToArray();
            return output.WriteAsync(bytes, 0, bytes.Length, cancellationToken);
        }

        private static byte[] Message(Action<Stream> write)
        {
            using var stream = new MemoryStream();
            write(stream);
            return stream.ToArray();
        }

        private static void Varint(Stream stream, ulong value)
        {
            for (; value >= 0x80; value >>= 7)
            {
                stream.WriteByte((byte)(value | 0x80));
            }
            stream.WriteByte((byte)value);
        }

        private static void Bytes(Stream stream, int field, byte[] bytes)
        {
            Varint(stream, (ulong)(field << 3 | 2));
            Varint(stream, (ulong)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static void Double(Stream stream, int field, double value)
        {
            Varint(stream, (ulong)(field << 3 | 1));
            stream.Write(BitConverter.GetBytes(value), 0, 8);
        }
    }
}
