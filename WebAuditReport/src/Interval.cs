/*
 * Wraps a client date range and resolves it into concrete start and end times for a report, where
 * RANGE, BEGINNING, ENDING and BYAGE each read different fields. BYAGE times are anchored to the
 * query's "now" from OverallReportParams, so GetStartTime and GetEndTime must get the same params
 * to describe one window. InitUtcForChart fills missing UTC strings from those resolved times.
 * Identity comes from a random uid rather than the range contents. The class round-trips through
 * JavaScriptSerializer JSON, and Deserialize falls back to an older '#'-delimited text form.
 */
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Newtonsoft.Json;

using System;
using System.Globalization;
using System.Web.Script.Serialization;

namespace WebAuditReport
{
    [Serializable]
    public class Interval
    {
        public ClientDateRangeObj dro;

        private string m_columnName;

        public string ColumnName
        {
            get
            {
                return m_columnName;
            }
        }

        /// <summary>
        /// Equals and GetHashCode use only this value, so two intervals with identical ranges are
        /// still different keys unless their uid matches.
        /// </summary>
        private int m_uid;      // internal use to distinguish intervals when multiple date ranges are allowed.

        public int uid
        {
            get { return m_uid; }
            set { m_uid = value; }
        }

        public Interval()
        {
            dro = new ClientDateRangeObj();
            // A fresh Guid's hash gives each new instance its own id; it is an int, so it is not
            // guaranteed unique.
            uid = Guid.NewGuid().GetHashCode();
            m_columnName = "event_time";
        }

        public Interval(ClientDateRangeObj inVal)
            : this()
        {
            // Replaces the range that this() created, but startTimeObj and endTimeObj are the
            // caller's objects by reference, so later writes such as InitUtcForChart also change
            // inVal's objects.
            dro = new ClientDateRangeObj();
            dro.rangeType = inVal.rangeType;
            dro.startTimeObj = inVal.startTimeObj;
            dro.endTimeObj = inVal.endTimeObj;
            dro.ageInDays = inVal.ageInDays;
        }

        public Interval(ClientDateRangeObj inVal, string Column)
            : this(inVal)
        {
            // Overrides the "event_time" default that the chained constructors set.
            m_columnName = Column;
        }

        /// <summary>
        /// If available this is the start time of the report. If it is not available, set the minimum value
        /// </summary>
        /// <returns>Start time of the report</returns>
        public DateTime GetStartTime(OverallReportParams param)
        {
            switch (dro.rangeType)
            {
                case "RANGE":
                case "BEGINNING":
                    // The stored start is returned as is; unlike the end time, isTimeValid is not
                    // consulted.
                    return dro.startTimeObj.datetime;
                case "BYAGE":
                    {

                        var now = param.GetNowForQuery();
                        // A default "now" is passed straight through, and callers treat default as
                        // "no bound" (InitUtcForChart turns it into null).
                        if (now == default(DateTime))
                        {
                            return now;
                        }
                        DateTime start;
                        try
                        {
                            // Start is "now" minus the age: with ageInDays 7 the window opens 7
                            // days before now. If the result would fall before DateTime.MinValue,
                            // AddDays throws and the start is clamped to MinValue instead.
                            start = now.AddDays(-dro.ageInDays);
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            start = DateTime.MinValue;
                        }
                        return start;
                    }
                case "ENDING":
                default:
                    // ENDING, a null rangeType and any unknown type have no lower bound.
                    return default(DateTime);
            }
        }

        public DateTime GetEndTime(OverallReportParams param)
        {
            switch (dro.rangeType)
            {
                case "RANGE":
                case "ENDING":
                    if (dro.endTimeObj.isTimeValid)
                        return dro.endTimeObj.datetime;
                    else
                    {
                        // With only a date given, the end moves to the last second of that day:
                        // midnight plus one day minus one second gives 23:59:59 on the same date.
                        return dro.endTimeObj.datetime.AddDays(1).AddSeconds(-1);
                    }
                case "BYAGE":
                    // BYAGE ends at the same query "now" that GetStartTime subtracts the age from.
                    return param.GetNowForQuery();
                case "BEGINNING":
                default:
                    return default(DateTime);
            }

        }

        public override bool Equals(object obj)
        {
            Interval timeInterval = obj as Interval;
            if (timeInterval == null)
                return false;

            return timeInterval.uid == uid;
        }
        public override int GetHashCode()
        {
            return uid;
        }

