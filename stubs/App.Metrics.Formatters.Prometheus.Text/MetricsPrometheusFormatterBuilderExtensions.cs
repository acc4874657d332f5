// Stand-in for App.Metrics.Formatters.Prometheus's builder extensions (the served 1.1.2 targets App.Metrics 1.x).
namespace App.Metrics.Formatters.Prometheus
{
    public static class MetricsPrometheusFormatterBuilderExtensions
    {
        public static IMetricsBuilder AsPrometheusPlainText(this IMetricsOutputFormattingBuilder metricFormattingBuilder)
        {
            return metricFormattingBuilder.Using(new MetricsPrometheusTextOutputFormatter());
        }

        public static IMetricsBuilder AsPrometheusProtobuf(this IMetricsOutputFormattingBuilder metricFormattingBuilder)
        {
            return metricFormattingBuilder.Using(new MetricsPrometheusProtobufOutputFormatter());
        }
    }
}
