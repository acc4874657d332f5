/*
 * Shows enum values in their stored raw form. Report output returns the value untouched, while CSV
 * and chart output turn it into its string form, with null becoming an empty string.
 */
namespace WebAuditReport
{
    using System;

    /// <summary>
    /// use common filter
    /// </summary>
    internal class EnumFilter : DisplayFilter
    {
        public override Type DisplayType { get; } = typeof(long);
        public EnumFilter() : base(DisplayFilterType.ENUM)
        {
        }

        public EnumFilter(DisplayFilterType type) : base(type)
        {
        }

        public override object FormatForChart(OverallReportParams param, object data, string fieldId = null)
        {
            return this.FormatForCSV(param, data, fieldId);
        }

        /// <summary>
        /// No mapping to names happens here, and the report receives the object as it is.
        /// </summary>
        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            return data;
        }

        public override string FormatForCSV(OverallReportParams param, dynamic data, string fieldId = null)
        {
            if (data == null)
                return string.Empty;

            return data.ToString();
        }
    }
}