        /// <summary>
        /// For loading SQuery chart with cached df, generate the UTC date string combines date and time
        /// </summary>
        public void InitUtcForChart(OverallReportParams param)
        {
            // Only fills a string that is still empty and whose date is valid, so strings already
            // supplied by the client are kept.
            if (String.IsNullOrEmpty(dro.startTimeObj.utcDateString) && dro.startTimeObj.isDateValid)
            {
                var start = GetStartTime(param);
                // The "Z" is literal text and the DateTime is not converted, so the value must
                // already hold UTC. A default result, such as BYAGE with no query "now", becomes
                // null.
                dro.startTimeObj.utcDateString = (start == default(DateTime)) ? null :
                        start.ToString("yyyy-MM-dd\"T\"HH:mm:ss\"Z\"");
            }
            if (String.IsNullOrEmpty(dro.endTimeObj.utcDateString) && dro.endTimeObj.isDateValid)
            {
                var end = GetEndTime(param);
                dro.endTimeObj.utcDateString = (end == default(DateTime)) ? null :
                        end.ToString("yyyy-MM-dd\"T\"HH:mm:ss\"Z\"");
            }
        }

        public string Serialize()
        {
            var jsSerializer = new JavaScriptSerializer();
            return jsSerializer.Serialize(this);
        }

        /// <summary>
        /// JSON is tried first; any failure falls through to the legacy reader below.
        /// </summary>
        public static Interval Deserialize(string s)
        {
            try
            {
                var jsSerializer = new JavaScriptSerializer();
                return jsSerializer.Deserialize<Interval>(s);
            }
            catch (Exception)
            {


                // See if this is an old string serialization:
                if (s.Contains("#"))
                {
                    char[] delimitor = { '#' };
                    // Legacy form is "<type>#<value>[#<value>]", where the type is a number or a
                    // DateRangeTypes name.
                    string[] search = s.Split(delimitor);
                    var rangeType = -1;
                    var outVal = new Interval();
                    var temp1 = DateTime.Now;
                    var temp2 = DateTime.Now;

                    if (search.Length > 0)
                    {
                        try
                        {
                            // A numeric type code is tried first.
                            rangeType = int.Parse(search[0]);
                        }
                        catch (Exception)
                        {
                            // Otherwise the code is looked up by enum name; an unknown name
                            // throws, and that exception leaves Deserialize because it is raised
                            // inside the catch.
                            rangeType = (int)(DateRangeTypes)Enum.Parse(typeof(DateRangeTypes), search[0]);
                        }
                    }
                    // Fixing en-US keeps the month/day order and separators independent of the
                    // server culture.
                    IFormatProvider culture = new CultureInfo("en-US", true);
                    // Codes 0 to 3 map to RANGE, BEGINNING, ENDING and BYAGE; any other code
                    // returns a default Interval whose null rangeType resolves to default times.
                    switch (rangeType)
                    {
                        case 0:
                            temp1 = DateTime.Parse(search[1], culture);
                            // SpecifyKind only labels the parsed value as UTC; the clock value is
                            // not shifted.
                            temp1 = DateTime.SpecifyKind(temp1, DateTimeKind.Utc);
                            temp2 = DateTime.Parse(search[2], culture);
                            temp2 = DateTime.SpecifyKind(temp2, DateTimeKind.Utc);
                            outVal.dro.rangeType = "RANGE";
                            outVal.dro.ageInDays = 0;
                            outVal.dro.startTimeObj.isDateValid = true;
                            // Both time flags are set, so GetEndTime returns the parsed end
                            // exactly instead of extending it to the end of the day.
                            outVal.dro.startTimeObj.isTimeValid = true;
                            outVal.dro.startTimeObj.datetime = temp1;
                            outVal.dro.endTimeObj.isDateValid = true;
                            outVal.dro.endTimeObj.isTimeValid = true;
                            outVal.dro.endTimeObj.datetime = temp2;
                            break;

                        case 1:
                            temp1 = DateTime.Parse(search[1], culture);
                            temp1 = DateTime.SpecifyKind(temp1, DateTimeKind.Utc);
                            outVal.dro.rangeType = "BEGINNING";
                            outVal.dro.ageInDays = 0;
                            outVal.dro.startTimeObj.isDateValid = true;
                            outVal.dro.startTimeObj.isTimeValid = true;
                            outVal.dro.startTimeObj.datetime = temp1;
                            break;

                        case 2:
                            temp2 = DateTime.Parse(search[1], culture);
                            temp2 = DateTime.SpecifyKind(temp2, DateTimeKind.Utc);
                            outVal.dro.rangeType = "ENDING";
                            outVal.dro.ageInDays = 0;
                            outVal.dro.endTimeObj.isDateValid = true;
                            outVal.dro.endTimeObj.isTimeValid = true;
                            outVal.dro.endTimeObj.datetime = temp2;
                            break;

                        // Only the age is stored; the date flags stay false, so InitUtcForChart
                        // writes no UTC strings for it.
                        case 3:
                            var age = int.Parse(search[1]);
                            outVal.dro.rangeType = "BYAGE";
                            outVal.dro.ageInDays = age;
                            break;
                    }

                    return outVal;
                }

                // Text that is neither valid JSON nor '#'-delimited yields null.
                return null;
            }

        }
    }


}
