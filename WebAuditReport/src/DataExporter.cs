/*
 * Turns a schema's selected columns into the flat column set of an export, naming each column for
 * the header and reading each record's values into cells. ExpandColumn recursively unfolds object,
 * dynamic, change and request-data columns using the schema's property tree and the selected event
 * types' customizations. GetExpanededColumns merges these results without duplicates. Header and
 * rows both derive from that expansion, whose inputs are fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using WebAuditReport.Utilities;

namespace WebAuditReport
{
    public sealed class DataExporter : IDataExporter
    {
        public DataField[] SelectedColumns { get; }

        public AuditSchema Schema { get; }
        /// <summary>
        /// Stays empty unless a constructor replaces it; with no event types, the change and
        /// request-data customizations add no columns.
        /// </summary>
        public AuditEventType[] SelectedEvents { get; } = Array.Empty<AuditEventType>();

        public DataExporter(AuditSchema schema, DataField[] selectedColumns)
        {
            Schema = schema;
            SelectedColumns = selectedColumns;
            SelectedEvents = Schema.EventTypes;
        }

        public DataExporter(AuditSchema schema, IEnumerable<string> selectedEvents, DataField[] selectedColumns)
        {
            Schema = schema;
            SelectedColumns = selectedColumns;
            // A null list counts as 10 here, so null or 10 and more names leave SelectedEvents
            // empty. For example, three names keep just the schema event types whose EventName
            // matches one of them, in schema order, and a repeated name yields that type twice.
            if ((selectedEvents?.Count() ?? 10) < 10)
            {
                SelectedEvents = Schema.EventTypes.Join(selectedEvents, et => et.EventName, e => e, (et, _) => et).ToArray();
            }
        }

        public IEnumerable<DataField> GetExpanededColumns()
        {
            // The comparer decides which fields count as the same, so a field reached from two
            // selected columns is exported once.
            var exportedColumns = new HashSet<DataField>(DataField.EqualityComparer);
            foreach (var column in SelectedColumns)
            {
                exportedColumns.UnionWith(ExpandColumn(column));
            }
            
            return exportedColumns;
        }

        /// <summary>
        /// Returns the column itself, unless it is hidden in the UI, plus every field it unfolds
        /// into; a FieldID containing ".reserved" drops the column and all its children.
        /// </summary>
        public IEnumerable<DataField> ExpandColumn(DataField column)
        {
            var fields = new HashSet<DataField>(DataField.EqualityComparer);
            if (column.FieldID.Contains(".reserved"))
            {
                return fields;
            }

            // A hidden column is still expanded below, so its children can be exported without it.
            if (column.Visibility != VisibilityOption.HIDE_IN_UI)
            {
                fields.Add(column);
            }

            switch (column.type) {
                case DataFieldType.CHANGES:
                    // Each customized field is replaced by its new and old value fields; the
                    // customized field itself is not added.
                    foreach (var evt in SelectedEvents.Where(it => it.ChangesCustomization != null))
                    {
                        foreach (var customizedField in DataField.GetCustomizedFields(column, evt.ChangesCustomization.KeyCustomizations))
                        {
                            var expandedField = ExpandChangesChildren(customizedField);
                            fields.UnionWith(expandedField);
                        }
                    }
                    break;
                case DataFieldType.OBJECT:
                case DataFieldType.DYNAMIC:
                    // A null Properties list counts as no children, and each child is expanded
                    // recursively to any depth.
                    var childPropertyIds = Schema.GetPropertyById(column.FieldID).Properties ?? Array.Empty<string>();
                    for (int i = 0; i < childPropertyIds.Length; i++)
                    {
                        var propId = childPropertyIds[i];
                        var property = Schema.GetPropertyById(propId);
                        var expandedField = ExpandColumn(DataFieldManager.ConvertToDataField(property));
                        fields.UnionWith(expandedField);

                        // RemoveWhere runs after UnionWith, so the child's own entry is dropped
                        // while its expanded fields stay.
                        if (property.Type == PropertyType.DYNAMIC || property.Type == PropertyType.DICT)
                        {
                            // Remove these column because all its childen properties are shown in the details view right after.
                            fields.RemoveWhere(it => it.FieldID == propId);
                        }
                    }

                    // Request-data customizations of the selected events add columns only under
                    // "requestData", and not when the schema Id is "lfs".
                    if (column.FieldID == "requestData" && Schema.Id != "lfs")
                    {
                        foreach (var evt in SelectedEvents.Where(it => it.RequestDataCustomization != null))
                        {
                            var increments =  DataField.GetCustomizedFields(column, evt.RequestDataCustomization.KeyCustomizations);
                            fields.UnionWith(increments);
                        }
                    }
                    break;
            }
            return fields;
        }

        public IEnumerable<string> GetExportHeader()
        {
            // Each header entry is the display name of one expanded column, built from the same
            // expansion the rows use.
            return GetExpanededColumns().Select(it => GetColumnDisplayName(it.FieldID));
        }

        public IEnumerable<ExportedCell> GetExportRow(IDictionary<string, object> source)
        {
            // Rebuilds the expansion for every row; the other overload takes columns that were
            // expanded once.
            var cols = GetExpanededColumns();
            return GetExportRow(cols, source);
        }

        public IEnumerable<ExportedCell> GetExportRow(IEnumerable<DataField> columns, IDictionary<string, object> source)
        {
            // Enumeration is deferred, so source is read only as the caller walks the cells; there
            // is one cell per column, in the given order.
            foreach (var column in columns)
            {
                // Virtual columns have no stored value and export as an empty string cell.
                if (column.type == DataFieldType.VIRTUAL)
                {
                    yield return new ExportedCell { CellId = column.FieldID, CellType = DataFieldType.STRING, CellValue = System.String.Empty };
                }
                else
                {
                    // A missing key leaves val null; both missing and null values become an empty
                    // string, while the cell keeps the column's type.
                    source.TryGetValue(column.FieldID, out var val);
                    yield return new ExportedCell { CellId = column.FieldID, CellType = column.type, CellValue = val ?? System.String.Empty };
                }
            }
        }

        private IEnumerable<DataField> ExpandChangesChildren(DataField column)
        {
            // The "change.newValue" and "change.oldValue" schema properties serve as templates and
            // only FieldID is rewritten, so a field F becomes F.newValue and F.oldValue.
            var newVal = DataFieldManager.ConvertToDataField(Schema.GetPropertyById("change.newValue"));
            var oldVal = DataFieldManager.ConvertToDataField(Schema.GetPropertyById("change.oldValue"));

            newVal.FieldID = column.FieldID + ".newValue";
            oldVal.FieldID = column.FieldID + ".oldValue";

            return new[] { newVal, oldVal };
        }

        /// <summary>
        /// Builds a header name in the current thread's culture, with three cases: a change child,
        /// a request-data child, or a plain property.
        /// </summary>
        public string GetColumnDisplayName(string columnId)
        {
            if (HardCoded.IsChangesChildProperty(columnId))
            {
                // A change child is shown as "parent: customization (property)". The customization
                // name falls back to its raw id, and the property, looked up as "change." plus its
                // id, falls back to that id.
                var (parentId, changesCustomizationId, pId) = PropertyNameHelper.ParseNestedPropName(columnId);
                string parentName = Schema.GetPropertyById(parentId).LocalizedDisplayName(System.Threading.Thread.CurrentThread.CurrentCulture);
                string changesCustomizationName = Schema.GetChangesCustomization(changesCustomizationId)?.GetLocalizedName(System.Threading.Thread.CurrentThread.CurrentCulture) ?? changesCustomizationId;
                string propName = Schema.GetPropertyById("change." + pId)?.LocalizedDisplayName(System.Threading.Thread.CurrentThread.CurrentCulture) ?? pId;
                return parentName + ": " + changesCustomizationName + " (" + propName + ")";
            }
            if (HardCoded.IsRequestDataChildProperty(columnId))
            {
                var (parentId, requestDataId, pId) = PropertyNameHelper.ParseNestedPropName(columnId);
                string parentName = Schema.GetPropertyById(parentId).LocalizedDisplayName(System.Threading.Thread.CurrentThread.CurrentCulture);
                // Use raw Id as fallback name to avoid any response data is not available at extension procedure (e.g plug-ins)
                string dynamicRequestName = Schema.GetRequestDataCustomization(requestDataId)?.GetLocalizedName(System.Threading.Thread.CurrentThread.CurrentCulture) ?? requestDataId;
                return parentName + ": " + dynamicRequestName;
            }
            else
            {
                var prop = Schema.GetPropertyById(columnId);
                var colName = prop.LocalizedDisplayName(System.Threading.Thread.CurrentThread.CurrentCulture);
                // The parent id is everything before the last dot, so "a.b.c" has parent "a.b".
                // The prefix is shown only when that parent is a dynamic or dictionary event
                // property with a non-empty name.
                var firstSeperator = prop.Id.LastIndexOf('.');
                if (firstSeperator > -1) // Means is nested.
                {
                    var parentId = prop.Id.Substring(0, firstSeperator);
                    var parentName = Schema.EventProperties.FirstOrDefault(it => (it.Type == PropertyType.DYNAMIC || it.Type == PropertyType.DICT) && it.Id == parentId)?.LocalizedDisplayName(System.Threading.Thread.CurrentThread.CurrentCulture);
                    if (!string.IsNullOrEmpty(parentName))
                    {
                        return $"{parentName}: {colName}";
                    }
                }
                return colName;
            }
        }
    }
}
