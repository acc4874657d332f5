/*
 * Chooses a migration from the registry value OldVersion and delegates to it. Versions 10.0–10.4
 * use MigrateFrom104, 10.5 uses MigrateFromPreview, and any other version gets no migration.
 * Before migrating, it checks the search server's version, pauses the importer schedule and
 * records the "Migrating" state. It writes "Finished" on success, and Skip writes "Skipped".
 */
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Threading;
using System.Threading.Tasks;
using Res = Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper;

namespace Obnevio.AuditAnalytics.ImportService.Migrations
{
    public sealed class MigrationManagement : IMigration
    {
        /// <summary>
        /// Chosen on the first IsNeedMigration call that finds a supported version, then reused
        /// even if the registry changes later.
        /// </summary>
        private IMigration? migrationExecutor;

        private AuditImporterService ImporterService { get; }
        private IServiceProvider ServiceProvider { get; }
        private Configuration Configuration { get; }
        public MigrationManagement(IServiceProvider serviceProvider, AuditImporterService importerService, Configuration configuration)
        {
            ServiceProvider = serviceProvider;
            ImporterService = importerService;
            Configuration = configuration;
        }

        public bool IsNeedMigration()
        {
            // determine if need migration and which version need to migrate
            var previousVersion = RegistryHelper.GetValueFromHKLM("SOFTWARE\\Obnevio\\Audit Trail", "OldVersion");
            if (string.IsNullOrEmpty(previousVersion)) { return false; }
            if (migrationExecutor is null)
            {
                // The Version constructor throws on a malformed string. For example, "10.4.2"
                // gives Major 10 and Minor 4, so MigrateFrom104 is used; "10.5" gives
                // MigrateFromPreview; "10.6" and "11.0" return false.
                var previous = new Version(previousVersion);
                if (previous.Major == 10)
                {
                    if (previous.Minor < 5)
                    {
                        migrationExecutor = new MigrateFrom104(ServiceProvider);
                    }
                    else if (previous.Minor == 5)
                    {
                        migrationExecutor = new MigrateFromPreview(ServiceProvider);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            // The chosen executor's check may itself write the "Migrated" registry value.
            return migrationExecutor.IsNeedMigration();
        }

        public Migratable GetMigratableData()
        {
            if (!IsNeedMigration())
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(Res.WarnMigrationNoData), null);
            }
            // This cannot be null, because IsNeedMigration only returns true after an executor has
            // been assigned.
            return migrationExecutor!.GetMigratableData();
        }

        public async Task<string[]> Migrate(CancellationToken cancellationToken = default)
        {
            if (!IsNeedMigration())
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(Res.WarnMigrationNoData), null);
            }

            // The search server must be reachable and at least MinFtsBinVersion before any state
            // changes; otherwise it throws and nothing is migrated.
            var fts = CatalogHelper.GetFtsVersion(Configuration.EffectiveFts.SearchServer);
            if (fts is null)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(Res.ErrorLfftsConnection, Configuration.EffectiveFts.SearchServer.Host), null);
            }
            else
            {
                if (new Version(fts.BinaryVersion) < AuditUtils.Models.FtsVersionInfo.MinFtsBinVersion)
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(Res.ErrorLfftsVersion, Configuration.EffectiveFts.SearchServer.Host), null);
                }
            }

            // The schedule is stopped before marking "Migrating", and the finally block restarts
            // it whether migration succeeds or fails. On failure "Finished" is not written.
            ImporterService.StopSchedule();
            RegistryHelper.SetValueToHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated", "Migrating");
            try
            {
                var result = await migrationExecutor!.Migrate(cancellationToken).ConfigureAwait(false);
                RegistryHelper.SetValueToHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated", "Finished");
                LogHelper.Log(Res.InfoMigrationSucceed);
                return result;
            }
            finally
            {
                ImporterService.StartSchedule();
            }
        }

        public void Skip()
        {
            // MigrateFromPreview's check treats "Skipped" as not needing migration.
            RegistryHelper.SetValueToHKLM("SOFTWARE\\Obnevio\\Audit Trail", "Migrated", "Skipped");
        }
    }
}
