/*
 * Provides the time zone list shown in the UI and resolves time zones from stored settings or
 * nodes for converting times to a display zone. The UI list starts with an empty entry and follows
 * the system order, while index-based lookups use a separate list with "Yukon Standard Time" moved
 * to the end. Settings that name no known zone resolve to the local zone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using Obnevio.AuditAnalytics.Utility;
using Newtonsoft.Json;

namespace WebAuditReport.TimezoneConverter
{
    public static class TimeZoneHelper
    {
        /// <summary>
        /// Built on first access; the leading item has empty name and value.
        /// </summary>
        public static Lazy<TimezoneItem[]> UiTimezoneList = new Lazy<TimezoneItem[]>(() => GetTimezoneList().ToArray());

        /// <summary>
        /// Holds every system zone in system order except "Yukon Standard Time", which is placed
        /// last; GetTimeZone indexes into this list.
        /// </summary>
        private static readonly Lazy<IReadOnlyList<TimeZoneInfo>> systemTimeZones = new Lazy<IReadOnlyList<TimeZoneInfo>>(() =>
        {
            var current = TimeZoneInfo.GetSystemTimeZones();
            var yukon = TimeZoneInfo.FindSystemTimeZoneById("Yukon Standard Time");

            // reorder system timezone list to keep using the current indexing value after AS 11
            return current.Where(tz => tz.Id != yukon.Id).Concat(new [] { yukon }).ToList();
        });

        private static IEnumerable<TimezoneItem> GetTimezoneList()
        {
            yield return new TimezoneItem(string.Empty, string.Empty);
            foreach (var tz in TimeZoneInfo.GetSystemTimeZones())
            {
                yield return new TimezoneItem(tz);
            }
        }

        public static TimeZoneInfo GetTimeZone(TimeZoneNode tzNode)
        {
            if (tzNode == null)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(tzNode.StandardName))
            {
                try
                {
                    return TimeZoneInfo.FindSystemTimeZoneById(tzNode.StandardName);
                }
                catch (TimeZoneNotFoundException) { }
            }
            // DisplayMode values of 100 and up encode an index into SystemTimeZones.
            if (tzNode.DisplayMode < 100) // not a valid DisplayMode
            {
                return null;
            }
            // For example, DisplayMode 105 selects SystemTimeZones[5]; an index past the end
            // returns null.
            var timeZoneId = tzNode.DisplayMode - 100;
            // although the Id should be available, it was not available in some of my testings,
            // so that I have to find it in the list
            if (timeZoneId >= 0 && timeZoneId < SystemTimeZones.Count)
            {
                return SystemTimeZones[timeZoneId];
            }
            return null;
        }

        internal static TimeZoneInfo GetTimeZone(this TimezoneSettings tzSettings)
        {
            if (!string.IsNullOrEmpty(tzSettings.Timezone))
            {
                try
                {
                    // Only TimeZoneNotFoundException is caught; other exceptions from the lookup
                    // propagate.
                    return TimeZoneInfo.FindSystemTimeZoneById(tzSettings.Timezone);
                }
                catch (TimeZoneNotFoundException) { }
            }
            return TimeZoneInfo.Local;
        }

        internal static string GetTZDisplayString(this TimezoneSettings tzSettings)
        {
            var timeZone = tzSettings.GetTimeZone();
            return timeZone.DisplayName;
        }

        internal static DateTime ConvertDisplayFromUtc(this TimezoneSettings dspTzSettings, DateTime srcDateTime)
        {
            return dspTzSettings.ConvertDisplayFromSource(TimeZoneInfo.Utc, srcDateTime);
        }

        public static IReadOnlyList<TimeZoneInfo> SystemTimeZones => systemTimeZones.Value;

        /// <summary>
        /// The clock reading of srcDateTime is taken as time in srcTimeZone whatever its Kind; for
        /// example 12:00 with UTC as source and a display zone at UTC+2 without daylight saving
        /// yields 14:00.
        /// </summary>
        internal static DateTime ConvertDisplayFromSource(this TimezoneSettings dspTzSettings, TimeZoneInfo srcTimeZone, DateTime srcDateTime)
        {
            if (srcDateTime.Kind != DateTimeKind.Unspecified)
            {
                // ConvertTime does not support datetime with kind setting other than Unspecified
                srcDateTime = DateTime.SpecifyKind(srcDateTime, DateTimeKind.Unspecified);
            }
            TimeZoneInfo dspTimeZone = dspTzSettings.GetTimeZone();
            return TimeZoneInfo.ConvertTime(srcDateTime, srcTimeZone, dspTimeZone);
        }
    }

    /// <summary>
    /// Name carries the zone's display name and Value its id, serialized as "name" and "value".
    /// </summary>
    public class TimezoneItem
    {
        [JsonProperty("name")]
        public string Name;

        [JsonProperty("value")]
        public string Value;

        public TimezoneItem(TimeZoneInfo tz) : this(tz.DisplayName, tz.Id)
        {
        }

        public TimezoneItem(string name, string stdName)
        {
            Name = name;
            Value = stdName;
        }
    }
}
