/*
 * Migrates an earlier installation's data into the current one. Profiles are read once from a
 * backed-up profile file and cached. During migration their old catalogs are deleted, their
 * catalog references are cleared, and they are re-added through ProfileManagement. Saved report
 * XML files and their metadata JSON are then copied into the current config folder's
 * report_templates folder, with each report's data source name replaced by the matching profile
 * id. The registry value "Migrated" records whether migration is needed. A failed migration sets
 * it to "Interrupted" and rethrows a wrapped exception.
 */
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Services;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Migrations;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using Obnevio.AuditAnalytics.ReportTemplateService.Utilities;
using Obnevio.AuditAnalytics.Utility.Helper;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Res = Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper;

namespace Obnevio.AuditAnalytics.ImportService.Migrations
{
    internal class MigrateFromPreview : IMigration
    {
        /// <summary>
        /// The old install folder comes from the registry value OldInstallPath. If that value is
        /// missing, it falls back to "../", which is resolved against the process's current
        /// directory. Because the Lazy is static, the folder is resolved once per process and
        /// shared by every instance.
        /// </summary>
        private static readonly Lazy<string> PreviewAtFolder = new(() =>
        {
            var path = RegistryHelper.GetValueFromHKLM("SOFTWARE\\Obnevio\\Audit Trail", "OldInstallPath");
            if (string.IsNullOrEmpty(path))
            {
                LogHelper.Log(Res.DebugGeneralMessage, "No old installation path provided, using the current installation path.");
                return "../";
            }
            return path;
        });
        /// <summary>
        /// Cache for OldProfiles. It is only filled when a backed-up profile file was found, so an
        /// empty result is looked up again on each access.
        /// </summary>
        private DataSourceProfile[]? oldProfiles;

        /// <summary>
        /// A single serializer is shared by UpdateReport for both reading and writing, so a
        /// rewritten report keeps the SavedReport shape.
        /// </summary>
        private static readonly XmlSerializer Serializer = new(typeof(SavedReport));
        private static readonly XmlWriterSettings XmlSettings = new()
        {
            Indent = true,
        };

        public MigrateFromPreview(IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider;
            Configuration = serviceProvider.GetRequiredService<Configuration>();
        }

        private IServiceProvider ServiceProvider { get; }
        private Configuration Configuration { get; }
        private DataSourceProfile[] OldProfiles
        {
            get
            {
                if (oldProfiles is not null) { return oldProfiles; }

                // This calls the ProfileManager's migration class of the same name, which is why
                // the name is fully qualified.
                var oldProfileFile = global::Obnevio.AuditAnalytics.ProfileManager.Migrations.MigrateFromPreview.GetBackedUpProfile();
                if (string.IsNullOrEmpty(oldProfileFile))
                {
                    return Array.Empty<DataSourceProfile>();
                }
                // StatusFolder is null and the watcher is off, so the manager is used only for a
                // one-off load of the old profile file.
                var localProfileManager = new LocalProfileManager(new()
                {
                    ProfileFile = oldProfileFile,
                    StatusFolder = null,
                    FileSystemWatcher = false
                });
                // This blocks synchronously on the async load and treats a null result as empty.
                // The profile objects are cached, so later changes to them (as in Migrate) are
                // seen by every other member.
                return oldProfiles = localProfileManager.GetProfiles(default).ConfigureAwait(false).GetAwaiter().GetResult() ?? Array.Empty<DataSourceProfile>();
            }
        }

        public Migratable GetMigratableData()
        {
            // The reports folder must exist, because Directory.EnumerateFiles throws when it does
            // not. Every *.xml file is counted, whether or not the metadata lists it.
            var totalReports = Directory.EnumerateFiles(Path.Combine(PreviewAtFolder.Value, "WebAuditReport", "App_Data", "reports"), "*.xml").Count();
            // Users are the distinct display names from both the allowed and denied lists of all
            // profiles, and a null list counts as empty. For example, allowed [a, b] plus denied
            // [b] on one profile and allowed [a] on another gives [a, b].
            return new Migratable
            {
                Repositories = OldProfiles.Select(p => p.DataSource.Id).ToArray(),
                Users = OldProfiles.SelectMany(p => (p.Permissions.Allowed?.Select(u => u.DisplayName) ?? Array.Empty<string>()).Concat(p.Permissions.Denied?.Select(u => u.DisplayName) ?? Array.Empty<string>())).Distinct().ToArray(),
                TotalReports = totalReports,
                State = RegistryHelper.GetValueFromHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated")
            };
        }

