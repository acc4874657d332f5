/*
 * Describes an audit event schema (its properties, event types, event groups, key names and time
 * zone) as read from JSON. After loading, Init prepares the schema: it drops properties without an
 * id, rejects duplicate property ids, event names and group tags, checks that the key, timestamp
 * and event type properties exist, computes the root properties and the displayed event type
 * count, and fills the event type property's value and localization maps. Lookups by id are linear
 * scans of the arrays. The record-suffix helpers map in both directions between property ids and
 * the indexed record field names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    [Serializable]
    public class AuditSchema
    {
        /// <summary>
        /// Cache behind TimeZoneInfo; it is filled on the first read and cleared by ChangeTimeZone.
        /// </summary>
        private TimeZoneInfo timeZoneInfo;

        /// <summary>
        /// Suffix of indexing group property
        /// </summary>
        public const string IndexingRecordPropertySuffix = "record";

        /// <summary>
        /// Template name for audit record
        /// </summary>
        public const string IndexingTemplateName = "AuditRecords";

        [NonSerialized]
        [Newtonsoft.Json.JsonIgnore]
        public string FileName;

        /// <summary>
        /// Schema id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Schema version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// The path of audit template not available yet, it is for dynamic indexing
        /// </summary>
        [Newtonsoft.Json.JsonProperty("templatePath")]
        public string IndexingTemplatePath { get; set; }

        /// <summary>
        /// The available properties in indexing doc
        /// </summary>
        [NonSerialized]
        [Newtonsoft.Json.JsonIgnore]
        public AuditEventProperty[] EffectiveRootProperties = new AuditEventProperty[0];

        /// <summary>
        /// Timezone used for parsing date-time
        /// </summary>
        public string TimeZone { get; private set; }

        /// <summary>
        /// Gets time zone info
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public TimeZoneInfo TimeZoneInfo
        {
            get
            {
                // Resolves once: an empty zone name gives UTC, and the result is cached until
                // ChangeTimeZone resets it.
                if (this.timeZoneInfo == null)
                {
                    if (string.IsNullOrEmpty(this.TimeZone))
                        this.timeZoneInfo = TimeZoneInfo.Utc; // default is UTC
                    else
                    {
                        try
                        {
                            this.timeZoneInfo = DateTimeHelper.GetWinTimeZoneInfo(this.TimeZone);
                        }
                        catch
                        {
                            // Any exception from the lookup is swallowed, so a zone name that
                            // cannot be resolved makes times parse as UTC.
                            this.timeZoneInfo = TimeZoneInfo.Utc;
                        }
                    }
                }
                return this.timeZoneInfo;
            }
        }

        /// <summary>
        /// All properties of event
        /// </summary>
        [Newtonsoft.Json.JsonProperty("properties")]
        public AuditEventProperty[] EventProperties { get; set; } = new AuditEventProperty[0];

        /// <summary>
        /// All events for this schema
        /// </summary>
        public AuditEventType[] EventTypes { get; set; } = new AuditEventType[0];

        /// <summary>
        /// Event groups defined in audit schema
        /// </summary>
        [Newtonsoft.Json.JsonProperty("eventTypeTags")]
        public AuditEventTypeTag[] EventGroups { get; set; } = new AuditEventTypeTag[0];

        /// <summary>
        /// Set by Init; it stays 0 until Init runs.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int DisplayedEventTypeCount { get; protected set; }

        /// <summary>
        /// Filled by Json.NET through the JsonProperty attribute; when the JSON has no keyNames it
        /// stays null, and KeyNames then substitutes SchemaKeyNames.Default.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        private readonly SchemaKeyNames keyNames;

        [Newtonsoft.Json.JsonIgnore]
        public SchemaKeyNames KeyNames => this.keyNames ?? SchemaKeyNames.Default;

        /// <summary>
        /// The id, timestamp and type names all follow KeyNames, so a schema without keyNames uses
        /// the default names for all three.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string IndexingKeyName => this.KeyNames.Id;

        [Newtonsoft.Json.JsonIgnore]
        public string IndexingTimestampName => this.KeyNames.Timestamp;

        [Newtonsoft.Json.JsonIgnore]
        public string IndexingEventTypeName => this.KeyNames.Type;

        [Newtonsoft.Json.JsonProperty("eventSource")]
        public EventSourceInfo EventSource { get; set; }

        /// <summary>
        /// Case-sensitive match on "lfs"; a null Id throws here.
        /// </summary>
        public bool IsLfsSchema => this.Id.Equals("lfs");

        public void ChangeTimeZone(string timeZone)
        {
            this.TimeZone = timeZone;
            // Clearing the cache makes the next TimeZoneInfo read resolve the new name.
            this.timeZoneInfo = null;
        }

        public virtual void Init()
        {
            // Properties with a null id are dropped first, so they neither trip the duplicate
            // check nor match any lookup.
            EventProperties = EventProperties.Where(ep => ep.Id != null).ToArray();

            // Every id that appears more than once goes into one exception message; two "user"
            // entries and two "ip" entries give 'user', 'ip'.
            var repeatedPropertyList = EventProperties.GroupBy(item => item.Id).Where(item => item.Count() > 1).ToArray();
            if (repeatedPropertyList.Count() > 0)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaDuplicateItem,
                    string.Join(", ", repeatedPropertyList.Select(item => $"'{item.Key}'"))));
            }

            // EventTypes and EventGroups may be null here and are then skipped, unlike
            // EventProperties, which is used directly above.
            var repeatedEventTypes = EventTypes?.GroupBy(item => item.EventName).Where(item => item.Count() > 1).ToArray();
            if (repeatedEventTypes != null && repeatedEventTypes.Count() > 0)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaDuplicateItem,
                    string.Join(", ", repeatedEventTypes.Select(item => $"'{item.Key}'"))));
            }

            var repeatedEventGroups = EventGroups?.GroupBy(item => item.TagName).Where(item => item.Count() > 1).ToArray();
            if (repeatedEventGroups != null && repeatedEventGroups.Count() > 0)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaDuplicateItem,
                    string.Join(", ", repeatedEventGroups.Select(item => $"'{item.Key}'"))));
            }

            // Each call throws if the named property is missing. The returned property is
            // discarded and no type is passed, so these calls only check that the properties
            // exist.
            this.GetInUsedProperty(this.IndexingKeyName);
            this.GetInUsedProperty(this.IndexingTimestampName);
            this.GetInUsedProperty(this.IndexingEventTypeName);

            // load root properties
            this.EffectiveRootProperties = this.EventProperties.Where(p => p.IsRootProperty).ToArray();

            // direct child of property array must be compound property
            foreach (var arrayType in this.EventProperties.Where(prop => prop.Type == PropertyType.ARRAY && !prop.IsSimpleArray))
            {
                // Every child of a non-simple array has to be an OBJECT, otherwise Init throws
                // with that child's id.
                foreach (var innerProp in arrayType.Children)
                {
                    if (innerProp.Type != PropertyType.OBJECT)
                    {
                        throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaInvalidArrayItem, innerProp.Id));
                    }

                    // A compound child with no explicit visibility defaults to indexed and
                    // searchable; a visibility that is already set is kept.
                    if (!innerProp.IsSimpleProperty() && !innerProp.visibility.HasValue)
                    {
                        innerProp.visibility = VisibilityOption.Index | VisibilityOption.Search;
                    }
                }
            }

            // Counts distinct event names across all groups, so a name listed in two groups counts
            // once; null EventGroups gives 0.
            this.DisplayedEventTypeCount = this.EventGroups?.SelectMany(group => group.EventNames).Distinct().Count() ?? 0;
            // Runs last, after the event type property is known to exist, since FillUpEventTypes
            // writes into that property.
            this.FillUpEventTypes();
        }

        /// <summary>
        /// Unlike the duplicate errors in Init, these exceptions are thrown without going through
        /// LogHelper.
        /// </summary>
        private AuditEventProperty GetInUsedProperty(string propName, PropertyType? expectedType = null)
        {
            var prop = this.GetPropertyById(propName);
            if (prop == null)
                throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaMissingProperty, propName);
            if (expectedType.HasValue && prop.Type != expectedType.Value)
            {
                throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaPropertyInvalidType, propName, expectedType.Value.ToString(), prop.Type.ToString());
            }
            return prop;
        }

        public AuditEventProperty GetPropertyById(string id)
        {
            // Returns the first property whose id matches, or null if none does.
            return Array.Find(EventProperties, p => p.Id == id);
        }

        public AuditEventType GetEventTypeById(string id)
        {
            return Array.Find(EventTypes, e => e.EventName == id);
        }

        public AuditEventTypeTag GetGroupById(string id)
        {
            return Array.Find(EventGroups, p => p.TagName == id);
        }

        /// <summary>
        /// Recursively collects every descendant by following each Properties id list. The set uses
        /// DefaultEqualityComparer, so a property reached through two parents appears once; dynamic
        /// and virtual properties, and those without child ids, yield an empty array.
        /// </summary>
        public IEnumerable<AuditEventProperty> GetAllChildProperties(AuditEventProperty ep)
        {
            // these two properties are only used for search, not for display
            if (ep.Properties == null || ep.Type == PropertyType.DYNAMIC || ep.Type == PropertyType.VIRTUAL)
                return new AuditEventProperty[0];

            var set = new HashSet<AuditEventProperty>(AuditEventProperty.DefaultEqualityComparer);
            foreach (var child in ep.Properties)
            {
                var prop = this.GetPropertyById(child);
                set.Add(prop);
                set.UnionWith(this.GetAllChildProperties(prop));
            }

            return set;
        }

        public IEnumerable<AuditEventProperty> GetAllChildProperties(string id)
        {
            return this.GetAllChildProperties(this.GetPropertyById(id));
        }

        /// <summary>
        /// Maps a field id to its indexed name: a compound property gets the "record" suffix, so
        /// "actor" becomes "actorrecord", while simple properties and unknown ids come back
        /// unchanged.
        /// </summary>
        public string AppendRecordSuffic(string fieldId)
        {
            // changes descriptor only have 'html' and 'text' under 'key' and 'description', but 'html' and 'text' are not in schema properties
            // so it is not necessary for '$changes' to be considered as record when call this method
            if (HardCoded.IsChangesChildProperty(fieldId))
                return fieldId;

            var prop = this.GetPropertyById(fieldId);
            if (prop == null)
            {
                // resource could be null, so we can't rely on hard coded value in old schema definition
                if ("resource".Equals(fieldId))
                {
                    // "resource" maps to "resourcerecord" even when the schema has no such
                    // property.
                    return "resourcerecord";
                }

                return fieldId;
            }

            if (!prop.IsSimpleProperty())
                return $"{prop.Id}{IndexingRecordPropertySuffix}";

            return prop.Id;
        }

        public string RemoveRecordSuffix(string recordId)
        {
            // Checked before the schema lookup, so "resourcerecord" always returns "resource".
            if (recordId.Equals("resourcerecord"))
            {
                return "resource";
            }

            // strip suffix for compound property to avoid client side processing
            if (recordId.EndsWith(IndexingRecordPropertySuffix))
            {
                // For "actorrecord" the base id is "actor"; the suffix is stripped only if "actor"
                // is a known non-simple property, otherwise the input is returned as is.
                var basePropId = recordId.Substring(0, recordId.Length - IndexingRecordPropertySuffix.Length);
                var baseProp = this.GetPropertyById(basePropId);
                // this case only happens in compound property or array of compound item, since record field is not added to simple property
                if (baseProp != null && !baseProp.IsSimpleProperty())
                {
                    return basePropId;
                }
            }

            return recordId;
        }

        /// <summary>
        /// In lfs, event customization isn't property level
        /// </summary>
        public KeyCustomization GetChangesCustomization(string key)
        {
            // Searches the changes customizations of every event type in array order and returns
            // the first entry with that key, or null; a key defined under two event types resolves
            // to the first.
            return EventTypes.Where(it => it.ChangesCustomization?.KeyCustomizations != null)
                             .SelectMany(it => it.ChangesCustomization.KeyCustomizations)
                             .FirstOrDefault(it => it.Key == key);
        }

        public KeyCustomization GetRequestDataCustomization(string key)
        {
            // Same first-match search, over the request data customizations.
            return EventTypes.Where(it => it.RequestDataCustomization?.KeyCustomizations != null)
                             .SelectMany(it => it.RequestDataCustomization.KeyCustomizations)
                             .FirstOrDefault(it => it.Key == key);
        }

        public void FillUpEventTypes()
        {
            if (IsLfsSchema)
            {
                // LFS schemas are left untouched: no value map and no localization are built.
                return;
            }

            if (EventTypes == null || EventTypes.Length == 0)
            {
                return;
            }

            // Maps each event name to its display name; ToDictionary throws on a repeated event
            // name, which Init rejects before this point.
            var dict = EventTypes.ToDictionary(et => et.EventName, et => et.DisplayName);
            var prop = this.GetPropertyById(this.IndexingEventTypeName);
            // Replaces the event type property's values outright; earlier values are not merged.
            prop.Values = dict;

            // The set of languages comes only from the first event type; if it has no
            // localization, nothing is built, even when later event types have some.
            if (null == EventTypes[0].Localization)
            {
                return;
            }

            var localDict = new Dictionary<string, IDictionary<string, string>>();

            foreach (var lang in EventTypes[0].Localization)
            {
                localDict.Add(lang.Key, new Dictionary<string, string>());
            }

            foreach (var eventType in EventTypes)
            {
                if (null == eventType.Localization)
                {
                    continue;
                }

                // Languages missing from the first event type are ignored for later types, and a
                // type without a translation for a language simply has no entry in that language's
                // map.
                foreach (KeyValuePair<string, IDictionary<string, string>> lang in localDict)
                {
                    if (eventType.Localization.TryGetValue(lang.Key, out string name))
                    {
                        lang.Value.Add(eventType.EventName, name);
                    }
                }
            }

            // Shape is language key to (event name to localized name).
            prop.ValueLocalization = localDict;
        }
    }
}
