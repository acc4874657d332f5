/*
 * Chart settings for a report; style and time unit start at 1 when not set.
 */
namespace WebAuditReport
{
    public sealed class ChartParams
    {
        public string ChartXAxis { get; set; }
        public string ChartSeries { get; set; }
        public int ChartStyle { get; set; } = 1;
        public int ChartTimeUnit { get; set; } = 1;
        public bool ChartShowLabel { get; set; }
    }
}
