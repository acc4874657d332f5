/*
 * Changes a data source profile's indexing state (re-index, pause, resume) while keeping the
 * background importer away from that data source. Callers choose the guard: with stopSchedule
 * true, the whole AuditImporterService schedule is stopped and restarted in a finally block;
 * otherwise a per-data-source lock from LockBuilder is taken, with four attempts, and disposed in
 * finally. After each change the profile's entry in CachedProfileManager is deleted, so later
 * reads do not return the earlier cached copy. Each method mutates the given profile object and
 * returns that same instance.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService.Services
{
    public sealed class DataSourceManagement
    {
        private AuditImporterService AuditImporterService { get; }
        private CachedProfileManager CachedProfileManager { get; }

        /// <summary>
        /// Maps a data source id to a new IImporterLocker; ReIndex and Pause each build one per
        /// call.
        /// </summary>
        private Func<string, IImporterLocker> LockBuilder { get; }

        public DataSourceManagement(CachedProfileManager cachedProfileManager, AuditImporterService auditImporterService, Func<string, IImporterLocker> lockBuilder)
        {
            AuditImporterService = auditImporterService;
            CachedProfileManager = cachedProfileManager;
            LockBuilder = lockBuilder;
        }

        /// <summary>
        /// An empty schemaId keeps the profile's current schema; only a non-empty value replaces
        /// it.
        /// </summary>
        internal async Task<DataSourceProfile> ReIndex(DataSourceProfile profile, string schemaId = "", bool stopSchedule = false, CancellationToken cancellationToken = default)
        {
            if (stopSchedule)
            {
                AuditImporterService.StopSchedule();
            }

            IImporterLocker? locker = null;
            try
            {
                if (!stopSchedule)
                {
                    locker = LockBuilder(profile.DataSource.Id);
                    // Attempts i = 0 to 3 run back to back with no wait in this loop; the first
                    // success breaks out, and only a failure at i == 3 logs and throws the "data
                    // source is processing" exception.
                    for (int i = 0; i < 4; i++)
                    {
                        if (locker.Acquire())
                        {
                            break;
                        }
                        else if (i == 3)
                        {
                            LogHelper.Log(ResourceWrapper.DebugThreadingLockedByOthers, new[] { profile.DataSource.Id });
                            throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnDatasourceIsProcessing, false, profile.DataSource.Id));
                        }
                    }
                }

                // The cache entry is dropped before the catalog is cleared, so it is already gone
                // if clearing later throws.
                CachedProfileManager.DeleteCache(profile.Id);
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Delete cached item for {profile.DataSource.Id}");

                var catalogHelper = profile.BuildCatalogHelper(Configuration.Instance, false);

                // clear and delete catalog
                cancellationToken.ThrowIfCancellationRequested();
                await catalogHelper.ClearCatalog(profile.IndexCatalog.Catalog, cancellationToken).ConfigureAwait(false);
                // Clearing the importer status and the Initialized flag leaves the profile
                // matching the now-empty catalog.
                profile.ImporterStatus = null;
                profile.IndexCatalog.Initialized = false;

                if (!string.IsNullOrEmpty(schemaId))
                {
                    profile.SchemaId = schemaId;
                }

                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Clear indexing status for {profile.DataSource.Id}");

                return profile;
            }
            finally
            {
                // The finally block restores the schedule with argument 0 (Pause uses 2) or
                // releases the lock, on success and on failure alike.
                if (stopSchedule)
                {
                    AuditImporterService.StartSchedule(0);
                }
                else
                {
                    // The locker is null if LockBuilder itself threw; it is disposed even when
                    // acquisition failed.
                    locker?.Dispose();
                }
            }
        }

        internal async Task<DataSourceProfile> Pause(DataSourceProfile profile, bool stopSchedule = false, CancellationToken cancellationToken = default)
        {
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Pausing processing for {profile.DataSource.Id}");

            if (stopSchedule)
            {
                AuditImporterService.StopSchedule();
            }

            IImporterLocker? locker = null;
            try
            {
                if (!stopSchedule)
                {
                    locker = LockBuilder(profile.DataSource.Id);
                    for (int i = 0; i < 4; i++)
                    {
                        if (locker.Acquire())
                        {
                            break;
                        }
                        else if (i == 3)
                        {
                            LogHelper.Log(ResourceWrapper.DebugThreadingLockedByOthers, new[] { profile.DataSource.Id });
                            throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnDatasourceIsProcessing, false, profile.DataSource.Id));
                        }
                    }
                }

                profile.IsPaused = true;
                CachedProfileManager.DeleteCache(profile.Id);
                // No asynchronous work happens here; Task.FromResult only returns the profile
                // through the async signature.
                return await Task.FromResult(profile).ConfigureAwait(false);
            }
            finally
            {
                if (stopSchedule)
                {
                    AuditImporterService.StartSchedule(2);
                }
                else
                {
                    locker?.Dispose();
                }
            }
        }

        /// <summary>
        /// Unlike Pause, this method takes no per-data-source lock; the only guard is the optional
        /// schedule stop, and the restart uses argument 0.
        /// </summary>
        internal async Task<DataSourceProfile> Resume(DataSourceProfile profile, bool stopSchedule = false, CancellationToken cancellationToken = default)
        {
            if (stopSchedule)
            {
                AuditImporterService.StopSchedule();
            }
            try
            {
                profile.IsPaused = false;
                CachedProfileManager.DeleteCache(profile.Id);
                return await Task.FromResult(profile).ConfigureAwait(false);
            }
            finally
            {
                if (stopSchedule)
                {
                    AuditImporterService.StartSchedule(0);
                }
            }
        }
    }
}
