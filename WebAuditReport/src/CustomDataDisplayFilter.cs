/*
 * Reformats a JSON array of custom audit properties for CSV output. Each property's label is
 * localized, and each datetime value that parses is moved into the report's display time zone as
 * an ISO 8601 string. The array is then serialized again. Null gives an empty string, an empty
 * string is returned unchanged, and non-string data is converted with ToString.
 */
using Obnevio.AuditAnalytics.AuditLogConverter.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using WebAuditReport.TimezoneConverter;

namespace WebAuditReport
{
    /// <summary>
    /// Display filter class for SQL fields
    /// </summary>
    internal class CustomDataDisplayFilter : DisplayFilter
    {
        public CustomDataDisplayFilter() : base(DisplayFilterType.CUSTOM_DATA)
        {
        }

        public CustomDataDisplayFilter(DisplayFilterType type) : base(type)
        {
        }

        public override string FormatForCSV(OverallReportParams param, dynamic data, string fieldId = null)
        {
            if (data == null)
            {
                return string.Empty;
            }

            if (data is string strData)
            {
                if (strData.Length == 0)
                {
                    return strData;
                }

                try
                {
                    // Text that is not such an array throws here and is caught below, which
                    // returns the raw text after a debug log.
                    var cprops = Newtonsoft.Json.JsonConvert.DeserializeObject<CustomAuditEvent.CustomizedProp[]>(strData);
                    foreach (var cprop in cprops)
                    {
                        cprop.Label = lString.localize(cprop.Label);
                        // Type matching ignores case. Datetime values that do not parse keep their
                        // original text.
                        if ("datetime".Equals(cprop.Type, StringComparison.OrdinalIgnoreCase)
                            && DateTimeOffset.TryParse(cprop.Value, out DateTimeOffset dt))
                        {
                            // build-in datetime values are always UTC
                            cprop.Value = TimeZoneHelper.ConvertDisplayFromSource(param.TimezoneSettings, TimeZoneInfo.Utc, dt.UtcDateTime).GetIso8601String();
                        }
                    }
                    return Newtonsoft.Json.JsonConvert.SerializeObject(cprops);
                }
                catch (Exception ex)
                {
                    LogHelper.DebugLevelLog(ex);
                    return strData;
                }
            }

            return data.ToString();
        }
    }
}
