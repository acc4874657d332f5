using System.Collections.Generic;
using System.Linq;

namespace Obnevio.AuditAnalytics.AuditUtils.Utilities
{
    public static class SearchHelper
    {
        /// <summary>
        /// The index template properties a report field is searched and returned through. The
        /// templates index every field under its own id, so each field maps to itself.
        /// </summary>
        public static IEnumerable<string> GetTemplateProperty(this string field)
        {
            return new[] { field };
        }

        /// <summary>
        /// Puts a value returned for a template property into the row under every selected column
        /// that the property serves.
        /// </summary>
        public static void AppendSearchResultValueToRow(ref Dictionary<string, object> row, IEnumerable<string> columns, string property, object value)
        {
            foreach (var column in columns.Where(col => col.GetTemplateProperty().Contains(property)))
            {
                row[column] = value;
            }
        }
    }
}
