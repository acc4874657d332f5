/*
 * Date and time units, ordered from Hour (0) to Year (4).
 */
namespace WebAuditReport.ChartControl
{
    public enum DateTimeUnit
    {
        Hour = 0, Day, Week, Month, Year
    }
}
