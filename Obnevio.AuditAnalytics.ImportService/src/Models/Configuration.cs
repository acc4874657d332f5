/*
 * Holds the import service's settings, which are read from a JSON file with Newtonsoft.Json and
 * can be written back to it. Load reads the given file if it exists, and otherwise copies and
 * reads a default Config.json. It then deserializes through the shared serializer, runs Adjust,
 * records the path, sets up the FTS index server's global setting and publishes the result in the
 * static Instance. Most settings pair a private JSON field with an ignored public property whose
 * getter supplies a default or clamps the value, and several getters write that value back so a
 * later Save persists it. CustomerFilters decides whether a customer id passes its include and
 * exclude lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Newtonsoft.Json;
using Obnevio.AuditAnalytics.MessageUtil;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.I18n.Properties;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    /// <summary>
    /// JSON reads and writes the private fields marked JsonProperty and the public properties not
    /// marked JsonIgnore; the JsonIgnore properties are views over those fields that apply
    /// defaults.
    /// </summary>
    public class Configuration
    {
        public const string LfModuleName = "Audit Import Service";

        public const string DefaultFtsTemplateId = "AuditRecords";

        /// <summary>
        /// The default folder path that the configuration, schema, temporary files will be stored.
        /// </summary>
        public static readonly string DefaultConfigFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Obnevio\AuditAnalytics");

        /// <summary>
        /// Serializer that will use to save configuration to file.
        /// </summary>
        private static JsonSerializer Serializer { get; } = new JsonSerializer
        {
            DefaultValueHandling = DefaultValueHandling.Ignore,
            Formatting = Formatting.Indented,
        };

        /// <summary>
        /// An array of file paths to schema settings that users specified.
        /// </summary>
        [JsonProperty("SchemaPaths")]
        private string[] schemaPaths = new string[0];

        /// <summary>
        /// The path of the configuration file, it will be set after the configuration has been loaded.
        /// </summary>
        [JsonIgnore]
        public string ConfigFilePath { get; private set; }

        [JsonIgnore]
        public string ConfigFolder { get; set; }

        /// <summary>
        /// Set by Load to the configuration it most recently loaded, and null until Load succeeds
        /// once.
        /// </summary>
        public static Configuration Instance { get; set; }

        /// <summary>
        /// Indicate Import Service is running in cloud.
        /// </summary>
        [JsonProperty("CloudMode")]
        public bool CloudMode { get; private set; }

        public string? ReportStore { get; set; } = "DynamoDB";

        public bool LoadFromDynamoDb { get; set; }

        public bool LockWithConsul { get; set; }

        /// <summary>
        /// The field is nullable so that a key absent from the file can be told apart from an
        /// explicit false; absent or null reads as true.
        /// </summary>
        [JsonProperty("AutoClearGeneralDataSource")]
        private bool? autoClearGeneralDataSource;
        [JsonIgnore]
        public bool AutoClearGeneralDataSource
        {
            get => autoClearGeneralDataSource ?? true;
            set => autoClearGeneralDataSource = value;
        }


        /// <summary>
        /// Same tri-state pattern as AutoClearGeneralDataSource: no value in the file means true.
        /// </summary>
        [JsonProperty("EnforceGlobalFtsSettings")]
        private bool? enforceGlobalFtsSettings;
        [JsonIgnore]
        public bool EnforceGlobalFtsSettings
        {
            get => enforceGlobalFtsSettings ?? true;
            set => enforceGlobalFtsSettings = value;
        }

        [JsonProperty("TemporaryFolder")]
        private string? temporaryFolder;
        [JsonIgnore]
        public string TempFolder
        {
            get
            {
                // A null or empty value is replaced with a folder named AuditAnalytics under the
                // user's temp path and stored in the field, so a Save after this read writes that
                // machine-specific path into the file.
                if (string.IsNullOrEmpty(temporaryFolder))
                {
                    temporaryFolder = Path.Combine(Path.GetTempPath(), "AuditAnalytics");
                }
                return temporaryFolder;
            }
            set => temporaryFolder = value;
        }

        public bool KeepAuditLog { get; set; }

        /// <summary>
        /// Stored in seconds, the unit used in the JSON file.
        /// </summary>
        [JsonProperty("CacheExpireTime")]
        internal double cacheExpireTime;
        [JsonIgnore]
        public TimeSpan CacheExpireTime
        {
            get
            {
                // Any value under one second, including the unset 0, becomes 900 seconds (15
                // minutes); for example 0.5 becomes 900.
                if (cacheExpireTime < 1)
                {
                    cacheExpireTime = 900L;
                }
                return TimeSpan.FromSeconds(cacheExpireTime);
            }
            set => cacheExpireTime = value.TotalSeconds;
        }

        /// <summary>
        /// Stored in minutes in the file but exposed in milliseconds; the setter converts back, so
        /// setting 60000 stores 1.0.
        /// </summary>
        [JsonProperty("ScheduleInterval")]
        internal double scheduleInterval;
        [JsonIgnore]
        public int ScheduleInterval
        {
            get
            {
                // Zero or negative means unset and becomes 5 minutes, which is returned as 300000
                // ms.
                if (scheduleInterval <= 0)
                {
                    scheduleInterval = 5;
                }
                // Positive values up to 0.1 minute are raised to 0.1, so 0.05 is returned as 6000
                // ms.
                if (scheduleInterval <= 0.1)
                {
                    scheduleInterval = 0.1;
                }
                // Convert.ToInt32 rounds the millisecond value and throws OverflowException above
                // int.MaxValue ms (about 35791 minutes).
                return Convert.ToInt32(TimeSpan.FromMinutes(scheduleInterval).TotalMilliseconds);
            }
            set => scheduleInterval = TimeSpan.FromMilliseconds(value).TotalMinutes;
        }

        [JsonProperty("MaxStatusLogNumber")]
        private int maxStatusLogNumber;
        [JsonIgnore]
        public int MaxStatusLogNumber
        {
            get
            {
                // An unset or non-positive value becomes 10 in cloud mode and int.MaxValue
                // otherwise. CloudMode is read when this happens, and the result is stored, so
                // later changes to CloudMode do not alter it.
                if (maxStatusLogNumber <= 0)
                {
                    maxStatusLogNumber = CloudMode ? 10 : int.MaxValue;
                }
                else if (maxStatusLogNumber < 5)
                {
                    maxStatusLogNumber = 5;
                }
                return maxStatusLogNumber;
            }
            set => maxStatusLogNumber = value;
        }

        [JsonProperty("MaxThreadCount")]
        private int maxThreadCount;
        [JsonIgnore]
        public int MaxThreadCount
        {
            get
            {
                // Zero or negative becomes 1, so at least one thread is always reported.
                if (maxThreadCount < 1)
                {
                    maxThreadCount = 1;
                }
                return maxThreadCount;
            }
            set => maxThreadCount = value;
        }

        public bool DisableAutoCorrect { get; set; }

        /// <summary>
        /// Setting of auto correction on parsed audit records missing with some property. Default is true.
        /// </summary>
        [JsonIgnore]
        public bool AutoCorrect => !DisableAutoCorrect;

        /// <summary>
        /// Setting of do stress test instead prepare audit data from repository.
        /// </summary>
        public bool StressTest { get; set; }

        /// <summary>
        /// The default start position is used to assist with census should number of page be 0 (in some case).
        /// It could be aware time "2019-07-19T17:00:00Z" or timespan in the format "dd.hh:mm" relative to the current time.
        /// </summary>
        [JsonProperty("DefaultStartFrom")]
        private string? defaultStartFrom;
        /// <summary>
        /// Makes the format check run only on the first read that sees a non-empty value; later
        /// reads return the value unchecked, even after the setter changes it.
        /// </summary>
        private bool startFromReported;
        [JsonIgnore]
        public string? DefaultStartFrom
        {
            get
            {
                if (!string.IsNullOrEmpty(defaultStartFrom) && !startFromReported)
                {
                    startFromReported = true;
                    // Accepts anything DateTime.TryParse or TimeSpan.TryParse accepts under the
                    // current culture; anything else is logged and thrown as a configuration
                    // format error.
                    if (!DateTime.TryParse(defaultStartFrom, out _) && !TimeSpan.TryParse(defaultStartFrom, out _))
                    {
                        throw LogHelper.LogWhenThrow(
                            AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationInvalidValueFormat, defaultStartFrom, "DefaultStartFrom", "'yyyy-MM-ddTHH:mm:ssZ' or 'dd.hh:mm:ss'"),
                            null);
                    }
                }
                return defaultStartFrom;
            }
            set => defaultStartFrom = value;
        }

        [JsonProperty("IndexFullLogFor")]
        private string[]? indexFullLogFor;
        [JsonIgnore]
        public string[] IndexFullLogFor
        {
            // A missing list yields a new empty array on every read, so changes to that array are
            // not kept.
            get => indexFullLogFor ?? new string[0];
            set => indexFullLogFor = value;
        }

        [JsonIgnore]
        public string[] SchemaPaths
        {
            get
            {
                // When the file gives no schema paths, the default is Schemas.json in the current
                // working directory, resolved when first read and then stored. There is no setter,
                // so only the JSON can supply other paths.
                if (schemaPaths == null || schemaPaths.Length == 0)
                {
                    schemaPaths = new[] { Path.Combine(Environment.CurrentDirectory, "Schemas.json") };
                }
                return schemaPaths;
            }
        }

        [JsonProperty]
        public string AppSpecFolder { get; set; }

        [JsonProperty("CorrectionBatchSize")]
        private int correctionBatchSize;
        [JsonIgnore]
        public int CorrectionBatchSize
        {
            get
            {
                // Only negative values become 5; an explicit 0 is kept and returned as 0.
                if (correctionBatchSize < 0)
                {
                    correctionBatchSize = 5;
                }
                return correctionBatchSize;
            }
            set => correctionBatchSize = value;
        }

        [JsonProperty("ImportStatusReportCapacity")]
        private int importStatusReportCapacity;
        [JsonIgnore]
        public int ImportStatusReportCapacity
        {
            get
            {
                // Values below 1 become 10.
                if (importStatusReportCapacity < 1)
                {
                    importStatusReportCapacity = 10;
                }
                return importStatusReportCapacity;
            }
            set => importStatusReportCapacity = value;
        }

        [JsonProperty("ImportStatusReportInterval")]
        private int importStatusReportInterval;
        [JsonIgnore]
        public int ImportStatusReportInterval
        {
            get
            {
                // Values below 1 become 30.
                if (importStatusReportInterval < 1)
                {
                    importStatusReportInterval = 30;
                }
                return importStatusReportInterval;
            }
            set => importStatusReportInterval = value;
        }

        [JsonProperty("ProfileCacheTime")]
        private int profileCacheTime;
        [JsonIgnore]
        public int ProfileCacheTime
        {
            get
            {
                // Anything under 15 becomes 30, so 14 returns 30 while 15 is kept.
                if (profileCacheTime < 15)
                {
                    profileCacheTime = 30;
                }
                return profileCacheTime;
            }
            set => profileCacheTime = value;
        }

        /// <summary>
        /// Flag indicating whether to expose metrics to Prometheus.
        /// </summary>
        public bool UsePrometheus { get; set; }

        [JsonProperty("Fts")]
        private FtsOptions? Fts;

        /// <summary>
        /// When no Fts section was loaded, each read builds a new FtsOptions with CloudMode copied
        /// and does not store it. Each such read therefore gets its own instance, and changes made
        /// through it are not kept or saved.
        /// </summary>
        [JsonIgnore]
        public FtsOptions EffectiveFts
        {
            get
            {
                FtsOptions fts = Fts;
                if (fts == null)
                {
                    fts = new FtsOptions();
                    fts.CloudMode = CloudMode;
                }
                return fts;
            }
            set => Fts = value;
        }

        [JsonProperty("AuditConfig")]
        private AuditConfig? auditConfig;

        /// <summary>
        /// As with the other section properties below, a missing section yields a fresh default
        /// object on each read. That object is not stored, so changes to it are not saved.
        /// </summary>
        [JsonIgnore]
        public AuditConfig AuditConfig
        {
            get => auditConfig ?? new AuditConfig();
            set => auditConfig = value;
        }

        [JsonProperty("PerRepoAuditConfig")]
        private RepoAuditConfig[]? perRepoAuditConfig;

        [JsonIgnore]
        public RepoAuditConfig[] RepoAuditConfig
        {
            // Array.Empty returns one shared empty array, so callers get the same instance each
            // time the section is missing.
            get => perRepoAuditConfig ?? Array.Empty<RepoAuditConfig>();
            set => perRepoAuditConfig = value;
        }

        [JsonProperty("Health")]
        private HealthOptions? health;

        [JsonIgnore]
        public HealthOptions Health
        {
            get => health ?? new HealthOptions();
            set => health = value;
        }

        [JsonProperty("CustomerFilter")]
        private CustomerFilters? customerFilter;

        [JsonIgnore]
        public CustomerFilters CustomerFilter
        {
            get => customerFilter ?? new CustomerFilters();
            set => customerFilter = value;
        }

        [JsonProperty("CatalogRetrieveConfig")]
        private CatalogRetrieveConfig? catalogRetrieveConfig;

        [JsonIgnore]
        public CatalogRetrieveConfig CatalogRetrieveConfig
        {
            get => catalogRetrieveConfig ?? new CatalogRetrieveConfig();
            set => catalogRetrieveConfig = value;
        }

        [JsonProperty("DataRetention")]
        private RetentionOptions? dataRetention;

        [JsonIgnore]
        public RetentionOptions DataRetention
        {
            get => dataRetention ?? new RetentionOptions();
            set => dataRetention = value;
        }

        [JsonProperty("SchemaMigration")]
        private MigrationSettings? schemaMigration;

        [JsonIgnore]
        internal MigrationSettings SchemaMigration
        {
            get => schemaMigration ?? new MigrationSettings();
            set => schemaMigration = value;
        }

        /// <summary>
        /// Read-only aliases over other settings, kept out of the JSON; the Fts ones go through
        /// EffectiveFts and the Health ones through Health.
        /// </summary>
        [JsonIgnore]
        public bool KeepFile => KeepAuditLog;

        [JsonIgnore]
        public string[] CustomersIndexFullLog => IndexFullLogFor;

        [JsonIgnore]
        public string FtsServer => EffectiveFts.IndexServer.Host;

        [JsonIgnore]
        public int FtsPort => EffectiveFts.IndexServer.Port;

        [JsonIgnore]
        public int FtsApiVersion => EffectiveFts.IndexServer.ApiVersion;

        [JsonIgnore]
        public string FtsSupervisor => EffectiveFts.Supervisor.Host;

        [JsonIgnore]
        public int FtsSupervisorPort => EffectiveFts.Supervisor.Port;

        [JsonIgnore]
        public int BatchSize => EffectiveFts.BatchSize;

        [JsonIgnore]
        public double CatalogDelay => EffectiveFts.CatalogDelay;

        [JsonIgnore]
        public string CatalogPrefix => EffectiveFts.CatalogPrefix;

        [JsonIgnore]
        public string CatalogFolder => EffectiveFts.CatalogFolder;

        [JsonIgnore]
        public int HealthMaxRepoContinueFailure => Health.MaxRepoContinueFailure;

        [JsonIgnore]
        public TimeSpan HealthMaxRepoFailureTime => Health.MaxRepoFailureTime;

        /// <summary>
        /// Run by LoadFromFile inside its try block, so a CatalogRetrieveConfig validation failure
        /// is reported as an invalid configuration file. Returns this so it can be chained.
        /// </summary>
        internal Configuration Adjust()
        {
            EffectiveFts.CloudMode = CloudMode;
            CatalogRetrieveConfig.Validate();
            return this;
        }

        /// <summary>
        /// Exceptions from reading or copying propagate, and in that case Instance and any
        /// previously loaded configuration stay unchanged.
        /// </summary>
        public static Configuration Load(string configFile)
        {
            Configuration config = File.Exists(configFile) ? LoadFromFile(configFile) : TryInitDefault(configFile);
            // Set here rather than in LoadFromFile, so when the default was loaded the path is
            // still the requested file, and Save writes there.
            config.ConfigFilePath = configFile;
            // Read through EffectiveFts, so a file without an "Fts" section uses the default
            // FTS options here.
            config.EffectiveFts.IndexServer.InitializeAsGlobalSetting(config.EnforceGlobalFtsSettings);
            Instance = config;
            return config;
        }

        /// <summary>
        /// Any exception during deserialization or Adjust, including the NullReferenceException
        /// from an empty file deserializing to null, is logged and rethrown wrapped with the file
        /// path. Errors opening the file happen outside the try and propagate unwrapped.
        /// </summary>
        private static Configuration LoadFromFile(string configFile)
        {
            using (StreamReader sr = File.OpenText(configFile))
            {
                using (var reader = new JsonTextReader(sr))
                {
                    try
                    {
                        var config = Serializer.Deserialize<Configuration>(reader);
                        config.Adjust();
                        return config;
                    }
                    catch (Exception ex)
                    {
                        throw LogHelper.LogWhenThrow(
                            AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationInvalidFileFormat, ex, configFile),
                            null);
                    }
                }
            }
        }

        /// <summary>
        /// Copies Config.json from the working directory to the requested path. An IOException,
        /// such as a missing source or an existing target, is only logged, and other exception
        /// types propagate.
        /// </summary>
        private static Configuration TryInitDefault(string configFile)
        {
            try
            {
                File.Copy("Config.json", configFile);
            }
            catch (IOException ex)
            {
                LogHelper.Log(
                    AuditResourceHelper.CreateException(ResourceWrapper.DebugGeneralException, ex, "failed to copy default configuration"),
                    null);
            }
            // Reads the source Config.json rather than the copy, so the defaults load even when
            // the copy failed.
            return LoadFromFile("Config.json");
        }

        /// <summary>
        /// Needs ConfigFilePath, which is set only by Load. The inner using disposes the
        /// StreamWriter first, so its buffered output is flushed before FinishWriteToNewFile runs.
        /// </summary>
        public void Save()
        {
            using (SafeFileSaver saver = new SafeFileSaver(ConfigFilePath))
            {
                using (StreamWriter sw = new StreamWriter(saver.FileToWrite, false))
                {
                    Serializer.Serialize(sw, this);
                }
                saver.FinishWriteToNewFile();
            }
        }

        public void Validate()
        {
            // Reads DefaultStartFrom only so its getter runs the format check, which throws on the
            // first read of an unparseable value; the result is discarded.
            _ = string.IsNullOrEmpty(DefaultStartFrom);
        }
    }

    /// <summary>
    /// The exclude list wins over the include list, and both compare ids with case-insensitive
    /// ordinal matching. An empty or null include list allows every id that is not excluded.
    /// </summary>
    public class CustomerFilters
    {
        [JsonProperty]
        public string[] ExcludeList { get; private set; }

        [JsonProperty]
        public string[] IncludeList { get; private set; }

        /// <summary>
        /// Used when the object comes from JSON, which leaves either list null when its key is
        /// absent; IsAllowed treats null like an empty list.
        /// </summary>
        public CustomerFilters()
        {
        }

        public CustomerFilters(IEnumerable<string> includeList, IEnumerable<string> excludeList)
        {
            // Null sequences become empty arrays, so lists built here are never null.
            IncludeList = includeList?.ToArray() ?? new string[0];
            ExcludeList = excludeList?.ToArray() ?? new string[0];
        }

        public bool IsAllowed(string customerId)
        {
            // For example, with include [A] and exclude [a], the id "A" is rejected because the
            // exclusion matches regardless of case.
            if (ExcludeList != null && ExcludeList.Length > 0 && ExcludeList.Contains(customerId, StringComparer.OrdinalIgnoreCase))
            {
                return false;
            }
            return IncludeList == null || IncludeList.Length <= 0 || IncludeList.Contains(customerId, StringComparer.OrdinalIgnoreCase);
        }
    }
}
