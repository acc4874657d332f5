/*
 * Converts raw field values into display values for three outputs: report rows, chart data and CSV
 * exports, with one subclass per kind of property. The base class reduces data to its string form.
 * Its chart and CSV methods reuse the report format, so a subclass that overrides only
 * FormatForReport changes all three outputs. GetFilter builds a fresh filter for a PropertyType,
 * and GetFilterType returns just the matching kind. Types neither switch lists fall to the string
 * filter.
 */
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using Obnevio.AuditAnalytics.Utility.Web;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using System.Text.RegularExpressions;

namespace WebAuditReport
{
    internal abstract class DisplayFilter : IDisplayFilter
    {
        /// <summary>
        /// Holds the kind passed to the constructor; only the class and its subclasses can reassign
        /// it.
        /// </summary>
        public DisplayFilterType type { get; protected set; }

        /// <summary>
        /// Reports the value type a filter produces; it stays string unless a subclass overrides
        /// it, as the boolean and date filters do.
        /// </summary>
        public virtual Type DisplayType { get; } = typeof(string);

        public DisplayFilter(DisplayFilterType type)
        {
            this.type = type;
        }
        /// <summary>
        /// Base report format: null stays null and any other value becomes its ToString() text.
        /// </summary>
        public virtual object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            return data == null ? null : data.ToString();
        }

        public virtual object FormatForChart(OverallReportParams param, object data, string fieldId = null)
        {
            // fieldId is not passed on, so an override that reads it only sees it on direct report
            // calls.
            return FormatForReport(param, data);
        }

        public virtual string FormatForCSV(OverallReportParams param, object data, string fieldId = null)
        {
            // Because the report result is converted with ?., null data gives a null CSV cell here
            // rather than an empty string.
            return FormatForReport(param, data)?.ToString();
        }

        /// <summary>
        /// Each call returns a new instance, so callers do not share filter state.
        /// </summary>
        public static DisplayFilter GetFilter(PropertyType type)
        {
            switch (type)
            {
                case PropertyType.ENUM:
                    return new EnumFilter(DisplayFilterType.ENUM);
                case PropertyType.BINT:
                    return new BigIntFilter(DisplayFilterType.BIG_INT);
                case PropertyType.DECIMAL:
                    return new DecimalFilter(DisplayFilterType.DECIMAL);
                case PropertyType.HEX:
                    return new HexDisplayFilter(DisplayFilterType.HEX);
                case PropertyType.SID:
                    return new SidDisplayFilter(DisplayFilterType.SID);
                case PropertyType.BOOLEAN:
                    return new BooleanFilter(DisplayFilterType.BOOLEAN);
                case PropertyType.TAG:
                    return new TagFilter(DisplayFilterType.TAG);
                case PropertyType.DATE_TIME:
                    return new DateTimeDisplayFilter(DisplayFilterType.DATE);
                case PropertyType.BIN:
                    return new BinDisplayFilter(DisplayFilterType.BIN);
                default: // must be a tristate, string
                    return new StringDisplayFilter(DisplayFilterType.STRING);
            }
        }

