using Obnevio.AuditAnalytics.ApiConnector;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using Obnevio.AuditAnalytics.ApiClient;
using Obnevio.AuditAnalytics.I18n.Properties;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Configuration profile for a single data source (repository or general), including search catalog connection, index status, and schema settings.
    /// </summary>
    public class DataSourceProfile
    {
        /// <summary>
        /// The version of the profile.
        /// </summary>
        public const int CurrentVersion = 1;

        /// <summary>
        /// Serialization settings for full profile.
        /// </summary>
        public static readonly JsonSerializerSettings FullWriterSettings = new JsonSerializerSettings()
        {
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate,
        };

        /// <summary>
        /// Serialization settings for core profile (excluding transient status).
        /// </summary>
        public static readonly JsonSerializerSettings CoreWriterSettings = new JsonSerializerSettings()
        {
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate,
            ContractResolver = new DynamicContractResolver(nameof(ImporterStatus)), // Exclude ImporterStatus
        };

        /// <summary>
        /// Deserialization settings for core profile.
        /// </summary>
        public static readonly JsonSerializerSettings CoreReaderSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            Converters = new[] { new DataSourceConverter() },
        };

        // For deserialize old configuration files (V0)
        [JsonProperty("SchemaId")]
        private string schemaId;
        /// <summary>
        /// Stored under its own field name so that a separate index catalog survives a save. The
        /// public IndexCatalog is JsonIgnore.
        /// </summary>
        [JsonProperty]
        private CatalogDetails indexCatalog;
        /// <summary>
        /// Lets V0 files carry the flag at profile level. OnDeserialized moves it onto
        /// SearchCatalog.
        /// </summary>
        [JsonProperty]
        [Obsolete("use SearchCatalog.Initialized")]
        private bool? initialized;

        /// <summary>
        /// Parse results cached by GetStartFromDate. They are filled once, when IsRelativeDate is
        /// first set.
        /// </summary>
        private DateTime AbsoluteStartDate;
        private TimeSpan RelativeStartDate;

        /// <summary>
        /// The unique identifier of the data source.
        /// </summary>
        [JsonIgnore]
        public string Id => DataSource?.FullId;

        /// <summary>
        /// The Customer ID associated with this data source.
        /// </summary>
        [JsonIgnore]
        public string CustomerId => DataSource?.CustomerId;

        /// <summary>
        /// The profile version of this profile.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// Indicates whether the data source is in maintenance mode.
        /// </summary>
        public bool InMaintainMode {  get; set; }

        /// <summary>
        /// The data source information.
        /// </summary>
        public ADataSource DataSource { get; set; }

        /// <summary>
        /// The indexing status of the data source.
        /// </summary>
        public DataSourceStatus Status { get; set; }

        /// <summary>
        /// The audit log schema identifier (defaults to "commonSchema" when empty).
        /// </summary>
        [JsonIgnore]
        public string SchemaId
        {
            // Empty or null reads as "commonSchema". Setting an empty value therefore cannot be
            // told apart from never setting it.
            get => string.IsNullOrEmpty(schemaId) ? "commonSchema" : schemaId;
            set => schemaId = value;
        }

        /// <summary>
        /// Whether the old configuration should be updated to a new profile.
        /// </summary>
        [JsonIgnore]
        public bool NeedConvert => SchemaId != "lfs" && DataSource.Type == "Repo";

        /// <summary>
        /// The catalog used for searching.
        /// </summary>
        public CatalogDetails SearchCatalog { get; set; }

        /// <summary>
        /// The catalog used for indexing (can differ from Search during maintenance).
        /// </summary>
        [JsonIgnore]
        public CatalogDetails IndexCatalog {
            get
            {
                // No separate index catalog, so indexing uses the search catalog.
                if (indexCatalog == null)
                {   // null for a just created or a fresh old (V0) catalog
                    return SearchCatalog; 
                }
                else if (!string.IsNullOrEmpty(SearchCatalog?.Catalog) && indexCatalog.Catalog == SearchCatalog?.Catalog)
                {   // same as Search catalog
                    // A getter side effect. When both catalogs name the same catalog, the separate
                    // one is dropped, so it is not saved again, and later reads return
                    // SearchCatalog.
                    indexCatalog = null; // clear reference
                    return SearchCatalog; 
                }              
                else
                {   
                    return indexCatalog;
                }
            }
            set
            {
                indexCatalog = value;
            }
        }
        /// <summary>
        /// Whether the report template has been uploaded to FTS.
        /// </summary>
        public bool ReportUploaded { get; set; }

        /// <summary>
        /// Version of the uploaded report template.
        /// </summary>
        public string ReportVersion { get; set; }

        /// <summary>
        /// Whether to enable queue for search.
        /// </summary>
        public bool EnableQueue { get; set; }

        /// <summary>
        /// Indicates whether the index catalog creation is initialized.
        /// </summary>
        [JsonIgnore]
        public bool Initialized => SearchCatalog?.Initialized ?? false; // null for a just created catalog

        /// <summary>
        /// Whether this is the account's default catalog.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Whether to compress the parsed log files.
        /// </summary>
        public bool CompressParsedLog { get; set; }

        /// <summary>
        /// The folder to store all the parsed log files.
        /// </summary>
        public string OutputFolder { get; set; }

        /// <summary>
        /// The start date for indexing.
        /// </summary>
        public string StartFrom { get; set; }

        /// <summary>
        /// The configuration of retention.
        /// </summary>
        public RetentionOptions Retention { get; set; }

        /// <summary>
        /// The status of the importing process.
        /// </summary>
        public ImporterStatus ImporterStatus { get; set; }

        /// <summary>
        /// set to true indicates use relative date (<see cref="RelativeStartDate"/>)
        /// else use absolute(<see cref="AbsoluteStartDate"/>)
        /// </summary>
        private bool? IsRelativeDate { get; set; }

        /// <summary>
        /// return the date from which the audit log should be indexed.
        /// when <see cref="StartFrom"/> is empty, a start date is derived from the retention or the default configuration;
        /// if the value can not be parsed, an exception is thrown.
        /// </summary>
        public DateTime GetStartFromDate()
        {
            // The oldest imported log's end time is a lower bound on the result, so indexing does
            // not start earlier than what the importer already holds.
            DateTime dateLastArchivedLogFile = DateTime.MinValue;
            if (this.ImporterStatus?.GetOldestLog() is AuditLogFile log)
            {
                dateLastArchivedLogFile = log.EndTimestampUtc.ToLocalTime();
            }

            // StartFrom is parsed only once per instance. Changing StartFrom or Retention
            // afterwards has no effect on this instance.
            if (!IsRelativeDate.HasValue)
            {
                string startFrom = StartFrom;
                if (string.IsNullOrEmpty(startFrom))
                {
                    string start;
                    if (Retention != null)
                    {
                        // LimitationForIndex is divided by 2592000, the number of seconds in 30
                        // days, which turns it into whole months. Integer division truncates.
                        // Example: 7776000 gives 3, so the start is 3 months back. Anything under
                        // 2592000 gives 0, which is now.
                        start = DateTime.Now
                            .AddMonths(-(Retention.LimitationForIndex / RetentionOptions.SecondInAMonth))
                            .ToUniversalTime()
                            .ToString("yyyy-MM-ddTHH:mm:ssZ");
                    }
                    else
                    {
                        // This branch needs DataSource set. Anything that is neither a
                        // GeneralSource nor a RepositorySource fails at the cast.
                        start = StartFromConfig.InitStartFrom((DataSource is GeneralSource || (DataSource as RepositorySource).CloudMode), DataSource.CustomerId);
                    }

                    startFrom = start;

                }

                // An absolute date is tried first. A value that parses as both a date and a
                // TimeSpan is read as a date.
                if (DateTime.TryParse(startFrom, out AbsoluteStartDate))
                {
                    IsRelativeDate = false;
                    LogHelper.Log(ResourceWrapper.DebugGeneralMessage, GetLogAttributes(),
                        $"Audit logs of {DataSource.Id} which archived after {startFrom} will be indexed.");

                }
                else if (TimeSpan.TryParse(startFrom, out RelativeStartDate))
                {
                    // Duration makes the value non-negative, so "-30.00:00:00" and "30.00:00:00"
                    // both mean 30 days back.
                    RelativeStartDate = RelativeStartDate.Duration();
                    IsRelativeDate = true;
                    LogHelper.Log(ResourceWrapper.DebugGeneralMessage, GetLogAttributes(),
                        $"Audit logs of {DataSource.Id} which archived since {RelativeStartDate} ago will be indexed.");
                }
                else
                {
                    // Neither form parsed. IsRelativeDate stays unset, so the next call tries the
                    // parse again and throws again.
                    throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationRepositoryInvalidValueFormat,
                        startFrom, nameof(StartFrom), DataSource.Id, "'yyyy-MM-ddTHH:mm:ssZ' or 'dd.hh:mm:ss'").LogWhenThrow(GetLogAttributes());
                }
            }

            DateTime dateStart = DateTime.MinValue;
            if (IsRelativeDate.Value)
            {
                // Relative starts are measured from the current time on every call, so the result
                // moves forward over time.
                dateStart = DateTime.Now.Subtract(RelativeStartDate);
            }
            else
            {
                dateStart = AbsoluteStartDate;
            }

            // The later of the configured start and the oldest log's end time is returned. Without
            // an importer log, the floor is DateTime.MinValue.
            return dateStart > dateLastArchivedLogFile ? dateStart : dateLastArchivedLogFile;
        }

        /// <summary>
        /// Whether this data source is paused.
        /// </summary>
        public bool IsPaused { get; set; }

        /// <summary>
        /// Whether this data source has been detached.
        /// </summary>
        public bool IsDetached { get; set; }

        /// <summary>
        /// The permissions that grant access to reports.
        /// </summary>
        public Permissions Permissions { get; set; } = new Permissions();

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceProfile"/> class.
        /// </summary>
        public DataSourceProfile() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceProfile"/> class.
        /// </summary>
        public DataSourceProfile(ADataSource dataSource)
        {
            DataSource = dataSource;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceProfile"/> class.
        /// </summary>
        public DataSourceProfile(DataSourceProfile profile)
        {
            // A shallow copy. DataSource, the catalogs, Retention, ImporterStatus and Permissions
            // are shared with the source. InMaintainMode and the cached start date are not copied.
            Version = profile.Version;
            DataSource = profile.DataSource;
            Status = profile.Status;
            SchemaId = profile.SchemaId;
            SearchCatalog = profile.SearchCatalog;
            // Copies the raw field rather than IndexCatalog, which would have returned
            // SearchCatalog when there was no separate catalog.
            indexCatalog = profile.indexCatalog;
            ReportUploaded = profile.ReportUploaded;
            ReportVersion = profile.ReportVersion;
            EnableQueue = profile.EnableQueue;
            IsDefault = profile.IsDefault;
            CompressParsedLog = profile.CompressParsedLog;
            OutputFolder = profile.OutputFolder;
            StartFrom = profile.StartFrom;
            Retention = profile.Retention;
            ImporterStatus = profile.ImporterStatus;
            Permissions = profile.Permissions;
            IsPaused = profile.IsPaused;
            IsDetached = profile.IsDetached;
        }

        /// <summary>
        /// Finish up deserialize work.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // Migrates the V0 flag, then clears it so the obsolete field is not written back. If
            // SearchCatalog is null, the flag is dropped.
            if (initialized.HasValue)
            {
                if (SearchCatalog != null)
                {
                    SearchCatalog.Initialized = initialized.Value;
                }
                initialized = null;
            }
            // no need to restore indexCatalog, it will be handled by its property.
        }

        /// <summary>
        /// Build a log attribute list for this data source and its catalog.
        /// </summary>
        public IDictionary<string, object> GetLogAttributes(bool dataSource = false, bool needCatalog = false)
        {
            // Needs DataSource set. needCatalog also needs SearchCatalog set.
            IDictionary<string, object> attributes = LogHelper.BuildAttributes("customer_id", DataSource.CustomerId);
            if (dataSource)
            {
                attributes.Append("data_source", DataSource.Id);
            }
            if (needCatalog)
            {
                attributes.Append("catalog_id", SearchCatalog.Catalog);
            }
            return attributes;
        }

        /// <summary>
        /// Serializes the profile to a JSON string.
        /// </summary>
        public string ToJson()
        {
            // Uses the core settings, which leave out ImporterStatus, nulls and defaults. The
            // saved JSON therefore carries no import progress.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, CoreWriterSettings);
        }

        /// <summary>
        /// Parses a JSON string into a <see cref="DataSourceProfile"/> object.
        /// </summary>
        public static DataSourceProfile Parse(string content)
        {
            // Uses camel-case names and the data source converter. ImporterStatus comes back only
            // if the text holds it.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<DataSourceProfile>(content, CoreReaderSettings);
        }

        /// <summary>
        /// Resets the profile state (clears index catalog, including status, and progress).
        /// </summary>
        public void Reset()
        {
            // Clears only a separate index catalog. Reads then fall back to SearchCatalog, which
            // is kept.
            IndexCatalog = null;
            ImporterStatus = new ImporterStatus();
        }

        /// <summary>
        /// Create a copied list of the profile.
        /// </summary>
        /// <param name="excludeImporterStatus">Set to true will be faster.</param>
        public DataSourceProfile Clone(bool excludeImporterStatus = false)
        {
            // Like the copy constructor, this shares references with the original. InMaintainMode
            // and the parsed start date are not copied.
            DataSourceProfile profile = new DataSourceProfile()
            {  
                Version = Version,
                DataSource = DataSource,
                Status = Status,
                SchemaId = SchemaId,
                SearchCatalog = SearchCatalog,
                indexCatalog = indexCatalog,
                ReportUploaded = ReportUploaded,
                ReportVersion = ReportVersion,
                EnableQueue = EnableQueue,
                IsDefault = IsDefault,
                CompressParsedLog = CompressParsedLog,
                OutputFolder = OutputFolder,
                StartFrom = StartFrom,
                Retention = Retention,
                Permissions = Permissions,
                IsPaused = IsPaused,
                IsDetached = IsDetached
            };
            if(excludeImporterStatus)
            {
                // Leaves the clone with no ImporterStatus at all, not an empty one. Callers must
                // tolerate null.
                profile.ImporterStatus = null;
            }
            else
            {
                profile.ImporterStatus = ImporterStatus;
            }
            return profile;
        }

    }
}
