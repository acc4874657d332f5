/*
 * Turns grouped count rows into chart-ready axis labels and per-series value lists. Each Datum
 * pairs an x-axis value and a series value, both wrapped in MyNullable so null and DBNull compare
 * alike and sort last. DataSplitter builds a sorted map from x value to a sorted map of series
 * value to count, keeping series in first-seen order; MergeBuckets can then fill date gaps and
 * fold buckets into hours, weeks, months or years. GetAxisValues and GetSeriesValues walk the same
 * sorted keys, so label i and value i belong to the same bucket. PropDataParser separately splits
 * serialized property strings into items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using Resources;

namespace WebAuditReport.ChartControl
{
    /// <summary>
    ///     Parses serialized data from GridField.SerializeValue().
    /// </summary>
    internal static class PropDataParser
    {
        /// <summary>
        /// Splits s into items that are either length-prefixed as N:text, where text may contain
        /// ';' or ':', or plain text ending at the next ';'. For example "3:a;b;xy" yields "a;b"
        /// from the prefix, skips the ';', then finds no further ';' and yields "xy" as the last
        /// item. s must not be null.
        /// </summary>
        public static IEnumerable<string> Parse(string s)
        {
            // A string with neither separator is a single item as it stands, even when empty.
            if (!s.Contains(":") && !s.Contains(";"))
            {
                yield return s;
            }
            else
            {
                var start = 0;
                while (start < s.Length)
                {
                    string val;
                    // On success start has moved past the digits and colon; on failure start is
                    // unchanged, so the same text is read as a plain item.
                    if (ReadLengthPrefix(s, ref start, out var l))
                    {
                        // A prefix larger than the remaining text makes Substring throw.
                        val = s.Substring(start, l);
                        yield return val;
                        start += l;
                    }
                    else
                    {
                        // For properties that don't have a length prefix.
                        var nextSemicolonIndex = s.IndexOf(';', start);

                        // If this is not the first character, and there is a semi colon after the first character.
                        if (nextSemicolonIndex > 0)
                        {
                            // When the ';' sits right at start, this yields an empty string and
                            // start stays on the ';', which the skip below consumes.
                            val = s.Substring(start, nextSemicolonIndex - start);
                            yield return val;

                            start = nextSemicolonIndex;
                        }
                        else
                        {
                            // This should only be last prop if there is no color prefix.
                            val = s.Substring(start);
                            // Without another ';' the rest of the string is the final item and
                            // iteration stops.
                            yield return val;
                            yield break;
                        }
                    }

                    // This skips one separator ';', so the next item starts right after it. A ';'
                    // at the very end of the string is skipped and the loop ends.
                    if (start < s.Length && s[start] == ';') start++;
                }
            }
        }

        /// <summary>
        ///     Reads the length prefix.
        /// </summary>
        /// <param name="s">
        ///     the string starting with the length prefix.  see FieldValues.cs for definition
        /// </param>
        /// <param name="offset"></param>
        /// <param name="stringLength"></param>
        /// <returns></returns>
        private static bool ReadLengthPrefix(string s, ref int offset, out int stringLength)
        {
            // Digits at offset are read as a decimal count; only a positive count followed
            // directly by ':' is a prefix. "12:x" gives 12 and moves offset past the colon, while
            // "0:x", "12x" or "x" return false and leave offset as it was.
            stringLength = 0;
            int i;
            // The loop stops at the end of the string when s is all digits from offset onward.
            for (i = 0; offset + i < s.Length && char.IsDigit(s[offset + i]); ++i)
            {
                stringLength *= 10;
                stringLength += (s[offset + i] - '0');
            }

            if (stringLength > 0 && offset + i < s.Length && s[offset + i] == ':')
            {
                ++i;
                offset += i;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    ///     An IComparable Wrapper around values which implement IComparable. Implements
    ///     IComparable itself to support DBNull in a way that works with Nullable,
    ///     i.e. DBNulls can be compared safely.
    /// </summary>
    internal class MyNullable : IComparable
    {
        /// <summary>
        /// Holds null for both null and DBNull input, so the two behave alike in every comparison
        /// and label.
        /// </summary>
        private object m_val;

        public MyNullable(object o)
        {
            if (!(o is DBNull))
            {
                m_val = o;
            }
        }

        public override string ToString()
        {
            // Null, or a value whose text is empty, shows as the localized no-value label.
            return m_val == null || string.IsNullOrEmpty(m_val.ToString())
                   ? LocalizeStrings.NO_VALUE_CHART_LABEL
                   : m_val.ToString();
        }

        public object Value
        {
            get
            {
                return m_val;
            }
        }

        public override bool Equals(object obj)
        {
            // Equality goes through CompareTo, so obj must be a MyNullable; two empty wrappers are
            // equal.
            return CompareTo(obj) == 0;
        }

        public override int GetHashCode()
        {
            // Empty wrappers share hash 0, matching their equality.
            if (m_val != null) return m_val.GetHashCode();
            return 0;
        }

        #region IComparable Members

        public int CompareTo(object other)
        {
            var otherNullable = (MyNullable)other;

            if (otherNullable.m_val == null && m_val == null) return 0;
            // A non-empty value sorts before an empty one, so no-value entries end up last in
            // sorted maps.
            if (otherNullable.m_val == null) return -1;
            if (m_val == null) return 1;

            // Both values must implement IComparable and accept each other's type.
            return ((IComparable)m_val).CompareTo((IComparable)otherNullable.m_val);
        }

        #endregion IComparable Members
    }

    /// <summary>
    ///     Generic class representing a row from after a grouping operation.
    /// </summary>
    internal struct Datum : IComparable<Datum>
    {
        public readonly MyNullable XAxis;
        public readonly MyNullable Series;
        public readonly int Value;

        /// <summary>
        /// Null or DBNull x-axis and series values become empty wrappers.
        /// </summary>
        public Datum(object xAxis, object series, int value)
        {
            XAxis = new MyNullable(xAxis);
            Series = new MyNullable(series);
            Value = value;
        }

        public Datum(object xAxis, int value)
        {
            XAxis = new MyNullable(xAxis);
            // Without a series column every row lands in one series named by the localized event
            // count label.
            Series = new MyNullable(LocalizeStrings.EVENT_COUNT);
            Value = value;
        }

        public int CompareTo(Datum other)
        {
            // Rows order by x-axis value first, then by series, with empty values last in each.
            var xaxisCompare = XAxis.CompareTo(other.XAxis);
            if (xaxisCompare == 0)
            {
                return Series.CompareTo(other.Series);
            }
            return xaxisCompare;
        }
    }

    /// <summary>
    ///     This class serves as a data store to hold and then sort out complex data.
    ///     Data is added via the constructor. The class supports splitting the data into multiple
    ///     axes and series. The end result is multiple axes each having at most series values.
    ///     Every axis has a series value for each series.
    ///     Everying value in a data series is zero, has a value for a point. Data from the database cannot contain additional
    ///     dimentions other than axis and series.
    /// </summary>
    internal class DataSplitter
    {
        /// <summary>
        /// Its DisplayFilter, when set, formats non-date axis labels.
        /// </summary>
        private DataField m_xAxisCol;
        private DataField m_seriesCol;
        /// <summary>
        /// Set only by the four-argument constructor; otherwise it stays null and null is passed on
        /// to FormatForChart.
        /// </summary>
        private OverallReportParams param;
        private bool m_xAxisIsDate;
        private bool m_reverseXAxis;

        public bool XAxisIsDate
        {
            get
            {
                return m_xAxisIsDate;
            }

            set
            {
                m_xAxisIsDate = value;
            }
        }

        internal DateTimeUnit XAxisUnit
        {
            get
            {
                return m_xAxisUnit;
            }
            set
            {
                m_xAxisUnit = value;
                // Assigning a unit also marks the axis as dates, so GetAxisValues then casts every
                // non-null key to DateTime.
                XAxisIsDate = true;
            }
        }

        public bool ReverseXAxis
        {
            get
            {
                return m_reverseXAxis;
            }
            set
            {
                m_reverseXAxis = value;
            }
        }

        /// <summary>
        /// Counts x-axis buckets, not series; each list from GetSeriesValues has this many entries.
        /// </summary>
        public int SeriesValueCount
        {
            get
            {
                return m_dict.Count;
            }
        }

        /// <summary>
        /// Outer keys are x-axis buckets in sorted order with the empty bucket last; inner maps
        /// hold the count per series value, and a series absent from a bucket counts as zero.
        /// </summary>
        private SortedDictionary<MyNullable, SortedDictionary<object, int>> m_dict =
            new SortedDictionary<MyNullable, SortedDictionary<object, int>>();

        /// <summary>
        /// Distinct series in first-seen order; an index into this list is the series number taken
        /// by GetSeriesValues and GetSeriesName.
        /// </summary>
        private List<object> m_series = new List<object>();
        private DateTimeUnit m_xAxisUnit = DateTimeUnit.Day;

        internal DataSplitter(List<Datum> data, DataField xAxisCol, DataField seriesCol)
        {
            m_xAxisCol = xAxisCol;
            m_seriesCol = seriesCol;
            foreach (var datum in data)
            {
                SortedDictionary<object, int> seriesDict;
                if (!m_dict.TryGetValue(datum.XAxis, out seriesDict))
                {
                    m_dict[datum.XAxis] = seriesDict = new SortedDictionary<object, int>();
                }

                // A repeated x-axis and series pair overwrites the earlier count rather than
                // adding to it.
                seriesDict[datum.Series] = datum.Value;
                // Contains compares through MyNullable.Equals, so series equal by value are listed
                // once.
                if (!m_series.Contains(datum.Series))
                {
                    m_series.Add(datum.Series);
                }
            }
        }

        /// <summary>
        /// Constructor that also keeps the report parameters
        /// </summary>
        /// <param name="data"></param>
        /// <param name="xAxisCol"></param>
        /// <param name="seriesCol"></param>
        /// <param name="param"></param>
        internal DataSplitter(List<Datum> data, DataField xAxisCol, DataField seriesCol, OverallReportParams param)
            : this(data, xAxisCol, seriesCol)
        {
            this.param = param;
        }

        public int SeriesCount
        {
            get
            {
                return m_series.Count;
            }
        }

        /// <summary>
        /// Builds one label per bucket in the key order GetSeriesValues also uses. Date labels
        /// depend on the unit: full date-time for Hour, the localized week-of text with the
        /// bucket's start date for Week, the month name in the current UI culture for Month, the
        /// year number for Year, and the short date otherwise.
        /// </summary>
        internal IEnumerable<object> GetAxisValues()
        {
            List<object> ret = new List<object>();
            if (XAxisIsDate)
            {
                foreach (MyNullable dt in m_dict.Keys)
                {
                    if (dt.Value == null)
                    {
                        ret.Add(LocalizeStrings.NO_VALUE_CHART_LABEL);
                    }
                    else
                    {
                        var d = (DateTime)dt.Value;
                        switch (XAxisUnit)
                        {
                            case DateTimeUnit.Hour:
                                ret.Add(d.ToString());
                                break;

                            case DateTimeUnit.Week:
                                ret.Add(string.Format(LocalizeStrings.WEEK_OF, d.ToShortDateString()));
                                break;

                            case DateTimeUnit.Month:
                                ret.Add(CultureInfo.CurrentUICulture.DateTimeFormat.MonthNames[d.Month - 1]);
                                break;

                            case DateTimeUnit.Year:
                                // The year is added as an int, not a string.
                                ret.Add(d.Year);
                                break;

                            default: // Default day format
                                ret.Add(d.ToShortDateString());
                                break;
                        }
                    }
                }
            }
            else
            {
                foreach (MyNullable i in m_dict.Keys)
                {
                    if (i.Value == null)
                    {
                        ret.Add(LocalizeStrings.NO_VALUE_CHART_LABEL);
                    }
                    else if (m_xAxisCol.DisplayFilter == null)
                    {
                        ret.Add(i.Value.ToString());
                    }
                    else
                    {
                        // Non-date values go through the axis column's display filter together
                        // with the report params, which may be null.
                        ret.Add(m_xAxisCol.DisplayFilter.FormatForChart(param, i.Value, (string)null).ToString());
                    }
                }
            }
            // GetSeriesValues reverses the same way, so labels and values stay aligned.
            if (ReverseXAxis)
            {
                ret.Reverse();
            }
            return ret;
        }

        internal List<int> GetSeriesValues(int i)
        {
            // i indexes m_series in first-seen order; an index outside 0 to SeriesCount - 1
            // throws.
            object m_upper = m_series[i];
            List<int> ret = new List<int>();
            foreach (var dict in m_dict)
            {
                int val;
                // Buckets without this series, including gap buckets added by PreventEmptyBuckets,
                // contribute 0.
                if (!dict.Value.TryGetValue(m_upper, out val))
                {
                    val = 0;
                }
                ret.Add(val);
            }
            if (ReverseXAxis)
            {
                ret.Reverse();
            }
            return ret;
        }

        internal string GetSeriesName(int i)
        {
            if (m_seriesCol != null && m_seriesCol.DisplayFilter != null)
            {
                // Series labels are formatted without report params.
                return m_seriesCol.DisplayFilter.FormatForChart(null, m_series[i], (string)null).ToString();
            }
            return m_series[i].ToString();
        }

        /// <summary>
        /// Setting the unit first flags the axis as dates and makes PreventEmptyBuckets step by u;
        /// gaps are filled, then for any unit but Day each key is folded into its floored bucket.
        /// </summary>
        internal void MergeBuckets(DateTimeUnit u)
        {
            XAxisUnit = u;
            PreventEmptyBuckets();
            // Day keys are left unfloored, so at Day granularity only gap filling happens.
            if (u == DateTimeUnit.Day)
            {
                return;
            }
            SortedDictionary<MyNullable, SortedDictionary<object, int>> newDict =
                new SortedDictionary<MyNullable, SortedDictionary<object, int>>();


            foreach (KeyValuePair<MyNullable, SortedDictionary<object, int>> v in m_dict)
            {
                // The empty bucket is dropped by a merge, since it has no date to floor.
                if (v.Key.Value != null)
                {
                    var val = (DateTime)v.Key.Value;
                    var floored = Floor(val, u);
                    SortedDictionary<object, int> newDictValue;
                    // The lookup uses a fresh wrapper; the sorted map finds the bucket by value
                    // through CompareTo.
                    if (newDict.TryGetValue(new MyNullable(floored), out newDictValue))
                    {
                        //if this bucket exists already (e.g. a week bucket that contain multiple day buckets) then add the values to analysis buckets
                        foreach (KeyValuePair<object, int> series in v.Value)
                        {
                            if (newDictValue.ContainsKey(series.Key))
                            {
                                // Counts of the same series in one merged bucket are summed, so
                                // day counts 2 and 3 in the same week give 5.
                                newDictValue[series.Key] += series.Value;
                            }
                            else
                            {
                                newDictValue[series.Key] = series.Value;
                            }
                        }
                    }
                    else
                    {
                        //if the bucket didn't  exist then add it
                        newDict[new MyNullable(floored)] = new SortedDictionary<object, int>(v.Value);
                    }
                }
            }
            // The merged map replaces the old one; the series list stays as built.
            m_dict = newDict;
        }

        /// <summary>
        ///     If spacing between adjacent points is larger than u then add empty buckets.
        /// </summary>
        private void PreventEmptyBuckets()
        {
            // With fewer than two buckets there is no gap to fill.
            if (m_dict.Count <= 1) return;
            var min = Min(m_dict.Keys);
            var max = Max(m_dict.Keys);
            // Steps from the earliest to the latest date by the current unit, adding empty buckets
            // for missing steps; max itself already exists. With Month and a first key on the
            // 15th, the 15th of each later month is added if absent, and Floor later folds it into
            // that month. Keys must be DateTime here.
            for (var i = min; i < max; i = Increment(i, XAxisUnit))
            {
                if (!m_dict.ContainsKey(new MyNullable(i)))
                {
                    m_dict[new MyNullable(i)] = new SortedDictionary<object, int>();
                }
            }
        }

        private DateTime Max(IEnumerable<MyNullable> values)
        {
            // Starts at MinValue and skips the empty bucket; with no dates the result stays
            // MinValue.
            DateTime max = DateTime.MinValue;
            foreach (MyNullable value in values)
            {
                if (value.Value != null)
                {
                    var val = (DateTime)value.Value;
                    if (max < val)
                    {
                        max = val;
                    }
                }
            }
            return max;
        }

        private DateTime Min(IEnumerable<MyNullable> values)
        {
            // Mirrors Max, starting at MaxValue.
            DateTime min = DateTime.MaxValue;
            foreach (MyNullable value in values)
            {
                if (value.Value != null)
                {
                    var val = (DateTime)value.Value;
                    if (min > val)
                    {
                        min = val;
                    }
                }
            }
            return min;
        }

        private DateTime Increment(DateTime intervalStart, DateTimeUnit dateTimeUnit)
        {
            // A unit other than the five listed throws ArgumentException, which also reaches
            // PreventEmptyBuckets.
            switch (dateTimeUnit)
            {
                case DateTimeUnit.Hour:
                    return intervalStart.AddHours(1);

                case DateTimeUnit.Day:
                    return intervalStart.AddDays(1);

                case DateTimeUnit.Week:
                    return intervalStart.AddDays(7);

                case DateTimeUnit.Month:
                    return intervalStart.AddMonths(1);

                case DateTimeUnit.Year:
                    return intervalStart.AddYears(1);

                default:
                    throw new ArgumentException();
            }
        }

        private DateTime Floor(DateTime val, DateTimeUnit dateTimeUnit)
        {
            switch (dateTimeUnit)
            {
                case DateTimeUnit.Hour:
                    // Minutes, seconds and any fraction are dropped, since the constructor takes
                    // none.
                    return new DateTime(
                        val.Year,
                        val.Month,
                        val.Day,
                        val.Hour,
                        0,
                        0);

                case DateTimeUnit.Day:
                    return new DateTime(
                        val.Year,
                        val.Month,
                        val.Day);

                case DateTimeUnit.Week:
                    // Steps back one day at a time, at most six, until the current UI culture's
                    // first day of week; with Monday first, a Thursday goes back three days.
                    DateTime floorDay = Floor(val, DateTimeUnit.Day);
                    while (floorDay.DayOfWeek != CultureInfo.CurrentUICulture.DateTimeFormat.FirstDayOfWeek)
                    {
                        floorDay = floorDay.AddDays(-1);
                    }
                    return floorDay;

                case DateTimeUnit.Month:
                    return new DateTime(
                        val.Year,
                        val.Month,
                        1);

                case DateTimeUnit.Year:
                    return new DateTime(
                        val.Year,
                        1,
                        1);

                default:
                    throw new ArgumentException();
            }
        }
    }
}
