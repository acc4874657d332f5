/*
 * Legacy profile model that holds connection, search catalog and import settings in one serialized
 * object, and converts itself to a DataSourceProfile through Upgrade. Upgrade copies the import
 * options directly, chooses a GeneralSource or a RepositorySource from the repository name, and
 * builds the catalog details from the full text search fields. Connection fields such as
 * ServerName, RepositoryName and the credentials are inherited from ObnevioInfo.
 */
using System;
using Obnevio.AuditAnalytics.Utility;
using Newtonsoft.Json;
using Obnevio.AuditAnalytics.Utility.Helper;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    [Obsolete("Legacy model for profile, please use DataSourceProfile instead")]
    public sealed class AuditProfile : ObnevioInfo
    { 
        /// <summary>
        /// Full text search server, it is optional
        /// </summary>
        public string FtsServer { get; set; }

        /// <summary>
        /// With no DefaultValue attribute the comparison is against 0, so only a port of 0 is left
        /// out of the JSON; when the value is missing on read, the initializer's 5053 remains.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int FtsPort { get; set; } = 5053;

        /// <summary>
        /// Audit trail index catalog
        /// </summary>
        public string AuditCatalog { get; set; }

        /// <summary>
        /// The schema id of audit source
        /// </summary>
        public string SchemaId { get; set; }

        /// <summary>
        /// Whether import queue is set up
        /// </summary>
        public bool EnableQueue { get; set; }

        /// <summary>
        /// Only the exact, case-sensitive schema id "unified" gives true; null gives false.
        /// </summary>
        [JsonIgnore]
        public bool NeedConvert => SchemaId == "unified";

        /// <summary>
        /// Joins server and repository with a pipe, e.g. "srv01|Audit"; a null part becomes empty,
        /// giving "srv01|".
        /// </summary>
        [JsonIgnore]
        public string Key => ServerName + "|" + RepositoryName;
        
        /// <summary>
        /// Whether compress logs after download and parse
        /// </summary>
        public bool Compress { get; set; }

        /// <summary>
        /// Output folder for import workflow, it is optional
        /// </summary>
        public string OutputFolder { get; set; }
        
        /// <summary>
        /// Serialized under "Inited", so a JSON key named IsInitialized is not read into this
        /// property.
        /// </summary>
        [JsonProperty("Inited")]
        public bool IsInitialized { get; set; }
        
        [JsonProperty("Uploaded")]
        public bool ReportUploaded { get; set; }
        
        [JsonProperty("ReportVersion")]
        public string ReportVersion { get; set; }
        
        public ImporterStatus Status { get; set; }

        public RetentionOptions CurrentRetention { get; set; }

        /// <summary>
        /// Audit retention policy profile
        /// </summary>
        public RetentionOptions Retention { get; set; }
        
        /// <summary>
        /// Could be specific time point or incremental time span
        /// </summary>
        public string StartFrom { get; set; }

        /// <summary>
        /// Builds a new DataSourceProfile on each call: Compress maps to CompressParsedLog and
        /// Status to ImporterStatus, and CurrentRetention is not copied here. Retention is assigned
        /// by reference, so both profiles share the same RetentionOptions object.
        /// </summary>
        public DataSourceProfile Upgrade()
        {
            var re = new DataSourceProfile
            {
                SchemaId = this.SchemaId,
                EnableQueue = this.EnableQueue,
                CompressParsedLog = this.Compress,
                OutputFolder = this.OutputFolder,
                ReportUploaded = this.ReportUploaded,
                ReportVersion = this.ReportVersion,
                ImporterStatus = this.Status,
                Retention = this.Retention,
                StartFrom = this.StartFrom,
            };
            // When IsGeneralRepo accepts the repository name, only the customer id is carried over
            // and every connection and credential field is dropped.
            if (HardCoded.IsGeneralRepo(this.RepositoryName))
            {
                re.DataSource = new GeneralSource
                {
                    CustomerId = this.CustomerId
                };
            }
            else
            {
                re.DataSource = new RepositorySource
                {
                    CustomerId = this.CustomerId,
                    RepositoryName = this.RepositoryName,
                    ServerName = this.ServerName,
                    UseSsl = this.UseSSL,
                    UserName = this.UserName,
                    Password = this.Password,
                    AcsApplicationKey = this.AcsApplicationKey,
                    AcsSharedSecret = this.AcsSharedSecret,
                    AcsUrl = this.AcsUrl,
                    AuditConfig = this.AuditConfig,
                    CloudMode = this.CloudMode,
                    Guid = this.Guid
                };
            }

            // Host, port, catalog and initialized flag come from the legacy fields, while SSL is
            // fixed off and the API version is fixed at 9, whatever the legacy profile held.
            re.SearchCatalog = new CatalogDetails
            {
                Host = this.FtsServer,
                Port = this.FtsPort,
                UseSsl = false,
                ApiVersion = 9,
                Catalog = this.AuditCatalog,
                Initialized = this.IsInitialized
            };
            return re;
        }
    }
}
