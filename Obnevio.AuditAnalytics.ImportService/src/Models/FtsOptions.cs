using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.IO;
using System.Linq;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    /* Sample
     * "Fts": {
		        "IndexServer": {
			        "Host": "127.0.0.1",
			        "Port": 5053,
			        "ApiVersion": 7
		        },
		        "SearchServer": {
			        "Host": "127.0.0.1",
			        "Port": 5053,
			        "ApiVersion": 7
		        },
		        "CommitSize": 2000,
		        "CatalogDelay": 180
	        },
    */

    /// <summary>
    /// Full text search options
    /// </summary>
    public sealed class FtsOptions
    {
        /// <summary>
        /// The minimum supported FTS Api version.
        /// </summary>
        public const int MinimumApiVersion = 7;

        /// <summary>
        /// The default Api version to use if config is older than 7.
        /// </summary>
        public const int DefaultApiVersion = 10;

        /// <summary>
        /// The default static folder for catalogs
        /// </summary>
        private static readonly string DefaultCatalogFolder
            = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Obnevio", "AuditAnalytics", "Catalogs");

        /// <summary>
        /// The default index server host in cloud mode.
        /// </summary>
        private const string DefaultCloudIndexServer = "index-catalog.service.consul";

        /// <summary>
        /// The default search server host in cloud mode.
        /// </summary>
        private const string DefaultCloudSearchServer = "search-catalog.service.consul";

        /// <summary>
        /// The default config server host in cloud mode.
        /// </summary>
        private const string DefaultCloudConfigServer = "config-catalog.service.consul";

        /// <summary>
        /// The default FTS supervisor host in cloud mode.
        /// </summary>
        private const string DefaultCloudFtsSupervisor = "fts.service.consul";

        /// <summary>
        /// The default FTS supervisor port in cloud mode.
        /// </summary>
        private const int DefaultCloudFtsSupervisorPort = 5063;

        /// <summary>
        /// The default FTS port.
        /// </summary>
        private const int DefaultFtsPort = 5053;

        /// <summary>
        /// The default static prefix for catalogs
        /// </summary>
        private const string DefaultCatalogPrefix = "lf-audit_";

        /// <summary>
        /// The default folder for catalogs on cloud
        /// </summary>
        private const string DefaultCatalogFolderOnCloud = @"D:\";

        /// <summary>
        /// The default request timeout in milliseconds
        /// </summary>
        private const int DefaultRequestTimeout = 600000;

        /// <summary>
        /// True if the service is in cloud mode. 
        /// </summary>
        [JsonIgnore]
        public bool CloudMode;

        /// <summary>
        /// Set once a default index server has been built, so the per-field correction below is
        /// skipped for values that are already complete.
        /// </summary>
        private bool indexServerCorrected = false;
        /// <summary>
        /// The index server.
        /// </summary>
        [JsonProperty("IndexServer")]
        private FtsDetails indexServer;
        /// <summary>
        /// The server used to create and index catalogs
        /// </summary>
        [JsonIgnore]
        public FtsDetails IndexServer
        {
            get
            {
                // A missing IndexServer section yields a local default, or the cloud host when
                // CloudMode is set; CloudMode must be set before first access, because the built
                // value is cached.
                if (indexServer == null)
                {
                    indexServer = new FtsDetails()
                    {
                        Host = CloudMode ? DefaultCloudIndexServer : "localhost",
                        Port = DefaultFtsPort,
                        ApiVersion = DefaultApiVersion,
                        Timeout = DefaultRequestTimeout
                    };
                    indexServerCorrected = true;
                }
                // A deserialized server is patched field by field on every read: an empty host, a
                // non-positive port or timeout, or an API version below 7 are replaced with
                // defaults, and set values are kept.
                if (!indexServerCorrected)
                {
                    var defaultHost = CloudMode ? DefaultCloudIndexServer : "localhost";
                    if (string.IsNullOrEmpty(indexServer.Host)) indexServer.Host = defaultHost;
                    if (indexServer.Port <= 0) indexServer.Port = DefaultFtsPort;
                    // An ApiVersion below the minimum of 7 is raised to 10, not to 7, so a config
                    // with version 5 ends up on version 10.
                    if (indexServer.ApiVersion < MinimumApiVersion) indexServer.ApiVersion = DefaultApiVersion;
                    if (indexServer.Timeout <= 0) indexServer.Timeout = DefaultRequestTimeout;
                }
                return indexServer;
            }
        }

        private bool searchServerCorrected = false;
        /// <summary>
        /// The search server.
        /// </summary>
        [JsonProperty("SearchServer")]
        private FtsSearchDetails searchServer;
        /// <summary>
        /// The server used to find catalogs
        /// </summary>
        [JsonIgnore]
        public FtsSearchDetails SearchServer
        {
            get
            {
                // Without a SearchServer section, local mode copies the resolved IndexServer, so
                // search and indexing target the same host and port unless configured apart.
                if (searchServer == null)
                {
                    if (CloudMode)
                    {
                        searchServer = new FtsSearchDetails()
                        {
                            Host = DefaultCloudSearchServer,
                            Port = DefaultFtsPort,
                            ApiVersion = DefaultApiVersion,
                            Timeout = DefaultRequestTimeout
                        };
                    }
                    else
                    {
                        // Reading IndexServer here also runs its own defaulting first, so the copy
                        // never takes an unset host or port.
                        searchServer = new FtsSearchDetails(IndexServer);
                    }
                    searchServerCorrected = true;
                }
                if (!searchServerCorrected)
                {
                    var defaultHost = CloudMode ? DefaultCloudSearchServer : "localhost";
                    if (string.IsNullOrEmpty(searchServer.Host)) searchServer.Host = defaultHost;
                    if (searchServer.Port <= 0) searchServer.Port = DefaultFtsPort;
                    if (searchServer.ApiVersion < MinimumApiVersion) searchServer.ApiVersion = DefaultApiVersion;
                    if (searchServer.Timeout <= 0) searchServer.Timeout = DefaultRequestTimeout;
                }
                return searchServer;
            }
        }

        /// <summary>
        /// Set once a default supervisor has been built, so later reads skip the correction block.
        /// </summary>
        private bool supervisorCorrected = false;
        /// <summary>
        /// The supervisor server.
        /// </summary>
        [JsonProperty("Supervisor")]
        private FtsSupervisorDetails supervisor;
        /// <summary>
        /// The supervisor uses its own cloud port, 5063, while the other servers default to 5053.
        /// </summary>
        [JsonIgnore]
        public FtsSupervisorDetails Supervisor
        {
            get
            {
                if (supervisor == null)
                {
                    if (CloudMode)
                    {
                        supervisor = new FtsSupervisorDetails()
                        {
                            Host = DefaultCloudFtsSupervisor,
                            Port = DefaultCloudFtsSupervisorPort,
                            ApiVersion = DefaultApiVersion,
                            Timeout = DefaultRequestTimeout
                        };
                    }
                    else
                    {
                        // In local mode the supervisor inherits the index server's settings,
                        // including its port, not a supervisor-specific one.
                        supervisor = new FtsSupervisorDetails(IndexServer);
                    }
                    supervisorCorrected = true;
                }
                if (!supervisorCorrected)
                {
                    var defaultHost = CloudMode ? DefaultCloudFtsSupervisor : "localhost";
                    // The fallback port depends on mode: 5063 in cloud mode and 5053 locally,
                    // which matches the defaults used when the section is absent.
                    var defaultPort = CloudMode ? DefaultCloudFtsSupervisorPort : DefaultFtsPort;
                    if (string.IsNullOrEmpty(supervisor.Host)) supervisor.Host = defaultHost;
                    if (supervisor.Port <= 0) supervisor.Port = defaultPort;
                    if (supervisor.ApiVersion < MinimumApiVersion) supervisor.ApiVersion = DefaultApiVersion;
                    if (supervisor.Timeout <= 0) supervisor.Timeout = DefaultRequestTimeout;
                }
                return supervisor;
            }
        }

        private bool configServerCorrected = false;
        /// <summary>
        /// The config server.
        /// </summary>
        [JsonProperty("ConfigServer")]
        private FtsConfigDetails configServer;
        /// <summary>
        /// The server used to create configuration.
        /// </summary>
        [JsonIgnore]
        public FtsConfigDetails ConfigServer
        {
            get
            {
                // Same pattern as SearchServer: the cloud host is the config-catalog service, and
                // local mode copies the index server.
                if (configServer == null)
                {
                    if (CloudMode)
                    {
                        configServer = new FtsConfigDetails()
                        {
                            Host = DefaultCloudConfigServer,
                            Port = DefaultFtsPort,
                            ApiVersion = DefaultApiVersion,
                            Timeout = DefaultRequestTimeout
                        };
                    }
                    else
                    {
                        configServer = new FtsConfigDetails(IndexServer);
                    }

                    configServerCorrected = true;
                }
                if (!configServerCorrected)
                {
                    var defaultHost = CloudMode ? DefaultCloudConfigServer : "localhost";
                    if (string.IsNullOrEmpty(configServer.Host)) configServer.Host = defaultHost;
                    if (configServer.Port <= 0) configServer.Port = DefaultFtsPort;
                    if (configServer.ApiVersion < MinimumApiVersion) configServer.ApiVersion = DefaultApiVersion;
                    if (configServer.Timeout <= 0) configServer.Timeout = DefaultRequestTimeout;
                }
                return configServer;
            }
        }

        /// <summary>
        /// The commit size.
        /// </summary>
        [JsonProperty("CommitSize")]
        private int commitSize;
        /// <summary>
        /// The amount of emit for the FTS server.
        /// </summary>
        [JsonIgnore]
        public int BatchSize
        {
            get
            {
                // The floor is DefaultApiVersion (10), not a batch-size constant, so any
                // CommitSize below 10, including 0 or a missing value, becomes 10000, while 10 and
                // above are kept.
                if (commitSize < DefaultApiVersion) commitSize = 10000;
                return commitSize;
            }
            set
            {
                commitSize = value;
            }
        }

        /// <summary>
        /// The catalog delay.
        /// </summary>
        [JsonProperty("CatalogDelay")]
        private double catalogDelay;
        /// <summary>
        /// The amount of minutes in-between building catalog files on the FTS server.
        /// </summary>
        [JsonIgnore]
        public double CatalogDelay
        {
            get
            {
                // Values under one minute, including a missing or negative setting, fall back to
                // 60 minutes; fractional values such as 1.5 are kept.
                if (catalogDelay < 1)
                {
                    catalogDelay = 60;
                }

                return catalogDelay;
            }
            set
            {
                catalogDelay = value;
            }
        }

        /// <summary>
        /// The catalog prefix.
        /// </summary>
        [JsonProperty("CatalogPrefix")]
        private string catalogPrefix;
        /// <summary>
        /// The catalog prefix name for FTS catalogs.
        /// </summary>
        [JsonIgnore]
        public string CatalogPrefix
        {
            get
            {
                // Only null is defaulted, so an explicitly empty prefix stays empty.
                if (catalogPrefix == null)
                {
                    catalogPrefix = DefaultCatalogPrefix;
                }

                // The prefix is cut to DefaultApiVersion (10) characters; for example
                // "lf-audit_archive" becomes "lf-audit_a". The stored field keeps the full value.
                return (catalogPrefix.Length > DefaultApiVersion) ? catalogPrefix.Substring(0, DefaultApiVersion) : catalogPrefix;
            }
            set
            {
                catalogPrefix = value;
            }
        }

        /// <summary>
        /// The catalog folder.
        /// </summary>
        [JsonProperty("CatalogFolder")]
        private string catalogFolder;
        /// <summary>
        /// The location on the FTS server to save search catalog files.
        /// </summary>
        [JsonIgnore]
        public string CatalogFolder
        {
            get
            {
                // An empty or missing folder resolves to D:\ in cloud mode, otherwise to the
                // CommonApplicationData catalog path; the result is cached on first read.
                if (string.IsNullOrEmpty(catalogFolder))
                {
                    if (CloudMode)
                    {
                        catalogFolder = DefaultCatalogFolderOnCloud;
                    }
                    else
                    {
                        catalogFolder = DefaultCatalogFolder;
                    }
                }
                return catalogFolder;
            }
            set
            {
                catalogFolder = value;
            }
        }

        /// <summary>
        /// Determines if Import Service should use side-by-side indexing mode when creating catalogs.
        /// </summary>
        public bool EnableIndexingSideBySide { get; set; } = false;

        /// <summary>
        /// Correct missing settings of Index Server with shared settings.
        /// </summary>
        /// <param name="catalog">The Index Server.</param>
        public void AutoCorrectIndexServer(FtsDetails catalog)
        {
            // Fills only the gaps in a per-catalog server from the resolved IndexServer; fields
            // the catalog already sets are left unchanged. The argument must not be null.
            if (string.IsNullOrEmpty(catalog.Host))
            {
                catalog.Host = IndexServer.Host;
            }

            if (catalog.Port <= 0)
            {
                catalog.Port = IndexServer.Port;
            }

            if (catalog.ApiVersion < MinimumApiVersion)
            {
                catalog.ApiVersion = IndexServer.ApiVersion;
            }

            if (catalog.Timeout <= 0)
            {
                catalog.Timeout = IndexServer.Timeout;
            }
        }

        /// <summary>
        /// Correct missing settings of Search Server with shared settings.
        /// </summary>
        /// <param name="catalog">The search server.</param>
        public void AutoCorrectSearchServer(FtsDetails catalog)
        {
            // Same as AutoCorrectIndexServer, but the fallback values come from SearchServer,
            // which in local mode may already be copied from IndexServer.
            if (string.IsNullOrEmpty(catalog.Host))
            {
                catalog.Host = SearchServer.Host;
            }

            if (catalog.Port <= 0)
            {
                catalog.Port = SearchServer.Port;
            }

            if (catalog.ApiVersion < MinimumApiVersion)
            {
                catalog.ApiVersion = SearchServer.ApiVersion;
            }

            if (catalog.Timeout <= 0)
            {
                catalog.Timeout = SearchServer.Timeout;
            }
        }

        /// <summary>
        /// Build the catalog name of a data source.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <returns>The catalog name of a data source.</returns>
        internal string BuildCatalogName(ADataSource dataSource)
        {
            // Repository sources name their own catalog; any other source uses at most the first
            // 30 characters of its Id, so two Ids sharing a 30-character prefix produce the same
            // name.
            return dataSource is RepositorySource repositorySource ?
                    CatalogPrefix + repositorySource.BuildCatalogName() :
                    CatalogPrefix + dataSource.Id.Substring(0, Math.Min(30, dataSource.Id.Length));
        }

        /// <summary>
        /// Determines if the app has an custom catalog folder.
        /// </summary>
        /// <returns>True if the app is using the default catalog folder, false otherwise.</returns>
        internal bool IsUsingDefaultCatalogFolder()
        {
            // Compares ignoring case, so a configured path that differs from the default only in
            // letter case still counts as the default folder.
            return DefaultCatalogFolder.Equals(CatalogFolder, StringComparison.OrdinalIgnoreCase);
        }
    }
}
