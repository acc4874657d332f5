/*
 * Shows item paths in reports by passing the text through StringUtil.SwapSlashes, the helper that
 * criteria also apply to path operands before building SQL. Null becomes an empty string.
 */
namespace WebAuditReport
{
    /// <summary>
    /// Display filter class for ItemPath
    /// </summary>
    internal class PathDisplayFilter : DisplayFilter
    {
        public PathDisplayFilter() : base(DisplayFilterType.PATH)
        {
        }

        public PathDisplayFilter(DisplayFilterType type) : base(type)
        {
        }

        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            if (data == null)
            {
                return string.Empty;
            }

            return StringUtil.SwapSlashes(data.ToString());
        }
    }
}
