namespace WebAuditReport
{
    /// <summary>
    /// Display filter class for watermark
    /// </summary>
    internal class WatermarkFilter : DisplayFilter
    {
        public WatermarkFilter() : base(DisplayFilterType.WATERMARK)
        {
        }

        public WatermarkFilter(DisplayFilterType type) : base(type)
        {
        }

        /// <summary>
        /// Newlines are replaced with semicolons so that a multi-line value stays on one report
        /// line, for example "a\nb" becomes "a;b".
        /// </summary>
        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            // if the data is a valid string value, replace '\n' by ';', otherwise leave it unchanged
            if ((data is string strData) && !string.IsNullOrEmpty(strData))
            {
                return strData.Replace('\n', ';');
            }
            return data;
        }
    }
}
