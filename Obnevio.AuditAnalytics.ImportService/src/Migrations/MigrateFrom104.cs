/*
 * Reads a legacy installation, found through a registry value under HKLM, and moves its XML
 * configuration and report templates into the current configuration. The registry value "Migrated"
 * holds the migration state shared by all three public methods: IsNeedMigration reads it and may
 * set it, GetMigratableData reports it, and Migrate writes it whenever a step fails. Migrate runs
 * in a fixed order: clean up preview assets, parse Config.xml, convert repositories, then convert
 * report templates with the current profiles. Services are resolved once in the constructor and
 * reused for each step.
 */
using Obnevio.AuditAnalytics.ImportService.Migrations.Internal;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Services;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Obnevio.AuditAnalytics.ReportTemplateService.Impl;

#nullable enable
namespace Obnevio.AuditAnalytics.ImportService.Migrations
{
  internal class MigrateFrom104 : IMigration
  {
    /// <summary>
    /// Kept static so every call shares one serializer; the explicit root name maps the legacy
    /// "AuditDBServiceConfiguration" element onto LegacyConfig.
    /// </summary>
    private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(LegacyConfig), new XmlRootAttribute("AuditDBServiceConfiguration"));

    /// <summary>
    /// Read from the registry once per process on first use, so later changes to the registry value
    /// are not seen; the value may be null.
    /// </summary>
    private static readonly Lazy<string?> LagecyAtFolder = new Lazy<string?>(() =>
    {
      return RegistryHelper.GetValueFromHKLM("SOFTWARE\\Obnevio\\Audit Trail", "OldInstallPath");
    });

    private IProfileManager ProfileManager { get; }

    private ProfileManagement ProfileManagement { get; }

    private Configuration Configuration { get; }

    private IReportTemplateManagement ReportTemplateManagement { get; }

    /// <summary>
    /// GetRequiredService throws InvalidOperationException when a service is not registered, so
    /// construction fails before any migration step runs; the provider itself is kept for
    /// MigrateFromPreview.
    /// </summary>
    public MigrateFrom104(System.IServiceProvider serviceProvider)
    {
      ProfileManager = serviceProvider.GetRequiredService<IProfileManager>();
      ProfileManagement = serviceProvider.GetRequiredService<ProfileManagement>();
      Configuration = serviceProvider.GetRequiredService<Configuration>();
      ReportTemplateManagement = serviceProvider.GetRequiredService<IReportTemplateManagement>();
      this.ServiceProvider = serviceProvider;
    }

    private System.IServiceProvider ServiceProvider { get; }

    /// <summary>
    /// A null result means a step inside the try failed and was logged, while a Migratable with
    /// null config fields means Config.xml was absent.
    /// </summary>
    public Migratable? GetMigratableData()
    {
      var configPath = Path.Combine(LagecyAtFolder.Value!, "Config.xml");
      var reportFolder = Path.Combine(LagecyAtFolder.Value!, "WebAuditReporter", "App_Data", "report_templates");
      Migratable migratable = new Migratable();
      try
      {
        if (File.Exists(configPath))
        {
          using (var reader = new FileStream(configPath, FileMode.Open))
          {
            var config = Serializer.Deserialize(reader) as LegacyConfig;
            // Stays null when the legacy config has no repository list.
            migratable.Repositories = config!.RepositoryList?.Select(r => r.Name!).ToArray();
            // Collects display names of allowed trustees only, never denied ones, across all
            // repositories; Distinct uses default string equality, so two repositories allowing
            // "DOM\alice" yield one entry but "dom\alice" would be a second.
            migratable.Users = config.UserPermissions.SelectMany(up => up.Allowed?.Select(a => a.DisplayName) ?? new string[0]).Distinct().ToArray();
            migratable.Folders = config.AuditDataLocations.Select(a => a.Path).ToArray();
          }
        }
        if (Directory.Exists(reportFolder))
        {
          // Only counts XML files in the folder and all of its subfolders without reading them;
          // TotalReports keeps its default when the folder is missing.
          migratable.TotalReports = Directory.EnumerateFiles(reportFolder, "*.xml", SearchOption.AllDirectories).Count();
        }
        // The raw registry text is returned, so a caller sees states such as "Interrupted" that
        // IsNeedMigration maps to false.
        migratable.State = RegistryHelper.GetValueFromHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated");
        return migratable;
      }
      catch (Exception e)
      {
        LogHelper.Log(e);
        return null;
      }
    }

