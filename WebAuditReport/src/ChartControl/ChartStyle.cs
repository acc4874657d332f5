/*
 * Chart drawing styles; values start at 1, so 0 names none.
 */
namespace WebAuditReport.ChartControl
{
    public enum ChartStyle
    {
        Line = 1, Rectangle
    }
}
