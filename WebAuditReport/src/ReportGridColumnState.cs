using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WebAuditReport
{
    /// <summary>
    /// There was an old pattern that simply stored sorting orders as a list of strings joined by semicolons in the persisted state.
    ///   This is nice but is not enough to support "resizable" columns or nicer looking code.
    /// 
    /// This object should be set using 2 serialization methods that will produce a valid Json but is capable of reading the old 'string' patterns.
    /// { columnList: [ "eventid:20", "event_time:20", ... ] }
    /// 
    /// Edit this list to add any future serialized column state data.
    /// </summary>
    [Serializable]
    public class ReportGridColumnState
    {
        /// <summary>
        /// Separates whole columns in the persisted string, while ColumnObject uses ":" inside each
        /// entry, e.g. "eventid:20,event_time:-1".
        /// </summary>
        private const string Spliter = ",";

        /// <summary>
        /// It has to be named 'columnList' and including the order of the columns in the Json (!!)
        /// </summary>
        [JsonProperty]
        private List<ColumnObject> columnList;

        /// <summary>
        /// The list is never null, so IsEmpty and the other members can read it without a check.
        /// </summary>
        public ReportGridColumnState()
        {
            this.columnList = new List<ColumnObject>();
        }

        public string[] GetColumnOrder()
        {
            // Null entries and entries without a name are dropped, so the order can be shorter
            // than the stored list.
            return this.columnList.Select(col => col?.colName).Where(it => !string.IsNullOrEmpty(it)).ToArray();
        }

        public bool IsEmpty
        {
            get { return this.columnList.Count == 0; }
        }

        public bool ContainsColumn(string colName)
        {
            return this.columnList.Any((co) => colName == co.colName);
        }

        /// <summary>
        /// Rebuilds the list in the order of selectedCols, keeping each known column's width and
        /// giving new columns width -1. A null or empty selection leaves the list empty.
        /// </summary>
        public void SyncDisplayColWithAvailable(IEnumerable<string> selectedCols)
        {
            // The copy is needed because the next line clears the list the old widths are looked
            // up in.
            var previousColumns = new List<ColumnObject>(this.columnList);
            this.columnList.Clear();
            if (selectedCols != null && selectedCols.Count() > 0)
            {
                this.columnList.AddRange(selectedCols.Select(col => previousColumns.Find((cl) => cl != null && cl.colName == col) ?? new ColumnObject(col)));
            }
        }

        #region Being Able To Serialize / De-serialize Old Stuff

        public string ToSerializedString()
        {
            return string.Join(Spliter, this.columnList.Select((co) => co.ToString()));
        }

        /// <summary>
        /// Parsing always starts from an empty list. It returns false on empty input or when no
        /// entry parses, and unparsable entries are skipped.
        /// </summary>
        public bool FromSerializedString(string inString)
        {
            this.columnList.Clear();

            if (string.IsNullOrEmpty(inString))
            {
                return false;
            }

            string[] cols = inString.Split(new string[] { Spliter }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var col in cols)
            {
                ColumnObject temp;
                if (!string.IsNullOrEmpty(col) && ColumnObject.TryParse(col, out temp))
                {
                    this.columnList.Add(temp);
                }
            }

            return this.columnList.Count > 0;
        }

        #endregion Being Able To Serialize / De-serialize Old Stuff
    }

    /// <summary>
    /// Currently only holds colName and colWidth
    /// 
    /// This was extracted for when we want to store something more than just column names
    /// </summary>
    [Serializable]
    public sealed class ColumnObject : IEquatable<ColumnObject>, IComparable<ColumnObject>
    {
        private const string Spliter = ":";

        /// <summary>
        /// The column name
        /// </summary>
        public string colName;

        /// <summary>
        /// The column width
        /// </summary>
        public int colWidth = -1;

        public ColumnObject()
        {
        }

        public ColumnObject(string name)
        {
            this.colName = name;
            this.colWidth = -1;
        }

        public ColumnObject(string name, int width)
        {
            this.colName = name;
            this.colWidth = width;
        }

        #region Being able to serialize / deserialize

        /// <summary>
        /// Expects exactly "name:width". Any other number of parts gives null, and a width that is
        /// not an integer throws.
        /// </summary>
        public static ColumnObject Parse(string serializedString)
        {
            var str = serializedString.Split(new string[] { Spliter }, StringSplitOptions.RemoveEmptyEntries);
            if (str.Length == 2)
            {
                return new ColumnObject(str[0], int.Parse(str[1]));
            }
            return null;
        }

        /// <summary>
        /// Turns both the null result and any exception from Parse into false.
        /// </summary>
        public static bool TryParse(string serializedString, out ColumnObject column)
        {
            try
            {
                column = ColumnObject.Parse(serializedString);
                return column != null;
            }
            catch { }
            column = null;
            return false;
        }

        public override string ToString()
        {
            return this.colName + Spliter + this.colWidth.ToString();
        }

        #endregion Being able to serialize / deserialize

        #region Sorting and De-duping

        /// <summary>
        /// Equality and ordering use only colName, so two entries with different widths count as
        /// the same column.
        /// </summary>
        public bool Equals(ColumnObject other)
        {
            return this.colName.Equals(other.colName);
        }

        public int CompareTo(ColumnObject other)
        {
            return this.colName.CompareTo(other.colName);
        }

        #endregion Sorting and De-duping
    }
}
