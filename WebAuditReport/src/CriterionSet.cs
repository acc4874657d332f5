/*
 * Filter criteria are turned into query text and human-readable summaries, and schema metadata
 * becomes field and event-group models. The two criterion definitions write clauses with "?"
 * placeholders and append the matching values to a shared dictionary named "param1", "param2" and
 * so on, continuing from its current count. CriterionSet keeps at most one Criterion per
 * CriterionType for one DataField and gathers their clauses. DataFieldManager builds one DataField
 * per schema event property, and EventManager sorts the schema's event types before it resolves
 * event groups against them.
 */
using Obnevio.AuditAnalytics.AuditUtils.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace WebAuditReport
{
    /// <summary>
    /// Renders a date-field criterion whose single operand is a serialized Interval.
    /// </summary>
    internal class CriterionDefDateRange : CriterionDef
    {
        public CriterionDefDateRange( CriterionType type, string name ) : base( type, name ) {
        }

        /// <summary>
        /// An operand that Interval.Deserialize cannot read gives the literal "True" and adds no
        /// parameter. An unknown rangeType gives an empty string and also adds nothing. RANGE and
        /// BYAGE emit the same clause and differ only in the times the interval returns.
        /// </summary>
        public override string RenderSQLWithOneOperand( string field, string operand, OverallReportParams param, Dictionary<string, object> queryStringParameters ) {
            var interval = Interval.Deserialize( operand );
            if ( interval == null ) {
                return "True";
            }
            // Parameter names are 1-based and continue from entries already in the shared
            // dictionary. For example, with 3 entries the start becomes "param4" and the end
            // "param5".
            var startIndex = queryStringParameters.Count + 1;
            var endIndex = queryStringParameters.Count + 2;
            var result = string.Empty;
            switch ( interval.dro.rangeType ) {
                case "RANGE":
                    result = string.Format( "{0} >= {1} AND {0} <= {2} ", field, "?", "?" );
                    queryStringParameters.Add( "param" + startIndex.ToString( CultureInfo.InvariantCulture ), interval.GetStartTime( param ).GetIso8601String() );
                    queryStringParameters.Add( "param" + endIndex.ToString( CultureInfo.InvariantCulture ), interval.GetEndTime( param ).GetIso8601String() );
                    break;
                case "BEGINNING":
                    result = string.Format( "{0} >= {1}", field, "?" );
                    queryStringParameters.Add( "param" + startIndex.ToString( CultureInfo.InvariantCulture ), interval.GetStartTime( param ).GetIso8601String() );
                    break;
                case "ENDING":
                    result = string.Format( "{0} <= {1}", field, "?" );
                    // Only one value is added here, so the start index name is used even though
                    // the value is the end time.
                    queryStringParameters.Add( "param" + startIndex.ToString( CultureInfo.InvariantCulture ), interval.GetEndTime( param ).GetIso8601String() );
                    break;
                case "BYAGE":
                    result = string.Format( "{0} >= {1} AND {0} <= {2} ", field, "?", "?" );
                    queryStringParameters.Add( "param" + startIndex.ToString( CultureInfo.InvariantCulture ), interval.GetStartTime( param ).GetIso8601String() );
                    queryStringParameters.Add( "param" + endIndex.ToString( CultureInfo.InvariantCulture ), interval.GetEndTime( param ).GetIso8601String() );
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Unwraps the Operand and renders its raw string through the string overload.
        /// </summary>
        public override string RenderSQLWithOneOperand( string field, Operand operand, OverallReportParams param, Dictionary<string, object> queryStringParameters ) {
            return RenderSQLWithOneOperand( field, operand.val, param, queryStringParameters );
        }

        /// <summary>
        /// Only the first operand is read, and a null or empty operand list gives an empty
        /// description. Times are measured against local DateTime.Now. For example, a RANGE that
        /// starts 21 days ago and lasts 10 days reads "from 3 weeks ago and in 2 weeks".
        /// </summary>
        internal override string GetTrackableQuery( OverallReportParams param, DataFieldType fieldType, params string[] operands ) {
            var op = operands?.FirstOrDefault();
            if ( string.IsNullOrEmpty( op ) ) {
                return string.Empty;
            }
            var interval = Interval.Deserialize( op );
            if ( interval == null ) {
                return string.Empty;
            }
            switch ( interval.dro.rangeType ) {
                case "RANGE":
                    var range = interval.GetEndTime( param ) - interval.GetStartTime( param );
                    return "from " + GetFuzzyDateRange( DateTime.Now - interval.GetStartTime( param ) ) + " ago and in " + GetFuzzyDateRange( range );
                case "BYAGE":
                    range = interval.GetEndTime( param ) - interval.GetStartTime( param );
                    return "in recent " + GetFuzzyDateRange( range );
                case "BEGINNING":
                    // BEGINNING has no end, so the span is measured from the start up to now.
                    range = DateTime.Now - interval.GetStartTime( param );
                    return "in recent " + GetFuzzyDateRange( range );
                case "ENDING":
                    // ENDING reports how long ago the end time was, not a span.
                    range = DateTime.Now - interval.GetEndTime( param );
                    return GetFuzzyDateRange( range ) + " ago";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Rounds up to whole weeks and always uses the plural: 8 days gives "2 weeks", and 1 day
        /// gives "1 weeks".
        /// </summary>
        private static string GetFuzzyDateRange( TimeSpan range ) {
            return string.Format( "{0} weeks", Math.Ceiling( range.TotalDays / 7 ) );
        }
    }

    /// <summary>
    /// Renders bitmask criteria whose operand is a hexadecimal string.
    /// </summary>
    internal class CriterionDefHex : CriterionDef
    {
        public CriterionDefHex( CriterionType type, string name, string op, bool negate )
            : base( type, name, op, negate ) {
        }

        public override string RenderSQLWithOneOperand( string field, string operand, OverallReportParams param, Dictionary<string, object> queryStringParameters ) {
            // The hex text becomes an unsigned 64-bit value written in decimal, so "1F" is stored
            // as "31". Convert.ToUInt64 throws FormatException on non-hex text and
            // OverflowException beyond 64 bits.
            var temp = Convert.ToUInt64( operand, 16 ).ToString();
            queryStringParameters.Add( "param" + ( queryStringParameters.Count + 1 ).ToString( CultureInfo.InvariantCulture ), temp );
            // The CriterionType chosen at construction picks the bit operator. Any type other than
            // these three is logged and thrown as an unsupported-criterion exception.
            switch ( type ) {
                case CriterionType.ALL_ON:
                    return field + " bit-all ?";
                case CriterionType.SOME_ON:
                    return field + " bit-any ?";
                case CriterionType.ALL_OFF:
                    return field + " bit-none ?";
                default:
                    throw LogHelper.LogWhenThrow(
                        AuditResourceHelper.CreateException(
                            Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper.WarnValidationUnsupportedCriterionType,
                            false,
                            type.ToString() ) );
            }
        }

        /// <summary>
        /// Unwraps the Operand and delegates to the string overload.
        /// </summary>
        public override string RenderSQLWithOneOperand( string field, Operand operand, OverallReportParams param, Dictionary<string, object> queryStringParameters ) {
            return RenderSQLWithOneOperand( field, operand.val, param, queryStringParameters );
        }
    }

    /// <summary>
    /// Collects every criterion applied to one DataField, with one entry per CriterionType.
    /// </summary>
    internal class CriterionSet
    {
        public DataField DataField { get; }
        /// <summary>
        /// Builds a new array on each read, in the dictionary's enumeration order.
        /// </summary>
        public Criterion[] Criterias => m_crit.Values.ToArray();

        readonly Dictionary<CriterionType, Criterion> m_crit = new Dictionary<CriterionType, Criterion>();

        public CriterionSet( DataField df ) {
            DataField = df;
        }

        public string FieldName => DataField.Name;
        public string FieldID => DataField.FieldID;
        public DataFieldType FieldType => DataField.GetDisplayType();

        /// <summary>
        /// The first value for a type creates a Criterion bound to the field's ID. Later values for
        /// the same type reach that same Criterion through AddOperand rather than creating a second
        /// one.
        /// </summary>
        internal void AddOrUpdate( CriterionType ct, string value ) {
            Criterion crit;
            if ( !m_crit.TryGetValue( ct, out crit ) ) {
                crit = new Criterion( ct, DataField.FieldID );
                Add( crit );
            }
            // Update the value
            crit.AddOperand( new Operand( value ) );
        }

        /// <summary>
        /// The indexer overwrites any existing entry, so a repeated type never throws a
        /// duplicate-key exception.
        /// </summary>
        private void Add( Criterion criterion ) {
            m_crit[criterion.CriterionType] = criterion;
        }

        /// <summary>
        /// Each criterion receives the field ID as its where argument. It also receives the display
        /// filter's type, or UNKNOWN when the field has no display filter. The Select is deferred,
        /// so anything the criteria add to queryStringParameters is added only when the result is
        /// enumerated, and again on every enumeration. Empty clauses are dropped.
        /// </summary>
        public IEnumerable<string> GetSqlClause( OverallReportParams param, Dictionary<string, object> queryStringParameters ) {
            var whereArg = DataField.GetWhereArgument();
            var type = DataField.DisplayFilter != null ? DataField.DisplayFilter.type : DisplayFilterType.UNKNOWN;
            return m_crit.Values.Select( crit => crit.GetSqlClause( type, param, queryStringParameters, whereArg ) ).Where( item => !string.IsNullOrEmpty( item ) );
        }

        /// <summary>
        /// Joins each criterion's description with ", ". Empty descriptions are not filtered out
        /// here, unlike in GetSqlClause.
        /// </summary>
        internal string GetTrackableQuery( OverallReportParams param ) {
            return string.Join( ", ", m_crit.Values.Select( item => item.GetTrackableQuery( param, FieldType ) ) );
        }
    }

    /// <summary>
    /// Describes one queryable field. The public fields serialize with Newtonsoft.Json. The two
    /// display filters have private setters, so Json.NET does not fill them by default and only the
    /// constructors and Copy set them.
    /// </summary>
    public class DataField
    {
        [JsonProperty( "fieldId" )]
        public string FieldID;
        public string Name;
        public VisibilityOption Visibility;
        public bool constrainable;
        public DataFieldType type;
        public bool showInDlg;
        public IDictionary<string, string> cellTemplate;
        public string[] properties;
        public DataFieldType? subType;
        /// <summary>
        /// Returns a new comparer on each read that orders fields by Name.
        /// </summary>
        public static Comparer<DataField> DefaultComparer { get => Comparer<DataField>.Create( CompareDataField ); }

        internal IDisplayFilter DisplayFilter { get; private set; }
        internal IDisplayFilter MultiValueDisplayFilter { get; private set; }
        public IDictionary<string, string> Localization { get; set; }

        /// <summary>
        /// Computed from FieldID on every read, with no setter. It gives an empty array when
        /// FieldID is null or empty.
        /// </summary>
        [JsonProperty( "searchProperties" )]
        public string[] SearchProperties {
            get {
                if ( !string.IsNullOrEmpty( FieldID ) ) {
                    return SearchHelper.GetTemplateProperty( FieldID ).ToArray();
                }
                return new string[] { };
            }
        }

        public string GetLocalizedName( CultureInfo culture ) {
            return culture.GetLocalizedString( Localization, Name );
        }

        /// <summary>
        /// Used by CriterionSet.GetSqlClause as the where argument; it is simply the field ID.
        /// </summary>
        public string GetWhereArgument() {
            return FieldID;
        }

        /// <summary>
        /// Leaves both display filters null; Copy builds on this constructor.
        /// </summary>
        public DataField() {
        }

        /// <summary>
        /// Maps the schema property type and optional element type to DataFieldType, and defaults
        /// Name to the title-cased FieldID. It then chooses a display filter, either from the types
        /// or from the type name passed in displayFilter.
        /// </summary>
        public DataField( PropertyType type, PropertyType? subType, string id, string name, VisibilityOption visibility, bool constrainable,
            string displayFilter ) {
            // Set first for every field; cleared below when the field is a typed array.
            MultiValueDisplayFilter = new ArrayDisplayFilter( type );
            this.type = GetDataFieldType( type );
            if ( subType.HasValue ) {
                this.subType = GetDataFieldType( subType.Value );
            }
            FieldID = id;
            Name = name;
            if ( string.IsNullOrEmpty( Name ) ) {
                Name = FieldID.ToTitle();
            }
            Visibility = visibility;
            this.constrainable = constrainable;
            if ( string.IsNullOrEmpty( displayFilter ) ) {
                // The subType used here is the PropertyType parameter, which shadows the field. A
                // typed array filters on its element type and has no separate multi-value filter.
                if ( this.type == DataFieldType.ARRAY && this.subType.HasValue ) {
                    DisplayFilter = new ArrayDisplayFilter( subType.Value );
                    MultiValueDisplayFilter = null;
                } else {
                    // Qualified with the namespace because the DisplayFilter property hides the
                    // class name. It receives the original PropertyType, not the mapped
                    // DataFieldType.
                    DisplayFilter = WebAuditReport.DisplayFilter.GetFilter( type );
                }
            } else {
                // Type.GetType resolves only types it can find by this name, and an unresolved
                // name throws ArgumentException. If the created instance does not implement
                // IDisplayFilter, the "as" cast leaves DisplayFilter null, and GetSqlClause then
                // treats the field as UNKNOWN.
                var t = Type.GetType( displayFilter );
                if ( t == null ) {
                    throw new ArgumentException( string.Format( Resources.LocalizeStrings.STR_EXCEPTION_FILTER_NOT_DEFINED, displayFilter ),
                        nameof( displayFilter ) );
                }
                DisplayFilter = Activator.CreateInstance( t ) as IDisplayFilter;
            }
        }

        /// <summary>
        /// Builds a child field for one customized key under a parent, such as parent "details"
        /// with key "size" giving "details.size". Name and filter are resolved with the current
        /// culture at construction time. The type string match is case-sensitive except for the
        /// spellings listed, so "Int" falls through to STRING.
        /// </summary>
        private DataField( DataField parent, KeyCustomization keyCustomization ) {
            FieldID = $"{parent.FieldID}.{keyCustomization.Key}";
            Name = keyCustomization.GetLocalizedName( CultureInfo.CurrentCulture );
            DisplayFilter = new DynamicDisplayFilter( keyCustomization.GetCustomized( CultureInfo.CurrentCulture ) );
            switch ( keyCustomization.Type ) {
                case "string":
                    type = DataFieldType.STRING;
                    break;
                case "int":
                case "integer":
                case "double":
                    type = DataFieldType.NUMERIC;
                    break;
                case "datetime":
                case "timestamp":
                    type = DataFieldType.DATETIME;
                    break;
                case "UUID":
                case "uuid":
                case "GUID":
                case "guid":
                    type = DataFieldType.UUID;
                    break;
                case "binary":
                    type = DataFieldType.BINARY;
                    break;
                case "bool":
                case "boolean":
                    type = DataFieldType.BOOLEAN;
                    break;
                case "enum":
                    type = DataFieldType.ENUM;
                    break;
                case "bitmap":
                    type = DataFieldType.BINFLAGS;
                    break;
                case "sid":
                    type = DataFieldType.SID;
                    break;
                default:
                    type = DataFieldType.STRING;
                    break;
            }
            // Binary children cannot be constrained, and expandable keys are shown only in the
            // advanced view.
            constrainable = type != DataFieldType.BINARY;
            Visibility = keyCustomization.Expandable ? VisibilityOption.Advanced : VisibilityOption.Basic;
        }

        /// <summary>
        /// Deferred: each enumeration builds new DataField instances, and a null keys sequence
        /// throws ArgumentNullException.
        /// </summary>
        public static IEnumerable<DataField> GetCustomizedFields( DataField parent, IEnumerable<KeyCustomization> keys ) {
            return keys.Select( key => new DataField( parent, key ) );
        }

        /// <summary>
        /// A shallow copy: cellTemplate, properties, Localization and both display filters stay
        /// shared with the source. SearchProperties needs no copy because it is recomputed from
        /// FieldID.
        /// </summary>
        public DataField Copy() {
            return new DataField {
                FieldID = this.FieldID,
                Name = this.Name,
                Visibility = this.Visibility,
                constrainable = this.constrainable,
                type = this.type,
                showInDlg = this.showInDlg,
                cellTemplate = this.cellTemplate,
                properties = this.properties,
                Localization = this.Localization,
                subType = this.subType,
                DisplayFilter = this.DisplayFilter,
                MultiValueDisplayFilter = this.MultiValueDisplayFilter
            };
        }

        /// <summary>
        /// For a typed array it reports the element type, so an ARRAY of NUMERIC reports NUMERIC.
        /// An ARRAY without a subType stays ARRAY.
        /// </summary>
        public DataFieldType GetDisplayType() {
            if ( type == DataFieldType.ARRAY && subType.HasValue ) {
                return subType.Value;
            }
            return type;
        }

        /// <summary>
        /// Two fields are equal when their FieldID strings match with ordinal, case-sensitive
        /// comparison. FindFromID, by contrast, ignores case.
        /// </summary>
        public static readonly IEqualityComparer<DataField> EqualityComparer = new DefaultEqualityComparer();

        private class DefaultEqualityComparer : IEqualityComparer<DataField>
        {
            public bool Equals( DataField x, DataField y ) {
                if ( ReferenceEquals( x, y ) ) {
                    return true;
                }
                if ( x == null || y == null ) {
                    return false;
                }
                return x.FieldID == y.FieldID;
            }

            public int GetHashCode( DataField obj ) {
                if ( obj == null ) {
                    return -1;
                }
                return obj.FieldID.GetHashCode();
            }
        }

        /// <summary>
        /// INT32 and INT64 both become NUMERIC, and any type not listed becomes STRING.
        /// </summary>
        public static DataFieldType GetDataFieldType( Obnevio.AuditAnalytics.ProfileManager.Models.PropertyType fieldType ) {
            switch ( fieldType ) {
                case Obnevio.AuditAnalytics.ProfileManager.Models.PropertyType.ENUM:
                    return DataFieldType.ENUM;
                case PropertyType.INT32:
                    return DataFieldType.NUMERIC;
                case PropertyType.INT64:
                    return DataFieldType.NUMERIC;
                case PropertyType.DATETIME:
                    return DataFieldType.DATETIME;
                case PropertyType.BITMAP:
                    return DataFieldType.BINFLAGS;
                case PropertyType.BOOLEAN:
                    return DataFieldType.BOOLEAN;
                case PropertyType.SID:
                    return DataFieldType.SID;
                case PropertyType.BINARY:
                    return DataFieldType.BINARY;
                case PropertyType.UUID:
                    return DataFieldType.UUID;
                case PropertyType.TAG:
                    return DataFieldType.TAG;
                case PropertyType.ARRAY:
                    return DataFieldType.ARRAY;
                case PropertyType.OBJECT:
                    return DataFieldType.OBJECT;
                case PropertyType.VIRTUAL:
                    return DataFieldType.VIRTUAL;
                case PropertyType.DYNAMIC:
                    return DataFieldType.DYNAMIC;
                case PropertyType.CHANGES:
                    return DataFieldType.CHANGES;
                default:
                    return DataFieldType.STRING;
            }
        }

        /// <summary>
        /// Nulls sort before any field, and names compare case-insensitively under the current
        /// culture.
        /// </summary>
        private static int CompareDataField( DataField l, DataField r ) {
            if ( ReferenceEquals( l, r ) ) {
                return 0;
            }
            if ( l == null ) {
                return -1;
            }
            if ( r == null ) {
                return 1;
            }
            return string.Compare( l.Name, r.Name, true );
        }
    }

    /// <summary>
    /// Holds one DataField per schema event property, in schema order.
    /// </summary>
    internal class DataFieldManager
    {
        public DataField[] Fields { get; }

        public DataFieldManager( AuditSchema schema ) {
            Fields = schema.EventProperties.Select( ConvertToDataField ).ToArray();
        }

        /// <summary>
        /// An element type is passed only for simple arrays, so other arrays keep type ARRAY with
        /// no subType. Filterable becomes constrainable, and ValuesProvider is used as the display
        /// filter type name. The initializer's values are set after the constructor has run.
        /// </summary>
        public static DataField ConvertToDataField( AuditEventProperty df ) {
            PropertyType? subType = null;
            if ( df.IsSimpleArray ) {
                subType = df.SubType;
            }
            return new DataField( df.Type, subType, df.Id, df.DisplayName, df.Visibility, df.Filterable, df.ValuesProvider ) {
                showInDlg = df.ShowInDialog,
                cellTemplate = df.CellTemplate,
                properties = df.Properties,
                Localization = df.Localization
            };
        }

        /// <summary>
        /// When the helper flags the ID as a child of a change entry, it is reduced to "change."
        /// plus the known last segment. For example, an ID ending ".oldValue" becomes
        /// "change.oldValue". Other IDs are searched unchanged, case-insensitively, and the first
        /// match or null is returned.
        /// </summary>
        public DataField FindFromID( string id ) {
            if ( HardCoded.IsChangesChildProperty( id ) ) {
                switch ( id.Split( '.' ).Last() ) {
                    case "name":
                        id = "change.name";
                        break;
                    case "oldValue":
                        id = "change.oldValue";
                        break;
                    case "newValue":
                        id = "change.newValue";
                        break;
                    case "value":
                        id = "change.value";
                        break;
                    default:
                        break;
                }
            }
            return Array.Find( Fields, df => df.FieldID.Equals( id, StringComparison.OrdinalIgnoreCase ) );
        }
    }

    /// <summary>
    /// An event-type tag extended with the resolved AuditEventType objects it names.
    /// </summary>
    [Serializable]
    internal class EventGroup : AuditEventTypeTag
    {
        public AuditEventType[] Events { get; }

        /// <summary>
        /// Leaves Events null.
        /// </summary>
        public EventGroup() {
        }

        /// <summary>
        /// A null event sequence becomes an empty array.
        /// </summary>
        public EventGroup( AuditEventTypeTag source, IEnumerable<AuditEventType> events ) : base( source ) {
            Events = events?.ToArray() ?? new AuditEventType[0];
        }

        /// <summary>
        /// Keeps EventNames aligned with Events, taken from the same sequence; the sequence is
        /// enumerated twice.
        /// </summary>
        public EventGroup( string id, string name, IEnumerable<AuditEventType> events ) {
            TagName = id;
            DisplayName = name;
            if ( events == null ) {
                EventNames = new string[0];
                Events = new AuditEventType[0];
                return;
            }
            EventNames = events.Select( e => e.EventName ).ToArray();
            Events = events.ToArray();
        }

        /// <summary>
        /// Creates a named group with no event names and no events.
        /// </summary>
        public EventGroup( string id, string name, IEnumerable<DataField> columns ) {
            TagName = id;
            DisplayName = name;
            EventNames = new string[0];
            Events = new AuditEventType[0];
        }

        public string GetLocalizedName( CultureInfo culture ) {
            return culture.GetLocalizedString( Localization, DisplayName );
        }

        /// <summary>
        /// Matches event names by ordinal, case-sensitive comparison and returns null when none
        /// match.
        /// </summary>
        public AuditEventType FindEvent( string et ) {
            return Array.Find( Events, eo => string.Equals( et, eo.EventName ) );
        }
    }

    internal class EventManager
    {
        public readonly AuditEventType[] Events;
        public readonly EventGroup[] Groups;

        /// <summary>
        /// Event types are copied and sorted with AuditEventType.DefaultComparer. Schema groups are
        /// resolved against them, or, when the schema has none, a single "All" group holds every
        /// event. Without event types, Events stays null and "All" is empty.
        /// </summary>
        public EventManager( AuditSchema schema ) {
            if ( schema.EventTypes != null ) {
                Events = schema.EventTypes
                    .Select( e => new AuditEventType( e ) )
                    .OrderBy( et => et, AuditEventType.DefaultComparer )
                    .ToArray();
                // A null EventGroups array makes the lifted comparison false, so it takes the
                // "All" branch.
                if ( schema.EventGroups?.Length > 0 ) {
                    Groups = schema.EventGroups?.Select( g => ConvertToEventGroup( schema, g ) ).ToArray();
                } else {
                    Groups = new[] { new EventGroup( "All", "All", Events ) };
                }
            } else {
                Groups = new[] { new EventGroup( "All", "All", new AuditEventType[0] ) };
            }
        }

        /// <summary>
        /// Must run after Events is assigned. The join keeps the order of the group's EventNames
        /// and drops names with no matching event. For example, names ["b","x","a"] against events
        /// a and b give [b, a].
        /// </summary>
        private EventGroup ConvertToEventGroup( AuditSchema schema, AuditEventTypeTag g ) {
            var events = g.EventNames.Join( Events, en => en, e => e.EventName, ( _, e ) => e ).ToArray();
            return new EventGroup( g, events );
        }
    }
}
