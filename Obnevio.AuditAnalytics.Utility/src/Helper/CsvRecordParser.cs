/*
 * Splits one CSV line into fields and joins fields into one line, with WrapField and UnWrapField
 * as inverse per-field encodings. Backslashes, carriage returns and newlines are escaped as
 * backslash sequences so a record always stays on one line. Fields holding a comma or a quote are
 * wrapped in quotes, with inner quotes doubled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Obnevio.AuditAnalytics.Utility.Helper
{
    public static class CsvRecordParser
    {
        public static List<string> FromCsvRecord(string line)
        {
            var values = new List<string>();
            var inQuotes = false;
            var fieldStartIndex = 0;
            // Commas inside quotes do not split. A doubled quote inside a quoted field closes and
            // then reopens quoting, so it leaves inQuotes unchanged.
            for (int i = 0; i < line.Length; i++)
            {
                if (inQuotes)
                {
                    if (line[i] == '\"')
                    {
                        inQuotes = false;
                    }
                }
                else if (line[i] == ',')
                {
                    values.Add(UnWrapField(line.Substring(fieldStartIndex, i - fieldStartIndex)));
                    fieldStartIndex = i + 1;
                }
                else if (line[i] == '\"')
                {
                    inQuotes = true;
                }
            }

            if (fieldStartIndex < line.Length)
            {
                values.Add(UnWrapField(line.Substring(fieldStartIndex)));
            }

            // A trailing comma leaves fieldStartIndex at line.Length, so nothing was added above
            // and the empty last field is added here; for example "a,b," gives three fields. An
            // empty line gives an empty list.
            if (line.Length > 0 && line.Last() == ',')
            {
                values.Add(string.Empty);
            }

            return values;
        }

        public static string ToCsvRecord(IEnumerable<string> fields)
        {
            var list = new List<string>();
            foreach (var field in fields)
            {
                list.Add(WrapField(field));
            }
            return string.Join(",", list);
        }

        /// <summary>
        /// Each field must be non-null. Backslashes are escaped before carriage returns and
        /// newlines so the backslashes those new escapes add are not doubled.
        /// </summary>
        private static string WrapField(string field)
        {
            var augmentedField = field;
            augmentedField = augmentedField.Replace("\\", "\\\\");
            augmentedField = augmentedField.Replace("\r", "\\r");
            augmentedField = augmentedField.Replace("\n", "\\n");
            if (augmentedField.Contains(',') || augmentedField.Contains('\"'))
            {
                augmentedField = $"\"{augmentedField.Replace("\"", "\"\"")}\"";
            }
            return augmentedField;
        }

        private static string UnWrapField(string field)
        {
            var augmentedField = field;
            if (augmentedField.Length >= 2 && augmentedField.First() == '\"' && augmentedField.Last() == '\"')
            {
                augmentedField = augmentedField.Substring(1, augmentedField.Length - 2).Replace("\"\"", "\"");
            }
            // Undoes the escapes of WrapField in a single pass, so a literal "\\n" in the data
            // decodes back to a backslash followed by n.
            augmentedField = Regex.Replace(augmentedField, @"\\([\\nr])",
                m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : "\\");
            return augmentedField;
        }
    }
}