        /// <summary>
        /// Follows the same mapping as GetFilter but has no ENUM case, so an ENUM property yields
        /// STRING here.
        /// </summary>
        public static DisplayFilterType GetFilterType(PropertyType type)
        {
            switch (type)
            {
                case PropertyType.BINT:
                    return DisplayFilterType.BIG_INT;
                case PropertyType.DECIMAL:
                    return DisplayFilterType.DECIMAL;
                case PropertyType.HEX:
                    return DisplayFilterType.HEX;
                case PropertyType.SID:
                    return DisplayFilterType.SID;
                case PropertyType.BOOLEAN:
                    return DisplayFilterType.BOOLEAN;
                case PropertyType.TAG:
                    return DisplayFilterType.TAG;
                case PropertyType.DATE_TIME:
                    return DisplayFilterType.DATE;
                case PropertyType.BIN:
                    return DisplayFilterType.BIN;
                default: // must be a tristate, string
                    return DisplayFilterType.STRING;
            }
        }
    }

    internal class BigIntFilter : DisplayFilter
    {
        public BigIntFilter() : base(DisplayFilterType.BIG_INT) { }
        public BigIntFilter(DisplayFilterType type) : base(type) { }

        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            if (data != null)
            {
                long numericData;
                // Values whose text parses as a long are returned as a boxed long, e.g. "123"
                // gives 123L; text such as "12.5" or a number beyond the long range falls back to
                // the string form.
                if (long.TryParse(data.ToString(), out numericData))
                    return numericData;
            }
            return base.FormatForReport(param, data);
        }
    }

    internal class ErrorCodeFilter : DisplayFilter
    {
        public ErrorCodeFilter() : base(DisplayFilterType.ERROR_CODE) { }
        public ErrorCodeFilter(DisplayFilterType type) : base(type) { }

        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            // because EventDataFormatter creates the report object
            var s = data?.ToString();
            // Empty text and "0" both become "true"; any other code is kept as text, e.g. "5"
            // stays "5".
            if (string.IsNullOrEmpty(s) || s == "0")
                return "true";
            else
                return data.ToString();
        }

        public override string FormatForCSV(OverallReportParams param, object data, string fieldId = null)
        {
            // EventDataFormatter has not run yet on CSV exports
            var s = data?.ToString();
            // Empty, "0", "true" and "True" map to the localized TRUE and "False" or "false" to
            // FALSE; any other casing, such as "TRUE", is returned unchanged.
            if (string.IsNullOrEmpty(s) || Array.IndexOf(new string[] { "0", "true", "True" }, s) >= 0)
                return Resources.LocalizeStrings.TRUE;
            else if (Array.IndexOf(new string[] { "False", "false" }, s) >= 0)
                return Resources.LocalizeStrings.FALSE;
            else
                return s;
        }
    }

    internal class DecimalFilter : DisplayFilter
    {
        public DecimalFilter() : base(DisplayFilterType.DECIMAL) { }
        public DecimalFilter(DisplayFilterType type) : base(type) { }

        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            // Null is returned as null. Text that decimal.TryParse accepts under the current
            // culture comes back as a boxed decimal. Anything else falls back to the string form.
            if (data == null)
                return data;
            else if (decimal.TryParse(data.ToString(), out decimal numericData))
                return numericData;
            else
                return base.FormatForReport(param, data);
        }

        public override object FormatForChart(OverallReportParams param, object data, string fieldId = null)
        {
            // Charts receive the rounded CSV text rather than a decimal value.
            return FormatForCSV(param, data);
        }

        public override string FormatForCSV(OverallReportParams param, object data, string fieldId = null)
        {
            if (data == null)
                return string.Empty;

            // CA1305: Specify IFormatProvider
            // Analyzer conclusion is that decimal parsing is locale-agnostic, as JSON requires 
            // decimal, such that is how the audit dbacces outputs the number.
            try
            {
                // The format keeps at most two decimal places and drops trailing zeros: 3.456
                // gives "3.46", 2.50 gives "2.5" and 7 gives "7". Only FormatException is caught,
                // so other conversion exceptions propagate to the caller.
                return Convert.ToDecimal(data).ToString("0.##");
            }
            catch (FormatException)
            {
                // Falls back through the base CSV and report methods to the value's plain text.
                return base.FormatForCSV(param, data);
            }
        }
    }

    internal class HexDisplayFilter : DisplayFilter
    {
        public HexDisplayFilter() : base(DisplayFilterType.HEX) { }
        public HexDisplayFilter(DisplayFilterType type) : base(type) { }

        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            if (data != null)
            {
                try
                {
                    // Parses the text as base-16 unsigned 64-bit, keeps the low 32 bits and prints
                    // upper-case hex without prefix: "FFFFFFFF00000010" gives "10". Convert also
                    // accepts a leading 0x, so "0x1a" gives "1A".
                    return (Convert.ToUInt64(data.ToString(), 16) & 0xFFFFFFFF).ToString("X");
                }
                catch (Exception e)
                {
                    // A value that cannot be parsed is logged at debug level with its text, then
                    // shown unchanged through the base format.
                    LogHelper.DebugLevelLog(e, LogHelper.BuildAttributes("hexNumber", data.ToString()));
                }
            }
            return base.FormatForReport(param, data);
        }
    }

    internal class SidDisplayFilter : DisplayFilter
    {
        public SidDisplayFilter() : base(DisplayFilterType.SID) { }
        public SidDisplayFilter(DisplayFilterType type) : base(type) { }

        /// <summary>
        /// Null becomes an empty string rather than null. A string is tried against the three
        /// SidHelper decoders in turn, and the first non-empty result is returned. A byte array
        /// goes to GetFromBytes. Other types, strings that no decoder accepts, and any exception
        /// all end in an empty string.
        /// </summary>
        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            if (data == null)
                return String.Empty;
            try
            {
                string sid;
                // Posibilities: 1. sid is string 2. sid is encoded binary (by base64)
                if (data is string value)
                {
                    if (string.IsNullOrEmpty(value)) return string.Empty;
                    else if (!string.IsNullOrEmpty(sid = SidHelper.GetSidFromString(value)))
                        return sid;
                    // sid might be a string (eg: "AQUAAAAAAAUUAAAAAAIAAAAA")
                    else if (!string.IsNullOrEmpty(sid = SidHelper.GetSidFromBinary(value)))
                        return sid;
                    // sid might be a base64-encoded binary string (eg: "ASIAAA==")
                    else if (!string.IsNullOrEmpty(sid = SidHelper.GetSidFromBase64(value)))
                        return sid;
                }
                // case where data is bytes
                else if (data is byte[] bins)
                    return SidHelper.GetFromBytes(bins).ToString();
            }
            catch { } // this function hsould never fail
            return string.Empty;
        }
    }

    internal class BooleanFilter : DisplayFilter
    {

        /// <summary>
        /// Marks this filter's output as boolean for callers that read DisplayType.
        /// </summary>
        public override Type DisplayType { get; } = typeof(bool);

        public BooleanFilter() : base(DisplayFilterType.BOOLEAN) { }
        public BooleanFilter(DisplayFilterType type) : base(type) { }

        /// <summary>
        /// The set ignores case, so "TRUE", "Yes" and "1" all count as true; every other string is
        /// false.
        /// </summary>
        private static readonly HashSet<string> TruthyString = new HashSet<string>(new string[]
        {
            "true","yes","1"
        }, StringComparer.OrdinalIgnoreCase);


        /// <summary>
        /// A bool is returned as it is. An int or long is true only when it equals 1, so 2 gives
        /// false. A string is checked against the truthy set. Any other type, such as short or
        /// decimal, gives false.
        /// </summary>
        private bool ConvertToBool(object data)
        {
            if (data is bool) return (bool)data;
            else if (data is int || data is long)
                return Convert.ToInt64(data) == 1;
            else return data is string && TruthyString.Contains(data as string);
        }

        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            if (data == null) return data;
            // The report gets lower-case text, "true" or "false", not a bool, while null passes
            // through.
            return ConvertToBool(data).ToString().ToLowerInvariant();
        }

        public override string FormatForCSV(OverallReportParams param, object data, string fieldId = null)
        {
            // A null value and an empty string both give an empty cell; any other value becomes
            // the localized TRUE or FALSE word.
            if (data == null || data as string == string.Empty)
                return string.Empty;
            return ConvertToBool(data) ? Resources.LocalizeStrings.TRUE : Resources.LocalizeStrings.FALSE;
        }
    }

    internal class TagFilter : DisplayFilter
    {
        public TagFilter() : base(DisplayFilterType.TAG) { }
        public TagFilter(DisplayFilterType type) : base(type) { }
    }

    internal class DateTimeDisplayFilter : DisplayFilter
    {
        public override Type DisplayType { get; } = typeof(DateTime);

        public DateTimeDisplayFilter() : base(DisplayFilterType.DATE) { }
        public DateTimeDisplayFilter(DisplayFilterType type) : base(type) { }

        /// <summary>
        /// The Unix epoch in UTC is used as the report value when a date is left at its default.
        /// </summary>
        private static readonly DateTime UnixDefault = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Shifts a date from the data's time zone to the display time zone set on param, so param
        /// must not be null when a date reaches here.
        /// </summary>
        private DateTime Convert(OverallReportParams param, DateTime date)
        {
            return WebAuditReport.TimezoneConverter.TimeZoneHelper.ConvertDisplayFromSource(param.TimezoneSettings, param.DataTimeZoneInfo, date);
        }

    /// <summary>
    /// Only DateTime values are converted for charts; DateTimeOffset values, strings and null come
    /// back unchanged.
    /// </summary>
    public override object FormatForChart(OverallReportParams param, object data, string fieldId = null)
        {
            if (data is DateTime dt)
            {
                return Convert(param, dt);
            }

            return data;
        }

        /// <summary>
        /// The report output is an ISO 8601 string and gets no time-zone shift. default(DateTime),
        /// year 1 January 1, becomes the 1970 epoch, and a DateTimeOffset is written from its UTC
        /// time. Any other type is returned as it is.
        /// </summary>
        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            if (data == null)
                return data;
            else if (data is DateTime dt)
            {
                // the unix epoch for default dates, eg, last_visit created on registration.

                if (dt == default(DateTime))
                    return FrameworkHelper.GetIso8601String(UnixDefault);
                else
                    return FrameworkHelper.GetIso8601String(dt);
            }
            else if (data is DateTimeOffset dto)
            {
                if (dto == default(DateTimeOffset))
                    return FrameworkHelper.GetIso8601String(UnixDefault);
                else
                    return FrameworkHelper.GetIso8601String(dto.UtcDateTime);
            }
            return data;
        }

        /// <summary>
        /// CSV output is shifted to the display time zone and printed with the default ToString()
        /// of the current culture. Default dates give an empty cell rather than a year-1 date or
        /// the epoch.
        /// </summary>
        public override string FormatForCSV(OverallReportParams param, object data, string fieldId = null)
        {
            if (data == null) return string.Empty;

            if (data is DateTime dt)
            {
                if (dt == default(DateTime))
                    return string.Empty;
                else
                    return Convert(param, dt).ToString();
            }
            else if (data is DateTimeOffset dto)
            {
                if (dto == default(DateTimeOffset))
                    return string.Empty;
                else 
                    return Convert(param, dto.UtcDateTime).ToString();
            }
            else if (data is string str)
            {
                // Text is tried first as a DateTimeOffset and then as a DateTime; when neither
                // parses it falls to the base format and is written unchanged.
                if (DateTimeOffset.TryParse(str, out dto))
                {
                    if (dto == default(DateTimeOffset))
                        return string.Empty;
                    else
                        return Convert(param, dto.UtcDateTime).ToString();
                }
                else if (DateTime.TryParse(str, out dt))
                {
                    if (dt == default(DateTime))
                        return string.Empty;
                    else
                        return Convert(param, dt).ToString();
                }
            }
            return base.FormatForCSV(param, data);
        }
    }

    internal class BinDisplayFilter : DisplayFilter
    {
        public BinDisplayFilter() : base(DisplayFilterType.BIN) { }
        public BinDisplayFilter(DisplayFilterType type) : base(type) { }

        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            if (data == null)
                return string.Empty;
            // Only the byte count is shown, with localized words, e.g. a 16-byte array gives
            // "(<binary>: 16 <bytes>)". Strings and other non-byte values give an empty string.
            if (data is byte[] b)
                return $"({Resources.LocalizeStrings.DISPLAYFILTER_BINARY}: {b.Length} {Resources.LocalizeStrings.DISPLAYFILTER_BYTES})";
            return string.Empty;
        }
        public override string FormatForCSV(OverallReportParams param, object data, string fieldId = null)
        {
            if (data == null)
                return string.Empty;
            // The doubled braces in the interpolated string print literal braces, so 16 bytes give
            // "{<binary length>: 16 B}".
            if (data is byte[] b)
                return $"{{{Resources.LocalizeStrings.DISPLAYFILTER_BINARYLENGTH}: {b.Length} B}}";
            return string.Empty;
        }
    }

    internal class StringDisplayFilter : DisplayFilter
    {
        public StringDisplayFilter() : base(DisplayFilterType.STRING) { }
        public StringDisplayFilter(DisplayFilterType type) : base(type) { }

        public override object FormatForReport(OverallReportParams param, object data, string fieldId = null)
        {
            // Removes every NUL character from the text. The chart and CSV outputs inherit this
            // through the base methods, and null stays null.
            return data != null ? Regex.Replace(data.ToString(), "\0", "") : null;
        }
    }
}
