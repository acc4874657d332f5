/*
 * Formats a string holding a JSON array of one element type for reports. The text is parsed into
 * typed values, each value goes through the display filter for that element type, and the results
 * are serialized again as a JSON array. The element type given to the constructor sets both the
 * filter type passed to the base and the filter used for each item. Null data yields an empty
 * string. Non-string data, and strings that fail to parse, fall back to the base formatter.
 */
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System.Linq;

namespace WebAuditReport
{
    /// <summary>
    /// Array type display filter
    /// <remarks>Data must be string array (json) type</remarks>
    /// </summary>
    internal class ArrayDisplayFilter : DisplayFilter
    {
        private PropertyType DataType { get; }
        public ArrayDisplayFilter(PropertyType dataType)
            : base(DisplayFilter.GetFilterType(dataType))
        {
            DataType = dataType;
        }

        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            if (data == null)
            {
                return string.Empty;
            }
            if (data is string strData)
            {
                try
                {
                    return FormatArray(param, strData);
                }
                catch (System.Exception ex)
                {
                    // A parse failure is logged at debug level with the raw string, and the base
                    // formatter below then handles the data.
                    LogHelper.DebugLevelLog(ex, LogHelper.BuildAttributes("arrayString", data.ToString()));
                }
            }
            return base.FormatForReport(param, data);
        }

        private string FormatArray(OverallReportParams param, string strData)
        {
            DisplayFilter dp = GetFilter(DataType);
            // The element type picks the deserialization target, and ENUM elements are read as
            // integers. Any other PropertyType gives null.
            System.Collections.Generic.IEnumerable<object> list = DataType switch
            {
                PropertyType.INTEGER => JsonConvert.DeserializeObject<int[]>(strData).Cast<object>(),
                PropertyType.DECIMAL => JsonConvert.DeserializeObject<decimal[]>(strData).Cast<object>(),
                PropertyType.DATE_TIME => JsonConvert.DeserializeObject<System.DateTime[]>(strData).Cast<object>(),
                PropertyType.ENUM => JsonConvert.DeserializeObject<int[]>(strData).Cast<object>(),
                PropertyType.BOOLEAN => JsonConvert.DeserializeObject<bool[]>(strData).Cast<object>(),
                PropertyType.STRING => JsonConvert.DeserializeObject<string[]>(strData).Cast<object>(),
                _ => null,
            };
            // An element type with no branch above returns the input text unchanged instead of
            // failing.
            if (list == null)
            {
                return strData;
            }
            // Example: INTEGER with "[1,2]" runs 1 and 2 through the integer filter and returns a
            // JSON array of those two results.
            return JsonConvert.SerializeObject(list.Select(item => dp.FormatForReport(param, item)));
        }
    }
}
