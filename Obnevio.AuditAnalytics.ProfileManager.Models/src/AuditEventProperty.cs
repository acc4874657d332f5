/*
 * Describes one field of an audit event schema as read from JSON and normalizes it in two stages.
 * After Json.NET fills the fields, the OnDeserialized hook runs Initialize. Initialize turns
 * unknown type names into STRING and checks ARRAY and OBJECT definitions, throwing on missing,
 * duplicate or mixed sub-items. Validate runs at most once per instance and settles the nullable
 * filterable and showInDialog options per type, logging each schema option it overrides. Until
 * then, the Filterable and ShowInDialog getters fall back to type-based defaults, and the
 * Ancestors and Children sets match properties by case-insensitive Id.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    [Serializable]
    public class AuditEventProperty
    {
        /// <summary>
        /// Types whose Filterable default is false; IsFilterableType consults this only while
        /// filterable is null.
        /// </summary>
        private static readonly PropertyType[] NotFilterableTypes = { PropertyType.BINARY, PropertyType.ARRAY, PropertyType.VIRTUAL };
        /// <summary>
        /// Anything outside this list, including OTHER, counts as a simple type in IsSimpleType.
        /// </summary>
        private static readonly PropertyType[] ComplexTypes = { PropertyType.ARRAY, PropertyType.OBJECT, PropertyType.DYNAMIC, PropertyType.CHANGES };

        /// <summary>
        /// Gives the chart data kind per type, and several types share a kind: BOOLEAN reports
        /// integer, and BINARY, TAG, VIRTUAL and CHANGES report string.
        /// </summary>
        private static readonly Dictionary<PropertyType, string> ChartTypeMap = new Dictionary<PropertyType, string>
        {
            { PropertyType.ENUM, "enum" },
            { PropertyType.NUMERIC, "integer" },
            { PropertyType.DECIMAL, "number" },
            { PropertyType.DATETIME, "datetime" },
            { PropertyType.BITMAP, "bitmap" },
            { PropertyType.BOOLEAN, "integer" },
            { PropertyType.SID, "sid" },
            { PropertyType.BINARY, "string" },
            { PropertyType.GUID, "guid" },
            { PropertyType.TAG, "string" },
            { PropertyType.STRING, "string" },
            { PropertyType.VIRTUAL, "string" },
            { PropertyType.CHANGES, "string" }
        };

        [JsonProperty]
        private string displayName;

        /// <summary>
        /// Null when the schema omits it; Visibility then yields the enum's default value.
        /// </summary>
        [JsonProperty]
        internal VisibilityOption? visibility;

        [JsonProperty("isCommon")]
        public bool IsCommon;

        /// <summary>
        /// Null means unset. Filterable then uses IsFilterableType, and the Validate helpers may
        /// fill in or override it.
        /// </summary>
        [JsonProperty]
        internal bool? filterable;

        /// <summary>
        /// Raw type text from JSON; Type parses it through MapType on every read and writes the
        /// enum name back on set.
        /// </summary>
        [JsonProperty("type")]
        private string StrType { get; set; }

        /// <summary>
        /// Orders by Id ignoring case; string.Compare sorts a null Id, or a null property, before
        /// any non-null Id.
        /// </summary>
        public static Comparer<AuditEventProperty> DefaultComparer { get; } = Comparer<AuditEventProperty>.Create((left, right) =>
        {
            return string.Compare(left?.Id, right?.Id, true);
        });

        /// <summary>
        /// Membership is decided by DefaultEqualityComparer, so two properties whose Ids differ
        /// only in case occupy one entry.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        private readonly HashSet<AuditEventProperty> ancestors = new HashSet<AuditEventProperty>(DefaultEqualityComparer);

        /// <summary>
        /// Same Id-based uniqueness as ancestors; neither set is written to JSON.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        private readonly HashSet<AuditEventProperty> children = new HashSet<AuditEventProperty>(DefaultEqualityComparer);

        public int Width { get; set; } = -1;

        public bool EnableObjectSearch { get; set; } = true;

        /// <summary>
        /// Item type of a simple array, set by Initialize; for any other property it keeps the enum
        /// default.
        /// </summary>
        public PropertyType SubType;

        /// <summary>
        /// Null means unset; ShowInDialog then defaults to true for complex types and false for
        /// simple ones.
        /// </summary>
        [JsonProperty]
        internal bool? showInDialog;

        /// <summary>
        /// Property key name in document
        /// </summary>
        public string Id { get; set; }

        [JsonIgnore]
        public string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(displayName))
                {
                    return displayName;
                }

                return Id;
            }
            set { displayName = value; }
        }

        public IDictionary<string, string> Localization { get; set; }

        [JsonIgnore]
        public PropertyType Type
        {
            // Reparsed on each read, so an unknown name reads as OTHER until Initialize rewrites
            // it to STRING.
            get { return MapType(StrType); }
            set { StrType = value.ToString(); }
        }

        [JsonIgnore]
        public string ChartType
        {
            // Only types with an entry in ChartTypeMap have a value; for OBJECT, ARRAY, DYNAMIC or
            // OTHER the dictionary indexer throws KeyNotFoundException.
            get { return ChartTypeMap[Type]; }
        }

        /// <summary>
        /// Contains, only when 'type' is Array. For define inner item type.
        /// Type of subitem in Array.
        /// </summary>
        public string[] SubTypes { get; set; }

        public IDictionary<string, string> Values { get; set; }

        public IDictionary<string, IDictionary<string, string>> ValueLocalization { get; set; }

        [JsonIgnore]
        public bool IsUnique = true;

        [JsonIgnore]
        public VisibilityOption Visibility
        {
            get { return visibility ?? default; }
        }

        [JsonIgnore]
        public bool Viewable
        {
            get { return Visibility != VisibilityOption.Hidden; }
        }

        [JsonIgnore]
        public bool DefaultView
        {
            get { return Visibility == VisibilityOption.Default; }
        }

        [JsonIgnore]
        public bool Filterable
        {
            // Before Validate, an unset option yields the type default, e.g. true for STRING and
            // false for BINARY.
            get { return filterable ?? IsFilterableType(Type); }
        }

        /// <summary>
        /// Contains 1 item or more, only when 'type' is Virtual or Object. 
        /// For define the properties in virtual type or grouping object properties.
        /// </summary>
        public string[] Properties { get; set; }

        public IDictionary<string, string> CellTemplate { get; set; }      // for Virtual Type only, used for bind property to ui

        /// <summary>
        /// Means that Type is Array, but its items are simple types.
        /// </summary>
        [JsonIgnore]
        public bool IsSimpleArray { get; private set; }

        public string ValuesProvider { get; set; }

        [JsonIgnore]
        public bool ShowInDialog
        {
            get { return showInDialog ?? !this.IsSimpleType(); }
        }

        [JsonIgnore]
        internal HashSet<AuditEventProperty> Ancestors
        {
            get { return ancestors; }
        }

        [JsonIgnore]
        internal HashSet<AuditEventProperty> Children
        {
            get { return children; }
        }

        [JsonIgnore]
        internal bool IsRootProperty = true;

        [JsonIgnore]
        internal bool IsValidated { get; private set; }

        [NonSerialized]
        public static readonly IEqualityComparer<AuditEventProperty> DefaultEqualityComparer = new AuditEventPropertyEqualityComparer();

        /// <summary>
        /// Json.NET calls this after populating the object, so the schema checks in Initialize run
        /// inside deserialization and a bad definition makes the deserialize call throw.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            Initialize();
        }

        /// <summary>
        /// For ARRAY, SubTypes must be non-empty, free of exact duplicates, and map to a single
        /// simple type. ["int","long"] both map to NUMERIC and make a simple NUMERIC array.
        /// ["int","string"] throws for mixed items, and ["object"] throws as a non-simple item.
        /// Names that are not types, such as ["userName","domain"], all map to OTHER and become the
        /// Properties of a complex array.
        /// </summary>
        private void Initialize()
        {
            // A missing or unknown type name becomes STRING; setting Type rewrites StrType, so
            // later reads no longer see OTHER.
            if (Type == PropertyType.OTHER)
            {
                Type = PropertyType.STRING;
                return;
            }

            if (Type == PropertyType.ARRAY)
            {
                if (SubTypes == null || SubTypes.Length == 0)
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaMissingOption, new string[] { Id, Type.ToString(), "SubTypes" }));
                }

                // GroupBy uses ordinal, case-sensitive equality, so "Int" and "int" are not
                // duplicates here, though both map to NUMERIC and pass the single-type check
                // below.
                var dupItem = SubTypes.GroupBy(item => item).FirstOrDefault(item => item.Count() > 1);
                if (dupItem != null)
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaDuplicateSubItem, new string[] { dupItem.Key, Id }));
                }

                // The lifted comparison is false when Properties is null. An array's layout comes
                // from SubTypes, so any Properties given in the schema are dropped with a warning
                // and may be refilled below.
                if (Properties?.Count() > 0)
                {
                    LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, new string[] { "Properties", Id });
                    Properties = null;
                }

                // Array only supports single data type
                var dataTypes = SubTypes.Select(MapType).Distinct().ToArray();
                if (dataTypes.Length > 1)
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaInvalidArrayItemMix, new string[] { Id }));
                }
                // Distinct leaves at least one entry because SubTypes was checked non-empty above.
                var dataType = dataTypes[0];
                if (IsSimpleType(dataType))
                {
                    // OTHER means the sub-items are not type names, so they are taken as member
                    // property names and IsSimpleArray stays false.
                    if (dataType == PropertyType.OTHER)
                    {
                        Properties = SubTypes;
                    }
                    else
                    {
                        IsSimpleArray = true;
                        SubType = dataType;
                    }
                }
                else
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaInvalidArrayItem, new string[] { SubTypes[0] }));
                }

                return;
            }

            if (Type == PropertyType.OBJECT)
            {
                if (Properties == null || Properties.Length == 0)
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaMissingOption, new string[] { Id, Type.ToString(), "Properties" }));
                }

                // Same case-sensitive duplicate check as for arrays; for OBJECT, Properties stays
                // as the member list.
                var dupItem = Properties.GroupBy(item => item).FirstOrDefault(item => item.Count() > 1);
                if (dupItem != null)
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorSchemaDuplicateSubItem, new string[] { dupItem.Key, Id }));
                }
            }
        }

        public AuditEventProperty Copy()
        {
            // MemberwiseClone is shallow: the copy shares the ancestors and children sets, the
            // arrays and the dictionaries with the original, so changing one changes the other.
            // Value members such as IsValidated are copied.
            return MemberwiseClone() as AuditEventProperty;
        }

        /// <summary>
        /// Enum.TryParse accepts the member names in any case, and the switch adds aliases such as
        /// int, long, text, uuid and bool. A null or unmatched string yields OTHER.
        /// </summary>
        private static PropertyType MapType(string strType)
        {
            if (Enum.TryParse(strType, true, out PropertyType result))
            {
                return result;
            }

            switch (strType?.ToLower())
            {
                case "enum":
                    return PropertyType.ENUM;
                case "numeric":
                case "int":
                case "number":
                case "long":
                    return PropertyType.NUMERIC;
                case "datetime":
                    return PropertyType.DATETIME;
                case "binary":
                    return PropertyType.BINARY;
                case "bool":
                case "boolean":
                    return PropertyType.BOOLEAN;
                case "bitmap":
                    return PropertyType.BITMAP;
                case "decimal":
                    return PropertyType.DECIMAL;
                case "uuid":
                case "guid":
                    return PropertyType.GUID;
                case "sid":
                    return PropertyType.SID;
                case "tag":
                    return PropertyType.TAG;
                case "object":
                    return PropertyType.OBJECT;
                case "array":
                    return PropertyType.ARRAY;
                case "string":
                case "text":
                    return PropertyType.STRING;
                case "virtual":
                    return PropertyType.VIRTUAL;
                case "dynamic":
                    return PropertyType.DYNAMIC;
                case "changes":
                    return PropertyType.CHANGES;
                default:
                    return PropertyType.OTHER;
            }
        }

        /// <summary>
        /// True for simple types and for arrays whose items share one simple type; objects, complex
        /// arrays, DYNAMIC and CHANGES return false.
        /// </summary>
        public bool IsSimpleProperty()
        {
            return this.IsSimpleType() || IsSimpleArray;
        }

        public bool LikeSimpleArray()
        {
            // Excludes OTHER, which IsSimpleType still counts as simple.
            return this.IsSimpleType() && Type != PropertyType.OTHER;
        }

        public bool IsSimpleType()
        {
            return IsSimpleType(Type);
        }

        public string LocalizedDisplayName(CultureInfo culture)
        {
            // Hands the Localization map and DisplayName, which already falls back to Id, to the
            // GetLocalizedString culture extension.
            return culture.GetLocalizedString(Localization, DisplayName);
        }

        public IDictionary<string, string> LocalizedValues(CultureInfo culture)
        {
            return culture.GetLocalizedStrings(ValueLocalization, Values);
        }

        /// <summary>
        /// IsValidated is set before any branch, so a second call returns at once. DYNAMIC and
        /// CHANGES match no branch and are only marked validated.
        /// </summary>
        public void Validate()
        {
            if (IsValidated)
            {
                return;
            }

            IsValidated = true;

            // Simple types are tested first; BINARY, BITMAP and VIRTUAL count as simple, so their
            // special handling lives in ValidateSimpleType.
            if (this.IsSimpleType())
            {
                ValidateSimpleType();
                return;
            }

            if (Type == PropertyType.OBJECT)
            {
                ValidateObject();
                return;
            }

            if (Type == PropertyType.ARRAY)
            {
                ValidateArray();
            }
        }

        /// <summary>
        /// BINARY forces filterable false and showInDialog true. BITMAP defaults filterable to true
        /// and forces showInDialog false. VIRTUAL turns an explicit true filterable into false and
        /// leaves showInDialog alone. Other simple types default filterable to true and reset any
        /// explicit showInDialog to false. Each overridden explicit value is logged as ignored.
        /// </summary>
        private void ValidateSimpleType()
        {
            if (SubTypes?.Count() > 0)
            {
                LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, nameof(SubTypes), Id);
                SubTypes = null;
            }

            // VIRTUAL keeps Properties, which for it name the properties it is built from.
            if (Properties?.Count() > 0 && Type != PropertyType.VIRTUAL)
            {
                LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, nameof(Properties), Id);
                Properties = null;
            }

            if (Type == PropertyType.BINARY)
            {
                // Any explicit value is reported, even false, because it is replaced
                // unconditionally.
                if (filterable != null)
                {
                    LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, nameof(filterable), Id);
                }
                filterable = false;

                if (showInDialog != null)
                {
                    LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, nameof(showInDialog), Id);
                }
                showInDialog = true;

                return;
            }

            if (Type == PropertyType.BITMAP)
            {
                if (filterable == null)
                {
                    filterable = true;
                }

                if (showInDialog != null)
                {
                    LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, nameof(showInDialog), Id);
                }
                showInDialog = false;

                return;
            }

            if (Type == PropertyType.VIRTUAL)
            {
                // An unset value stays null, and Filterable then falls back to
                // IsFilterableType(VIRTUAL), which is false.
                if (filterable == true)
                {
                    filterable = false;
                    LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, nameof(filterable), Id);
                }

                return;
            }

            // Other types in simple type

            if (filterable == null)
            {
                filterable = true;
            }

            // An unset showInDialog stays null, and ShowInDialog then returns false for a simple
            // type, so both paths end at false.
            if (showInDialog != null)
            {
                LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, nameof(showInDialog), Id);
                showInDialog = false;
            }
        }

        /// <summary>
        /// SubTypes has no meaning for objects and is dropped. showInDialog is forced to true after
        /// any explicit value is logged.
        /// </summary>
        private void ValidateObject()
        {
            if (SubTypes?.Count() > 0)
            {
                LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, nameof(SubTypes), Id);
                SubTypes = null;
            }

            // Objects are never filterable, whether or not the schema sets it.
            if (filterable != null)
            {
                LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, nameof(filterable), Id);
            }
            filterable = false;

            if (showInDialog != null)
            {
                LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, nameof(showInDialog), Id);
            }
            showInDialog = true;
        }

        /// <summary>
        /// An array of one simple type keeps explicit options and defaults both to true. A complex
        /// array turns an explicit filterable into false and leaves an unset one null, where
        /// Filterable still reads false through IsFilterableType(ARRAY). For a complex array,
        /// showInDialog is always forced to true.
        /// </summary>
        private void ValidateArray()
        {
            if (IsSimpleArray)
            {
                if (filterable == null)
                {
                    filterable = true;
                }

                if (showInDialog == null)
                {
                    showInDialog = true;
                }
                return;
            }

            // Complex Array
            if (filterable != null)
            {
                LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, nameof(filterable), Id);
                filterable = false;
            }

            if (showInDialog != null)
            {
                LogHelper.Log(ResourceWrapper.WarnSchemaOptionIgnored, nameof(showInDialog), Id);
            }
            showInDialog = true;
        }

        public static bool IsSimpleType(PropertyType propType)
        {
            return !ComplexTypes.Contains(propType);
        }

        public static bool IsFilterableType(PropertyType propType)
        {
            return !NotFilterableTypes.Contains(propType);
        }

        /// <summary>
        /// Properties are equal when their Ids match ignoring case; the reference check also makes
        /// two nulls equal.
        /// </summary>
        private class AuditEventPropertyEqualityComparer : IEqualityComparer<AuditEventProperty>
        {
            public bool Equals(AuditEventProperty left, AuditEventProperty right)
            {
                if (left == right)
                {
                    return true;
                }

                if (left == null || right == null)
                {
                    return false;
                }

                return string.Equals(left.Id, right.Id, StringComparison.OrdinalIgnoreCase);
            }

            public int GetHashCode(AuditEventProperty obj)
            {
                if (obj == null)
                {
                    return 0;
                }

                // Uses the same OrdinalIgnoreCase comparer as Equals, so Ids that differ only in
                // case hash alike.
                return obj.Id.SafeGetHashCode(StringComparer.OrdinalIgnoreCase);
            }
        }
    }
}
