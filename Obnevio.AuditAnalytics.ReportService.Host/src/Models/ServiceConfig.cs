/*
 * Loads the host settings from a JSON file with Newtonsoft.Json and keeps the most recently loaded
 * result in the static Instance. When the target file is missing, Config.json from the working
 * directory is copied to that path and read. Several numeric settings sit in private JSON-bound
 * fields, and their property getters replace out-of-range values with defaults.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.AuditUtils;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Obnevio.AuditAnalytics.ReportService.Models
{
    public sealed class ServiceConfig
    {
        public static readonly string DefaultConfigFolder = Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
            "Obnevio\\AuditAnalytics");

        /// <summary>
        /// On write, IgnoreAndPopulate leaves out members that hold default values. On read, it
        /// fills absent members with their defaults. LoadFromFile is the only user.
        /// </summary>
        private static JsonSerializer Serializer { get; } = new JsonSerializer
        {
            DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate,
            Formatting = Formatting.Indented
        };

        /// <summary>
        /// Nullable so that a missing key can be told apart from an explicit false, and the public
        /// property reads null as true.
        /// </summary>
        [JsonProperty("EnforceGlobalFtsSettings")]
        private bool? enforceGlobalFtsSettings;

        /// <summary>
        /// The JSON names sit on these private fields while the public properties with the same
        /// names are JsonIgnore. Raw values land here and are corrected only when the getters run.
        /// </summary>
        [JsonProperty("MaxStatusLogNumber")]
        private int maxStatusLogNumber;

        [JsonProperty("ProfileCacheTime")]
        private int profileCacheTime;

        [JsonProperty("IdleTimeout")]
        private float idleTimeout;

        public static ServiceConfig Instance { get; private set; }

        public FtsDetails FtsConfig { get; set; } = new FtsDetails();

        [JsonIgnore]
        public string ConfigPath { get; private set; }

        public string AcsAppKey { get; set; }

        public string AcsUrl { get; set; }

        public string[] SchemaPaths { get; set; }

        public string AppSpecFolder { get; set; }

        public bool CloudMode { get; set; }

        public string ServiceName { get; set; }

        public string CatalystServiceUserName { get; set; }

        public string CatalystServicePassword { get; set; }

        public string AWSRegion { get; set; }

        public string AWSAccountId { get; set; }

        [JsonIgnore]
        public bool IsCloudDev => CloudMode && "development".Equals(Environment, StringComparison.OrdinalIgnoreCase);

        public string Environment { get; set; }

        public string VpcId { get; set; }

        public string S3Bucket { get; set; }

        public string S3BucketRegion { get; set; }

        public string LoadPriorityQueueName { get; set; }

        [JsonIgnore]
        public bool EnforceGlobalFtsSettings { get => enforceGlobalFtsSettings ?? true; set => enforceGlobalFtsSettings = value; }

        public bool LoadFromDynamoDb { get; set; }

        public string DynamoDbRegion { get; set; }

        public string CatalogsTable { get; set; }

        public string CatalogsTableKeyPrefix { get; set; }

        public string LfTrackingKey { get; set; }

        public string LfTrackingEnv { get; set; }

        public string ReportsTable { get; set; }

        public string ReportsTableKeyPrefix { get; set; }

        public string LikeOperator { get; set; } = "like";

        public CacheOptions CacheOptions { get; set; }

        [JsonIgnore]
        public CacheOptions EffectiveCacheOptions => CacheOptions ?? CacheOptions.Default;

        [JsonIgnore]
        public int MaxStatusLogNumber
        {
            get
            {
                // The getter writes its correction back to the field: 0 becomes 10 and any
                // negative value becomes 1. So -5 reads as 1, and 25 stays 25.
                if (maxStatusLogNumber == 0)
                {
                    maxStatusLogNumber = 10;
                }
                else if (maxStatusLogNumber < 1)
                {
                    maxStatusLogNumber = 1;
                }

                return maxStatusLogNumber;
            }
            set => maxStatusLogNumber = value;
        }

        [JsonIgnore]
        public int ProfileCacheTime
        {
            get
            {
                // Values below 15 are replaced with 30 and stored back. So 10 reads as 30, while
                // 15 and above pass through.
                if (profileCacheTime < 15)
                {
                    profileCacheTime = 30;
                }

                return profileCacheTime;
            }
            set => profileCacheTime = value;
        }

        [JsonIgnore]
        public float IdleTimeout
        {
            get
            {
                // Zero or negative reads as 8 without changing the field. So -1 reads as 8, and
                // 0.5 stays 0.5.
                if (idleTimeout <= 0)
                {
                    return 8;
                }

                return idleTimeout;
            }
            set => idleTimeout = value;
        }

        public bool UsePrometheus { get; set; }

        public ExportConfig Exporting { get; set; }

        [SuppressMessage("Style", "IDE0053:Use expression body for lambda expressions", Justification = "Cannot be returned directly because note all methods are thread-safe")]
        [SuppressMessage("Style", "IDE0017:Simplify object initialization", Justification = "lambda is executed only when is in initialization")]
        public static ServiceConfig Load(string configFile)
        {
            // EnforceGlobalFtsSettings is set to true by default due to backwards compatibility reason.
            ServiceConfig c = File.Exists(configFile) ? LoadFromFile(configFile) : TryInitDefault(configFile);
            // ConfigPath is JsonIgnore with a private setter, so it is set here after loading. It
            // records the requested path even when the settings came from Config.json.
            c.ConfigPath = configFile;
            (c.FtsConfig ?? (c.FtsConfig = new FtsDetails())).InitializeAsGlobalSetting(c.EnforceGlobalFtsSettings);
            Instance = c;
            return c;
        }

        private static ServiceConfig LoadFromFile(string configFile)
        {
            using (StreamReader sr = File.OpenText(configFile))
            using (var reader = new JsonTextReader(sr))
            {
                try
                {
                    // Only deserialization errors are wrapped and logged here. Failures to open
                    // the file happen before the try block and propagate unchanged.
                    return Serializer.Deserialize<ServiceConfig>(reader);
                }
                catch (Exception ex)
                {
                    throw LogHelper.LogWhenThrow(
                        AuditResourceHelper.CreateException(
                            ResourceWrapper.ErrorConfigurationInvalidFileFormat,
                            ex,
                            configFile));
                }
            }
        }

        /// <summary>
        /// Copy and load the config file to the given installation directory
        /// </summary>
        private static ServiceConfig TryInitDefault(string configFile)
        {
            // Initialize defaults
            try
            {
                // File.Copy does not overwrite, and only an IOException is caught and logged, so a
                // failed copy still falls through to reading Config.json.
                File.Copy("Config.json", configFile);
            }
            catch (IOException ex)
            {
                LogHelper.Log(
                    AuditResourceHelper.CreateException(
                        ResourceWrapper.DebugGeneralException,
                        ex,
                        $"failed to copy default configuration"));
            }

            // Reads the bundled Config.json rather than configFile, so the result is the same
            // whether or not the copy succeeded.
            return LoadFromFile("Config.json");
        }
    }
}
