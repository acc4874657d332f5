using Newtonsoft.Json;
using System;

namespace Obnevio.AuditAnalytics.ReportTemplateService.Extensions.Helper
{
    public enum CriterionType
    {
        IN_DATE_RANGE
    }

    /// <summary>
    /// Builds IN_DATE_RANGE operands in the date interval form the report site reads: a range
    /// type of BYAGE (last N days), BEGINNING (from a time on) or RANGE (between two times), with
    /// times in UTC.
    /// </summary>
    public static class LegacyReportConverter
    {
        public static string GetDateAgeOperand(string field, int days)
        {
            return Serialize(field, "BYAGE", days, null, null);
        }

        public static string GetDateRangeOperand(string field, DateTime begin, DateTime end)
        {
            return Serialize(field, "RANGE", 0, begin, end);
        }

        public static string GetDateBeginOperand(string field, DateTime begin)
        {
            return Serialize(field, "BEGINNING", 0, begin, null);
        }

        private static string Serialize(string field, string rangeType, int ageInDays, DateTime? start, DateTime? end)
        {
            object TimeObj(DateTime? time) => new
            {
                isDateValid = time.HasValue,
                isTimeValid = time.HasValue,
                datetime = time?.ToUniversalTime() ?? default,
                utcDateString = (string)null,
            };
            var interval = new
            {
                dro = new { rangeType, startTimeObj = TimeObj(start), endTimeObj = TimeObj(end), ageInDays },
                ColumnName = field,
                uid = 0,
            };
            return JsonConvert.SerializeObject(interval, new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }
    }
}
