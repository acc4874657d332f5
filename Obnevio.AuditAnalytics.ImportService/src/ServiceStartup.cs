using Obnevio.AuditAnalytics.AuditUtils;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ImportService.Migrations;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Services;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.RepositoryAccess;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

using System;
using System.IO;

namespace Obnevio.AuditAnalytics.ImportService;

public abstract class ServiceStartup
{
    private IConfiguration configuration;

    public ServiceStartup(IConfiguration configuration)
    {
        this.configuration = configuration;
    }

    public virtual void ConfigureServices(IServiceCollection serviceCollection)
    {
        // A missing or empty "ConfigFolder" setting and a folder that does not exist both fall
        // back to the default folder; only an existing directory is used as given.
        var folder = configuration.GetValue<string>("ConfigFolder");
        if (string.IsNullOrEmpty(folder))
        {
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, "Using the default configuration folder.");
            folder = Configuration.DefaultConfigFolder;
        }
        else if (!Directory.Exists(folder))
        {
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"'{folder}' not exist, fallback to use the default configuration folder.");
            folder = Configuration.DefaultConfigFolder;
        }
        else
        {
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Using the customized configuration folder '{folder}'.");
        }

        // ConfigFolder is set after loading so that it records the folder actually used, including
        // a fallback.
        Configuration config = Configuration.Load(Path.Combine(folder, "ImportService.json"));
        config.ConfigFolder = folder;
        serviceCollection.AddSingleton(config);
        // Initialize perf counters
        AuditPerfCounters.CreateInstance(config.UsePrometheus);
        // CreateInstance always runs; Initialize runs only under a debugger or in an interactive
        // session.
        if (System.Diagnostics.Debugger.IsAttached || Environment.UserInteractive)
        {
            AuditPerfCounters.Initialize();
        }

        AuditSchemaManager.Init(config.SchemaPaths, config.AppSpecFolder);
        config.Validate();


        // These are static settings, so they apply to every profile manager instance in the
        // process.
        ProfileManagerSettings.MaxStatusLogNumber = config.MaxStatusLogNumber;
        ProfileManagerSettings.ProfileCacheTime = config.ProfileCacheTime;

        serviceCollection.AddSingleton<ITrackingService>(new EtwTrackingService("Audit Trail Importing Service"));

        serviceCollection.AddSingleton<IImportStatusReporter, ImportStatusReporter>();

        // Use local profile manager
        _ = config.CloudMode;
        _ = config.LoadFromDynamoDb;

        // Static start-from settings, copied from the loaded configuration.
        StartFromConfig.StartFrom = config.DefaultStartFrom;
        StartFromConfig.CustomersIndexFullLog = config.CustomersIndexFullLog;

        // Profile and status locations are placed under the resolved configuration folder.
        serviceCollection.AddSingleton(new LocalProfileConfig
        {
            ProfileFile = Path.Combine(folder, "profiles.json"),
            StatusFolder = Path.Combine(folder, "Status")
        });
        serviceCollection.AddSingleton<IProfileManager, LocalProfileManager>();
        serviceCollection.AddSingleton<CachedProfileManager>();

        // One shared lock instance for general use, plus a factory that builds a new keyed lock on
        // every call.
        serviceCollection.AddSingleton<IImporterLocker, DefaultImporterLocker>();
        serviceCollection.AddTransient<Func<string, IImporterLocker>>(provider =>
            key => new DefaultImporterLocker(key));
        serviceCollection.AddSingleton<IInfrastructure, LocalInfrastructure>();
        serviceCollection.AddTransient<IAuditImporter, AuditImporter>();

        serviceCollection.AddReportManagement(new()
        {
            IsCloud = config.CloudMode,
            ReportStore = config.ReportStore,
            DataFolder = Path.Combine(folder, "report_templates"),
        });

        // Only LocalFile and Auto register a retriever; any other value leaves
        // IAuditCatalogRetriever unregistered.
        var catalogRetriever = config.CatalogRetrieveConfig.EffectiveCatalogRetrieve;

        if (catalogRetriever == CatalogRetrieveType.LocalFile)
        {
            serviceCollection.AddSingleton<IAuditCatalogRetriever, FileAuditCatalogRetriever>();
        }
        else if (catalogRetriever == CatalogRetrieveType.Auto)
        {
            serviceCollection.AddSingleton<IAuditCatalogRetriever, AutoAuditCatalogRetriever>();
        }

        // The status object is built with the same configuration instance, which it reads for its
        // health thresholds.
        serviceCollection.AddSingleton(new ServiceStatus(config)
        {
            Operation = "Obnevio Audit Trail Importing Service",
        });

        serviceCollection.AddSingleton<IHealthCheck, HealthCheck>();
        serviceCollection.AddSingleton<AuditImporterService>();
        serviceCollection.AddSingleton<DataSourceManagement>();
        serviceCollection.AddSingleton<CatalogManagement>();
        serviceCollection.AddSingleton<FolderManagement>();
        serviceCollection.AddSingleton<ProfileManagement>();
        serviceCollection.AddSingleton<MigrationManagement>();
    }
}
