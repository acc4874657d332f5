/*
 * Wraps the common data fields and event groups into one selection, optionally putting a COMMON
 * group built from the common fields first. Lookups find groups by tag name, fields by ID and
 * events by name. Customized columns come from per-event key customizations under the requestData
 * and changes fields: keys are collected across the chosen events, or all events when none are
 * given, and differing definitions of one key are logged as conflicts.
 * DataField.GetCustomizedFields then turns the keys into fields.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace WebAuditReport
{
    /// <summary>
    /// Wrapped columns that stored in session.
    /// </summary>
    class WholeEventSelection
    {
        /// <summary>
        /// Common columns
        /// </summary>
        public DataField[] CommonColumns { get; }

        /// <summary>
        /// Object store event groups
        /// </summary>
        public EventGroup[] Groups { get; }

        /// <summary>
        /// Construct event selection from columns and groups
        /// </summary>
        public WholeEventSelection(DataFieldManager dataFieldManager, EventManager eventManager)
        {
            CommonColumns = dataFieldManager.Fields;
            var groups = new List<EventGroup>();
            if (eventManager.Groups != null && eventManager.Groups.Length > 0)
            {
                groups.AddRange(eventManager.Groups);
            }

            // With bPutCommonsOnTop true, a group holding the common columns under the COMMON tag
            // is placed first, so it becomes the first tab and the first match for Find.
            if (GlobalConfig.bPutCommonsOnTop)
            {
                EventGroup commons = new EventGroup(GlobalConfig.CommonGroupID, "GLOBAL_VAR_COMMON_GROUP_NAME", CommonColumns);
                groups.Insert(0, commons);
            }

            Groups = groups.ToArray();
        }

        /// <summary>
        /// Find first event group with specific tag name.
        /// </summary>
        /// <param name="id">TagName to search with.</param>
        public EventGroup Find(string id)
        {
            // Returns null when no group has the tag; the comparison is ordinal and
            // case-sensitive, and with duplicate tags the earliest group wins.
            return Array.Find(Groups, ego => string.Equals(id,ego.TagName));
        }

        /// <summary>
        /// Get all the default visible columns
        /// </summary>
        public string[] GetAutoSelectedColumns()
        {
            // Only fields marked AutoSelect count, and the result keeps their order in
            // CommonColumns.
            return CommonColumns.Where(df => df.Visibility == VisibilityOption.AutoSelect)
                                .Select(df => df.FieldID).ToArray();
        }

        /// <summary>
        /// Gets all columns that are filterable
        /// </summary>
        public IEnumerable<DataField> GetAllFilterableColumns()
        {
            return CommonColumns.Where(c => (c.Visibility != VisibilityOption.Hidden) && c.constrainable);
        }
        
        /// <summary>
        /// Get Basic columns.
        /// </summary>
        public IEnumerable<DataField> GetColumns(IEnumerable<string> cols, IEnumerable<string> evts)
        {
            // Duplicates are dropped, so each requested column is returned at most once, in the
            // order first requested.
            cols = cols.Distinct();
            // Customized fields are built only if some column is missing from the common fields,
            // and then once per enumeration; this method is an iterator, so nothing runs until the
            // result is enumerated.
            var dDfs = new Lazy<IEnumerable<DataField>>(() => GetAllCustomizedFields(evts));
            foreach (var col in cols)
            {
                //Find the Fields in Common first, in case there's customization existed in common fields
                var result = Array.Find(CommonColumns, d => d.FieldID == col) ??
                             dDfs.Value.FirstOrDefault(d => d.FieldID == col);
                // Unknown column IDs are logged and skipped rather than failing the whole request.
                if (result == null)
                {
                    LogHelper.Log(ResourceWrapper.DebugSchemaMissingPropertyDefinition, col);
                    continue;
                }

                yield return result;
            }
        }

        /// <summary>
        /// Get all customized columns, union of customized request data and changes
        /// </summary>
        /// <param name="evts">events</param>
        /// <returns>An IEnumerable of DataField</returns>
        public IEnumerable<DataField> GetAllCustomizedFields(IEnumerable<string> evts)
        {
            var dfs = GetCustomizedRequestDataFields(evts);
            var changes = GetCustomizedChangesFields(evts);
            // Union drops duplicates as DataField's equality defines them, keeping request-data
            // fields first.
            return dfs.Union(changes);
        }

        /// <summary>
        /// Get customized fields.
        /// Note: This will not retrieve those hidden fields.
        /// </summary>
        public IEnumerable<DataField> GetCustomizedFields(IEnumerable<string> evts, string rootId)
        {
            // Any root other than changes or requestData yields an empty array.
            switch (rootId)
            {
                case "changes":
                    return GetCustomizedChangesFields(evts);
                case "requestData":
                    return GetCustomizedRequestDataFields(evts);
                default:
                    return new DataField[0];
            }
        }

        public IEnumerable<DataField> GetCustomizedRequestDataFields(IEnumerable<string> evts)
        {
            var requestData = Array.Find(CommonColumns, d => d.FieldID == "requestData");
            // A missing or hidden requestData field means there are no customized request-data
            // columns.
            if (requestData == null || requestData.Visibility == VisibilityOption.Hidden) return new DataField[0];

            var customizedKCs = new HashSet<KeyCustomization>(KeyCustomization.DefaultComparer);
            // A null or empty event list means every event of every group is considered.
            AuditEventType[] evtObjects = evts != null && evts.Count() > 0 ? GetEvents(evts) : GetAllEvents();
            var conflicts = new HashSet<KeyCustomization>(KeyCustomization.DefaultComparer);
            // Events whose request-data customization is null, or has no key list, are skipped;
            // the null-conditional access covers both cases.
            foreach (var evt in evtObjects.Where(e => ((DynamicCustomization)e.RequestDataCustomization)?.KeyCustomizations != null))
            {
                foreach (var key in ((DynamicCustomization)evt.RequestDataCustomization).KeyCustomizations)
                {
                    // Add returns false when an equal key is already held under DefaultComparer,
                    // and the first definition seen is the one kept.
                    if (!customizedKCs.Add(key))
                    {
                        //The key exists. Check if it's the same as the previous one
                        if (!KeyCustomization.CompleteComparer.Equals(customizedKCs.Single(it => it.Key == key.Key), key))
                        {
                            // When the held entry with the same Key differs under
                            // CompleteComparer, the later definition is recorded as a conflict and
                            // is not added.
                            conflicts.Add(key);
                        }
                    }
                }
            }

            if (conflicts.Count > 0)
            {
                // Conflicts are only logged, by display name, and the result still uses the first
                // definitions.
                LogHelper.Log(ResourceWrapper.DebugSchemaDuplicateDefinition, "Customization for " + string.Join(", ", conflicts.Select(d => d.DisplayName)));
            }

            return DataField.GetCustomizedFields(requestData, customizedKCs);
        }

        public IEnumerable<DataField> GetCustomizedChangesFields(IEnumerable<string> evts)
        {
            DataField changesField = Array.Find(CommonColumns, d => d.FieldID == "changes");
            if (changesField == null || changesField.Visibility == VisibilityOption.Hidden) return new DataField[0];

            var customizedKCs = new HashSet<KeyCustomization>(KeyCustomization.DefaultComparer);
            var conflicts = new HashSet<KeyCustomization>(KeyCustomization.DefaultComparer);
            AuditEventType[] evtObjects = evts != null && evts.Count() > 0 ? GetEvents(evts) : GetAllEvents();

            DataField cName = Array.Find(CommonColumns, d => d.FieldID == "change.name");
            DataField cOldValue = Array.Find(CommonColumns, d => d.FieldID == "change.oldValue");
            DataField cNewValue = Array.Find(CommonColumns, d => d.FieldID == "change.newValue");
            DataField cValue = Array.Find(CommonColumns, d => d.FieldID == "change.value");
            // The UI culture is read once, so every derived name and value mapping uses the
            // current thread's language.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            foreach (var evt in evtObjects.Where(e => ((DynamicCustomization)e.ChangesCustomization)?.KeyCustomizations != null))
            {

                foreach (var key in ((DynamicCustomization)evt.ChangesCustomization).KeyCustomizations)
                {
                    // Marks the event's own key object as non-expandable; only the derived
                    // sub-keys below are expandable.
                    key.Expandable = false;
                    // For a newly seen key such as status, the set also gains status.oldValue,
                    // status.newValue, status.value and, if change.name is visible, status.name;
                    // each name pairs the key's name with the change field's name in brackets, and
                    // .name is typed string while the others keep the key's type.
                    if (customizedKCs.Add(key))
                    {
                        if (cName.Visibility != VisibilityOption.Hidden)
                        {
                            customizedKCs.Add(new KeyCustomization
                            {
                                Key = $"{key.Key}.name",
                                DisplayName = $"{key.GetLocalizedName(culture)} ({cName.GetLocalizedName(culture)})",
                                ValueMapping = key.GetLocalizedValues(culture),
                                Expandable = true,
                                Type = "string"
                            });

                        }
                        customizedKCs.Add(new KeyCustomization
                        {
                            Key = $"{key.Key}.oldValue",
                            DisplayName = $"{key.GetLocalizedName(culture)} ({cOldValue.GetLocalizedName(culture)})",
                            ValueMapping = key.GetLocalizedValues(culture),
                            Expandable = true,
                            Type = key.Type
                        });
                        customizedKCs.Add(new KeyCustomization
                        {
                            Key = $"{key.Key}.newValue",
                            DisplayName = $"{key.GetLocalizedName(culture)} ({cNewValue.GetLocalizedName(culture)})",
                            ValueMapping = key.GetLocalizedValues(culture),
                            Expandable = true,
                            Type = key.Type
                        });
                        // This display name uses the key's DisplayName and the change.value
                        // field's Name directly, not the culture lookups used above.
                        customizedKCs.Add(new KeyCustomization
                        {
                            Key = $"{key.Key}.value",
                            DisplayName = $"{key.DisplayName} ({cValue.Name})",
                            ValueMapping = key.GetLocalizedValues(culture),
                            Expandable = true,
                            Type = key.Type
                        });
                    }
                    else if (!KeyCustomization.CompleteComparer.Equals(customizedKCs.Single(it => it.Key == key.Key), key))
                    {
                        //The key exists. Check if it's the same as the previous one
                        conflicts.Add(key);
                    }
                }
            }

            if (conflicts.Count > 0)
            {
                LogHelper.Log(ResourceWrapper.DebugSchemaDuplicateDefinition, "Customization for " + string.Join(", ", conflicts.Select(d => d.DisplayName)));
            }

            // The parent keys and all derived sub-keys are passed together to build the fields
            // under changes.
            return DataField.GetCustomizedFields(changesField, customizedKCs);
        }

        public AuditEventType[] GetEvents(IEnumerable<string> evts)
        {
            // Events are matched by name in group order, and an event listed in several groups
            // appears once per group.
            return Groups.SelectMany(go => go.Events.Where(eo => evts.Contains(eo.EventName))).ToArray();
        }

        public AuditEventType[] GetAllEvents()
        {
            // Flattens every group's events in group order, without removing repeats.
            return Groups.SelectMany(go => go.Events).ToArray();
        }

        public DataField GetField(string fieldId)
        {
            return Array.Find(CommonColumns, c => c.FieldID == fieldId);
        }
    }
}
