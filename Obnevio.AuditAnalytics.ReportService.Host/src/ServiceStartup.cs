/*
 * Registers the report service's dependencies in the container, first resolving one configuration
 * folder and deriving every file path from it. The folder comes from the ConfigFolder setting and
 * falls back to ServiceConfig.DefaultConfigFolder when that setting is empty or names a missing
 * directory. ReportService.json, profiles.json, the Status folder and report_templates are all
 * located under that folder. Static state (performance counters, the schema manager and profile
 * manager settings) is set at once during registration, while most other services are registered
 * as singletons.
 */
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.ReportService.Services;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Diagnostics;
using System.IO;

namespace Obnevio.AuditAnalytics.ReportService
{
    /// <summary>
    /// A base for a host's startup: a derived class supplies the configuration and may override
    /// ConfigureServices, which is virtual.
    /// </summary>
    public abstract class ServiceStartup
    {
        public IConfiguration Configuration { get; }

        protected ServiceStartup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public virtual void ConfigureServices(IServiceCollection services)
        {
            // Add MemoryCache Service.
            services.AddMemoryCache();

            // Read Configuration folder.
            var serviceConfigFolder = Configuration.GetValue<string>("ConfigFolder");
            // Only a customized path is checked on disk; the default folder is used without an
            // existence check.
            if (string.IsNullOrEmpty(serviceConfigFolder))
            {
                LogHelper.Log(I18n.Properties.ResourceWrapper.DebugGeneralMessage, "Using the default configuration folder.");
                serviceConfigFolder = ServiceConfig.DefaultConfigFolder;
            }
            else if (Directory.Exists(serviceConfigFolder))
            {
                LogHelper.Log(I18n.Properties.ResourceWrapper.DebugGeneralMessage, $"Using the customized configuration folder '{serviceConfigFolder}'.");
            }
            else
            {
                LogHelper.Log(I18n.Properties.ResourceWrapper.DebugGeneralMessage, $"'{serviceConfigFolder}' does not exist, fallback to use the default configuration folder.");
                serviceConfigFolder = ServiceConfig.DefaultConfigFolder;
            }

            // Load configuration.
            var config = ServiceConfig.Load(Path.Combine(serviceConfigFolder, "ReportService.json"));
            services.AddSingleton(config);

            // Initialize performance counters.
            AuditPerfCounters.CreateInstance(config.UsePrometheus, false);
            // Counters are created on every start but initialized only when a debugger is attached
            // or the process runs interactively.
            if (Debugger.IsAttached || Environment.UserInteractive)
            {
                AuditPerfCounters.Initialize();
            }


            // Initialize the IProfileManager.  Singleton.
            AuditSchemaManager.Init(config.SchemaPaths, config.AppSpecFolder);

            // These are static settings assigned during registration, so they are already in place
            // before any singleton registered below is first resolved.
            ProfileManagerSettings.MaxStatusLogNumber = config.MaxStatusLogNumber;
            ProfileManagerSettings.ProfileCacheTime = config.ProfileCacheTime;

            services.AddSingleton(new LocalProfileConfig()
            {
                ProfileFile = Path.Combine(serviceConfigFolder, "profiles.json"),
                StatusFolder = Path.Combine(serviceConfigFolder, "Status"),
                FileSystemWatcher = true,
            });
            services.AddSingleton<IProfileManager, LocalProfileManager>();

            // Initialize the IStatusService. Singleton.
            var statusService = new StatusService(config);
            // One StatusService instance is registered under both interfaces, so IStatusService
            // and IStatusRecorder resolve to the same object and share its state.
            services.AddSingleton<IStatusService>(statusService);
            services.AddSingleton<IStatusRecorder>(statusService);
            services.AddSingleton<CachedProfileManager>();

            services.AddSingleton<ISearchResultCacher, SearchResultCacher>();
            services.AddSingleton<IQueryBuilder, QueryBuilder>();
            services.AddSingleton<IResultBuilder, ResultBuilder>();
            services.AddSingleton<IReportService, ReportService.Services.ReportService>();

            // Initialize the ExportConfig/ExportService
            services.AddSingleton(config.Exporting ?? ExportConfig.Default);
            services.AddSingleton<IExportService, ExportService>();

            // Initialize the httpClient.
            services.AddHttpClient();

            // Add dependent ReportAccessor
            services.AddReportAccessor(new()
            {
                IsCloud = config.CloudMode,
                IsCloudDev = config.IsCloudDev,
                ReportStore = (config.CloudMode) ? "DynamoDB" : "Local",
                DataFolder = Path.Combine(serviceConfigFolder, "report_templates"),
                DbStore = new()
                {
                    CloudMode = config.CloudMode,
                    IsCloudDev = config.IsCloudDev,
                    VpcId = config.VpcId,
                    TableName = config.ReportsTable,
                }
            });
        }
    }
}