    public bool IsNeedMigration()
    {
      var state = RegistryHelper.GetValueFromHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated");
      if (string.IsNullOrEmpty(state))
      {
        // The first call that finds Config.xml stores "Need", so later calls take the "Need"
        // branch without checking the file again.
        if (File.Exists(Path.Combine(LagecyAtFolder.Value!, "Config.xml")))
        {
          state = "Need";
          RegistryHelper.SetValueToHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated", state);
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (string.Equals("NoNeed", state, StringComparison.OrdinalIgnoreCase) ||
        string.Equals("Finished", state, StringComparison.OrdinalIgnoreCase))
      {
        return false;
      }
      else
      {
        // Any other stored value, such as "Interrupted" written by Migrate on failure, returns
        // false.
        return string.Equals("Need", state, StringComparison.OrdinalIgnoreCase) || string.Equals("Migrating", state, StringComparison.OrdinalIgnoreCase);
      }
    }

    public async Task<string[]> Migrate(CancellationToken cancellationToken = default)
    {
      var configPath = Path.Combine(LagecyAtFolder.Value!, "Config.xml");
      try
      {
        var preview = new MigrateFromPreview(ServiceProvider);
        // A cleanup failure is logged as a warning and the migration continues.
        await preview.CleanUp(cancellationToken).ConfigureAwait(false);
      }
      catch (Exception ex)
      {
        LogHelper.Log(AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.WarnMigrationFailedToCleanupPreviewAssets, ex));
      }

      LegacyConfig config;
      try
      {
        LogHelper.Log(I18n.Properties.ResourceWrapper.InfoMigrationParseLegacyConfig);
        using var reader = new FileStream(configPath, FileMode.Open);
        // The as cast yields null rather than throwing when the object is not a LegacyConfig.
        config = Serializer.Deserialize(reader) as LegacyConfig;
      }
      catch (Exception ex)
      {
        // "Interrupted" makes IsNeedMigration return false, so the migration is not offered again
        // automatically.
        RegistryHelper.SetValueToHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated", "Interrupted");
        throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.ErrorMigrationInvalidLegacyConfig, ex, ex.Message));
      }

      string[] repos;
      try
      {
        LogHelper.Log(I18n.Properties.ResourceWrapper.InfoMigrationConvertRepositories);
        var repositoryMigration = new LegacyConfigMigration(config, Configuration, ProfileManagement, ProfileManager, ReportTemplateManagement);
        repos = await repositoryMigration.Migrate(cancellationToken).ConfigureAwait(false);
      }
      catch (FaultException<AuditResource> faultException) when (faultException.Detail.EventID == I18n.Properties.ResourceWrapper.WarnMigrationRepositoryFailed.EventID)
      {
        // Only a fault whose event ID matches WarnMigrationRepositoryFailed resets the state to
        // "Need", so IsNeedMigration returns true again; throw without an argument keeps the
        // original fault and stack trace.
        RegistryHelper.SetValueToHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated", "Need");
        throw;
      }
      catch (Exception ex)
      {
        RegistryHelper.SetValueToHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated", "Interrupted");
        throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.ErrorMigrationConvertLegacyConfig, ex, ex.Message));
      }

      try
      {
        LogHelper.Log(I18n.Properties.ResourceWrapper.InfoMigrationConvertReports);
        var newReportFolder = Path.Combine(Configuration.ConfigFolder, "report_templates");
        var oldReportFolder = Path.Combine(LagecyAtFolder.Value!, "WebAuditReporter", "App_Data", "report_templates");
        // Profiles are read after the repository step has run.
        var reportMigration = new LegacyReportMigration(newReportFolder, oldReportFolder, config, await ProfileManager.GetProfiles().ConfigureAwait(false));
        reportMigration.Execute();
      }
      catch (Exception ex)
      {
        RegistryHelper.SetValueToHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated", "Interrupted");
        throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.ErrorMigrationConvertLegacyReport, ex, ex.Message));
      }
      // The result of the repository step is returned; the report step contributes nothing to it.
      return repos;
    }
  }
}
#nullable restore
