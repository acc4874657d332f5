/*
 * Wraps an AuditSchema and builds the field and event-group views the client needs from it. The
 * constructor derives a DataFieldManager and a WholeEventSelection once. The public methods
 * project those into plain dictionaries and trees, while the JsonIgnore members keep the schema
 * objects out of serialized output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using WebAuditReport.Models;

namespace WebAuditReport
{
    // NOTE: WAC is not serializable, but we need to pass it to the client.
    public class SchemaDetails
    {
        [JsonIgnore] internal AuditSchema Schema { get; }

        [JsonIgnore] internal DataFieldManager DataFieldManager { get; }

        [JsonIgnore] internal WholeEventSelection WholeEventSelection { get; }
        [JsonIgnore] internal bool IsLfsSchema => Schema.IsLfsSchema;
        internal SchemaDetails(AuditSchema schema)
        {
            Schema = schema;
            DataFieldManager = new DataFieldManager(Schema);
            // WholeEventSelection is built over the same DataFieldManager, so both views agree on
            // the schema's fields.
            WholeEventSelection = new WholeEventSelection(DataFieldManager, new EventManager(Schema));
        }
        public string[] GetNoFilterColumns()
        {
            return new String[] { Schema.IndexingEventTypeName };
        }
        public Dictionary<string, ColumnDesc> GetColumnDescription(CultureInfo culture)
        {
            // Keeps only non-hidden common columns, keyed by FieldID; a duplicate FieldID would
            // make ToDictionary throw. Properties keep only the names that match a visible common
            // column, because hidden columns join on a null key, which never matches. The result
            // is null when the field has no properties.
            return WholeEventSelection.CommonColumns
                .Where(d => d.Visibility != VisibilityOption.HIDDEN)
                .ToDictionary(
                df => df.FieldID,
                df => new ColumnDesc()
                {
                    Name = df.GetLocalizedName(culture),
                    Id = df.FieldID,
                    Type = df.GetDisplayType().ToString(),
                    CellTemplate = df.cellTemplate,
                    Properties = df.properties?
                        .Join(WholeEventSelection.CommonColumns,
                            p => p,
                            col => (col.Visibility == VisibilityOption.HIDDEN) ? null : col.FieldID,
                            (p, _) => p).ToArray(),
                    SearchProperties = df.SearchProperties
                });
        }
        public Dictionary<string, string> GetEventSources()
        {
            // Finds the "eventSource" property case-insensitively; the schema must define it,
            // because a missing one leaves candidate null for the next line.
            var candidate = Array.Find(Schema.EventProperties, (p) => String.Equals(p.Id, "eventSource", StringComparison.OrdinalIgnoreCase));

            return candidate.Values.ToDictionary(item => item.Key, item => item.Value);
        }

        public IEnumerable<AuditEventGroup> GetEventTree()
        {
            // Keeps groups that have a display name and either contain events or are tagged "All",
            // with each group's events sorted by name. Names use CurrentCulture, and the query
            // runs only when enumerated.
            return WholeEventSelection.Groups
                .Where(d => !string.IsNullOrEmpty(d.DisplayName) && (d.Events.Length > 0 || d.TagName == "All"))
                .Select(d =>
                new AuditEventGroup()
                {
                    Id = d.TagName,
                    Name = d.GetLocalizedName(CultureInfo.CurrentCulture),
                    Children = d.Events.Select(evt => new AuditEventItem(evt)).OrderBy(aei => aei.Name).ToArray()
                });
        }
    }
}