        /// <summary>
        /// The registry state decides the answer. Empty means check for a backed-up profile file;
        /// if one exists, write "Need" and return true. "Need" or "Migrating" returns true. Any
        /// other value, including "NoNeed", "Finished", "Interrupted" or "Skipped", returns false.
        /// </summary>
        public bool IsNeedMigration()
        {
            var state = RegistryHelper.GetValueFromHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated");
            if (string.IsNullOrEmpty(state))
            {
                var oldProfileFile = global::Obnevio.AuditAnalytics.ProfileManager.Migrations.MigrateFromPreview.GetBackedUpProfile();
                if (string.IsNullOrEmpty(oldProfileFile) || !File.Exists(oldProfileFile)) { return false; }
                RegistryHelper.SetValueToHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated", "Need");
                return true;
            }
            else if ("NoNeed".Equals(state, StringComparison.OrdinalIgnoreCase) || "Finished".Equals(state, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            else
            {
                return "Need".Equals(state, StringComparison.OrdinalIgnoreCase) || "Migrating".Equals(state, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Profiles are migrated before reports, because report metadata is rewritten using the
        /// profiles' ids.
        /// </summary>
        public async Task<string[]> Migrate(CancellationToken cancellationToken = default)
        {
            try
            {
                var profileManagement = ServiceProvider.GetRequiredService<ProfileManagement>();
                foreach (var profile in OldProfiles)
                {
                    await CleanupCatalogs(profile, cancellationToken).ConfigureAwait(false);
                    // The references to the catalogs just deleted are cleared before the profile
                    // is re-added.
                    profile.IndexCatalog = null;
                    profile.SearchCatalog = null;
                    // A repository source without a server name gets a fresh AuditConfig with the
                    // DSAudit source type.
                    if(string.IsNullOrEmpty((profile.DataSource as RepositorySource).ServerName))
                    {
                        (profile.DataSource as RepositorySource).AuditConfig = new AuditConfig() { SourceType = SourceType.DSAudit };
                    }
                    await profileManagement.AddProfile(profile, cancellationToken).ConfigureAwait(false);
                }

                var toPath = Path.Combine(Configuration.ConfigFolder, "report_templates");
                var fromPath = Path.Combine(PreviewAtFolder.Value, "WebAuditReport", "App_Data", "reports");
                if (!Directory.Exists(toPath))
                {
                    Directory.CreateDirectory(toPath);
                }
                var metadataFile = Path.Combine(fromPath, "reports_metadata.json");
                if (File.Exists(metadataFile))
                {
                    LogHelper.Log(Res.InfoMigrationStage, fromPath);
                    var metadatas = JsonConvert.DeserializeObject<ReportMetadata[]>(File.ReadAllText(metadataFile));
                    if (metadatas is not null && metadatas.Length > 0)
                    {
                        var filteredMetadatas = new List<ReportMetadata>();
                        // Caches each found name-to-id lookup. Names with no matching profile are
                        // not cached, so each of their reports scans again and is logged.
                        Dictionary<string, string> map = new();
                        foreach (var report in metadatas)
                        {
                            if (!map.TryGetValue(report.DataSource, out var dataSource))
                            {
                                // The name match uses string.Equals, so it is ordinal and
                                // case-sensitive.
                                dataSource = Array.Find(OldProfiles, p => p.DataSource.Name.Equals(report.DataSource))?.DataSource.Id;
                                if (string.IsNullOrEmpty(dataSource))
                                {
                                    LogHelper.Log(Res.DebugGeneralMessage, $"Cannot find profile for the report {report.Id} in {report.DataSource}");
                                    // A report without a matching profile is neither copied nor
                                    // written to the new metadata.
                                    continue;
                                }
                                map.Add(report.DataSource, dataSource);
                            }
                            report.DataSource = dataSource;
                            // For reserved names, the built-in template from the commonSchema
                            // folder is copied instead of the old file, saved under the report id.
                            // File.Copy without overwrite throws if the target already exists.
                            if (ReportNameHelper.IsReservedNames(report.Name, false))
                            {
                                File.Copy(Path.Combine(ReportTemplateManager.DefaultReportPath, "commonSchema", $"{report.Name}.xml"), Path.Combine(toPath, $"{report.Id}.xml"));
                            }
                            else
                            {
                                UpdateReport(Path.Combine(fromPath, $"{report.Id}.xml"), Path.Combine(toPath, $"{report.Id}.xml"));
                            }
                            LogHelper.Log(Res.DebugGeneralMessage, $"Copying saved report {report.Id}");
                            filteredMetadatas.Add(report);
                        }
                        // The metadata is written only when the old file held at least one entry.
                        // It lists only the copied reports, each with its id-based DataSource, and
                        // replaces any existing file.
                        File.WriteAllText(Path.Combine(toPath, "reports_metadata.json"), JsonConvert.SerializeObject(filteredMetadatas));
                    }
                }
                else
                {
                    LogHelper.Log(Res.DebugGeneralMessage, $"Unable to locate the metadata file at {metadataFile}, skipping copy old saved reports.");
                }

                // The ids of all old profiles are returned, even those whose reports were skipped.
                return OldProfiles.Select(p => p.DataSource.Id).ToArray();
            }
            catch (Exception ex)
            {
                // MigrationManagement only writes "Finished" after a successful return. With
                // "Interrupted" stored here, IsNeedMigration returns false afterwards.
                RegistryHelper.SetValueToHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated", "Interrupted");
                throw LogHelper.LogWhenThrow(
                    AuditResourceHelper.CreateException(Res.ErrorMigrationConvertLegacyConfig, ex, ex.Message),
                    null);
            }
        }

        /// <summary>
        /// Deserializes the old report, sets SchemaId to "commonSchema" and writes it as indented
        /// XML to the new path.
        /// </summary>
        private void UpdateReport(string oldPath, string newPath)
        {
            SavedReport? res = null;
            using (var reader = XmlReader.Create(oldPath))
            {
                res = Serializer.Deserialize(reader) as SavedReport;
            }

            res.SchemaId = "commonSchema";

            using (var writer = XmlWriter.Create(newPath, XmlSettings)) { Serializer.Serialize(writer, res); }
        }

        /// <summary>
        /// Resets ImporterStatus, then tries to delete the index catalog. The search catalog is
        /// tried only when an index catalog is set and the two names differ, so a shared catalog is
        /// deleted just once. A failed deletion is logged as a warning and does not stop the
        /// migration.
        /// </summary>
        private async Task CleanupCatalogs(DataSourceProfile profile, CancellationToken cancellationToken = default)
        {
            profile.ImporterStatus = null;
            if (!string.IsNullOrEmpty(profile.IndexCatalog?.Catalog))
            {
                try
                {
                    await profile.BuildCatalogHelperForIndex(Configuration).StopAndDeleteCatalog(profile.IndexCatalog.Catalog, cancellationToken).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    LogHelper.Log(
                        AuditResourceHelper.CreateException(Res.WarnMigrationFailedToDeleteOldCatalog, ex, profile.IndexCatalog.Catalog, profile.DataSource.Id),
                        null);
                }
                if (!string.IsNullOrEmpty(profile.SearchCatalog?.Catalog) && profile.SearchCatalog.Catalog != profile.IndexCatalog.Catalog)
                {
                    try
                    {
                        await profile.BuildCatalogHelperForSearch(Configuration).StopAndDeleteCatalog(profile.SearchCatalog.Catalog, cancellationToken).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log(
                            AuditResourceHelper.CreateException(Res.WarnMigrationFailedToDeleteOldCatalog, ex, profile.SearchCatalog.Catalog, profile.DataSource.Id),
                            null);
                    }
                }
            }
        }

        /// <summary>
        /// On the same instance after Migrate, the cached profiles already have null catalogs, so
        /// this only resets ImporterStatus on them.
        /// </summary>
        public async Task CleanUp(CancellationToken cancellationToken = default)
        {
            foreach (var profile in OldProfiles)
            {
                await CleanupCatalogs(profile, cancellationToken).ConfigureAwait(false);
            }
        }
    }
}
