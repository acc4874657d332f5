using System;
using System.Linq;
using System.Text.RegularExpressions;
using TimeZoneConverter;

namespace Obnevio.AuditAnalytics.Utility.Helper
{
    /// <summary>
    /// Parses dates with time zone handling, accepting IANA or Windows zone ids.
    /// </summary>
    public static class DateTimeHelper
    {
        public static DateTimeOffset GetDateTimeOffsetWithTimeZone(string dateString, string timeZone)
        {
            if (string.IsNullOrEmpty(timeZone))
            {
                if (!DateTimeOffset.TryParse(dateString, out DateTimeOffset dateTimeOffset))
                {
                    throw new ArgumentException("Invalid content", nameof(dateString));
                }
                return dateTimeOffset;
            }

            // The MinValue sentinel is returned as is, because applying a positive zone offset to
            // it would fall below the valid range.
            if (!string.IsNullOrEmpty(dateString) && string.Equals(dateString, FrameworkHelper.GetIso8601String(DateTimeOffset.MinValue), StringComparison.OrdinalIgnoreCase))
            {
                return DateTimeOffset.MinValue;
            }

            if (!DateTime.TryParse(dateString, out DateTime dateTime))
            {
                throw new ArgumentException("Invalid content", nameof(dateString));
            }

            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                try
                {
                    var tz = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
                    // GetUtcOffset accounts for daylight saving time. For example, a summer date in a
                    // +1 zone with DST gets +02:00.
                    return new DateTimeOffset(dateTime, tz.GetUtcOffset(dateTime));
                }
                catch (Exception ex) when (ex is ArgumentNullException || ex is TimeZoneNotFoundException || ex is InvalidTimeZoneException)
                {
                    // Continue
                }
            }

            // This is reached when the date already has a Kind or the zone is unknown, and then it
            // parses with the local offset.
            return DateTimeOffset.Parse(dateString);
        }

        public static DateTimeOffset? GetDateTimeOffsetWithTimeZone(DateTime dateTime, string timeZone)
        {
            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                try
                {
                    var tz = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
                    return new DateTimeOffset(dateTime, tz.GetUtcOffset(dateTime));
                }
                catch (Exception ex) when (ex is ArgumentNullException || ex is TimeZoneNotFoundException || ex is InvalidTimeZoneException)
                {
                    return dateTime;
                }
            }

            return dateTime;
        }

        public static DateTime GetDateTimeWithTimeZone(DateTime dateTime, string timezone)
        {
            try
            {
                var tz = TimeZoneInfo.FindSystemTimeZoneById(timezone);
                // Despite the name, this returns UTC. If the zone is not found or the conversion
                // throws, the input is returned unchanged.
                return TimeZoneInfo.ConvertTimeToUtc(dateTime, tz);
            }
            catch (Exception)
            {
                return dateTime;
            }
        }

        /// <summary>
        /// Parse standard datatime string and some special cases(Invoke, X minutes ago) to DateTime.
        /// </summary>
        /// <returns>null if original string cannot be parsed.</returns>
        public static DateTime? StringToDateTime(string timeString)
        {
            // TimeStamp is empty potentially as older database versions don't record this field
            if (timeString == null || timeString.Length == 0)
            {
                return null;
            }

            // Remove the semicolon suffix that informs client to show full time.
            timeString = (timeString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? string.Empty).Trim();

            if (!string.IsNullOrEmpty(timeString) && timeString.EndsWith("ago", StringComparison.OrdinalIgnoreCase))
            {
                var timeAgo = DateTime.Now;
                var split = timeString.ToLower().Split(' ');
                // Only the "N unit ago" form is handled. Any other shape returns the current time
                // rather than null.
                if (split.Length != 3)
                {
                    // incorrect time string
                    return timeAgo;
                }

                // An unrecognised count word stays 0, so "few minutes ago" gives the current time.
                int duration = 0;
                // get the duration as string to int
                if (!int.TryParse(split[0], out duration))
                {
                    switch (split[0])
                    {
                        case "a":
                        case "an":
                        case "one":
                            duration = 1;
                            break;
                        case "two":
                            duration = 2;
                            break;
                        default:
                            break;
                    }
                }

                TimeSpan ts = TimeSpan.Zero;
                switch (split[1])
                {
                    case "second":
                    case "seconds":
                        ts = TimeSpan.FromSeconds(duration);
                        break;
                    case "minute":
                    case "minutes":
                        ts = TimeSpan.FromMinutes(duration);
                        break;
                    case "hour":
                    case "hours":
                        ts = TimeSpan.FromHours(duration);
                        break;
                    case "day":
                    case "days":
                        ts = TimeSpan.FromDays(duration);
                        break;
                    default:
                        // parse not supported;
                        break;
                }

                timeAgo -= ts;
                return timeAgo;
            }

            DateTime time;
            if (!DateTime.TryParse(timeString, out time))
            {
                // Some date format will have extra 'th' 'rd' which cannot be parsed in CLR, ex: Friday, September 21st, 2018
                if (!DateTime.TryParse(Regex.Replace(timeString, @"(\w+ \d+)\w+,* (\d+)", "$1 $2"), out time))
                {
                    return null;
                }
            }

            return time;
        }

        /// <summary>
        /// Gets the corresponding Windows time zone for IANA (Olson) or Windows time zone.
        /// </summary>
        /// <param name="timeZone">Time zone id to convert string.</param>
        /// <exception cref="ArgumentException">When the time zone is not a valid time zone id.</exception>
        public static string GetWinTimeZone(string timeZone)
        {
            // IANA names are checked first, and a Windows id passes through unchanged. The lookup
            // is case-sensitive.
            if (TZConvert.KnownIanaTimeZoneNames.Contains(timeZone))
            {
                return TZConvert.IanaToWindows(timeZone);
            }
            if (TZConvert.KnownWindowsTimeZoneIds.Contains(timeZone))
            {
                return timeZone;
            }
            
            throw new ArgumentException($"{timeZone} is not a valid time zone, only support IANA (Olson) time zone, and Windows time zone.");
        }

        /// <summary>
        /// Gets the corresponding Windows <see cref="TimeZoneInfo"/> for IANA (Olson) or Windows time zone.
        /// </summary>
        public static TimeZoneInfo GetWinTimeZoneInfo(string timeZone)
        {
            return TimeZoneInfo.FindSystemTimeZoneById(GetWinTimeZone(timeZone));
        }
    }
}
