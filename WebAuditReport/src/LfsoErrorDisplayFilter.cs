namespace WebAuditReport
{
    /// <summary>
    /// Display filter class for LFSO Error
    /// Because errorcode for LFSO may be set with extra information, for example, severity level and so on. We only care about the last 16-bits data which is error code.
    /// </summary>
    internal class LfsoErrorDisplayFilter : DisplayFilter
    {
        public LfsoErrorDisplayFilter() : base(DisplayFilterType.LSFO_ERROR)
        {
        }

        public LfsoErrorDisplayFilter(DisplayFilterType type) : base(type)
        {
        }

        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            if (data == null)
            {
                return string.Empty;
            }

            // Keeps only the low 16 bits, for example 0x8007_0005 as int (-2147024891) becomes 5.
            // Values that don't parse as int, including those above int.MaxValue, are returned as
            // text.
            if (int.TryParse(data.ToString(), out int value))
            {
                return (value & 0xFFFF).ToString();
            }

            // otherwise leave it unchanged
            return data.ToString();
        }
    }
}
