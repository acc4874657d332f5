/*
 * Extension methods on DataSourceProfile that manage its full-text-search catalogs, data
 * retention, report templates and import status. A per-profile SemaphoreSlim, keyed by profile Id
 * in a static dictionary, serializes the methods that change catalog state. Lock-taking wrappers
 * delegate to private "WithoutLock" variants, and a method that already holds the lock calls the
 * variant directly. Catalogs move through a side-by-side cycle: SetupSxsCatalog resets
 * IndexCatalog to an empty uninitialized entry, TryInitIndexCatalog creates or resolves and
 * initializes it, and TrySwitchSearchCatalog or TryUpdateSearchCatalog promote it to SearchCatalog
 * and clear IndexCatalog. Every FTS call goes through a CatalogHelper built from either the index
 * or the search catalog details.
 */
using Obnevio.AuditAnalytics.AuditUtils;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    using Properties = Obnevio.AuditAnalytics.I18n.Properties;

    internal static class DataSourceProfileExtensions
    {
        /// <summary>
        /// One semaphore per profile Id, shared by every profile instance with that Id; this class
        /// never removes entries, so the dictionary grows by one per distinct Id.
        /// </summary>
        private static readonly ConcurrentDictionary<string, SemaphoreSlim> ExclusiveOperationLock = new ConcurrentDictionary<string, SemaphoreSlim>();

        internal static SemaphoreSlim GetExclusiveLock(this DataSourceProfile profile)
        {
            // GetOrAdd builds a new SemaphoreSlim on every call even when the key exists, but only
            // the stored one is returned, so callers with the same Id share it. A count of 1 makes
            // it a non-reentrant mutex: a method holding it must not call a lock-taking wrapper. A
            // null profile throws here on Id.
            return ExclusiveOperationLock.GetOrAdd(profile.Id, new SemaphoreSlim(1, 1));
        }
        internal static async Task Initialize(this DataSourceProfile profile, Configuration config, CancellationToken cancellationToken = default)
        {
            // Runs before catalog creation so a new data source always has a non-null Retention.
            profile.SetDefaultRetentionWhenAddDataSource();

            var catalogName = config.EffectiveFts.BuildCatalogName(profile.DataSource);

            var catalogHelper = new CatalogHelper(new FtsDetails
            {
                Host = config.EffectiveFts.IndexServer.Host,
            },
            config,
            profile.SchemaId,
            profile.GetLogAttributes(true, false));

            string catalogId = await catalogHelper.CreateCatalog(catalogName, default(string), default(string), cancellationToken).ConfigureAwait(false);

            // The freshly created catalog serves as the search catalog, and IndexCatalog is
            // cleared, so the profile starts with a single catalog for both roles.
            profile.SearchCatalog = new CatalogDetails
            {
                CatalogName = catalogName,
                Catalog = catalogId,
            };

            profile.IndexCatalog = default(CatalogDetails);
        }

        internal static async Task<bool> TryInitIndexCatalog(this DataSourceProfile profile, Configuration config, IAuditCatalogRetriever retriever, string moduleName = default, CancellationToken token = default)
        {
            // Checked before locking because GetExclusiveLock dereferences profile.Id.
            if (profile == null)
            {
                return default;
            }

            // Waiting sits outside the try, so a cancelled wait throws without reaching the
            // finally and never releases a semaphore it did not acquire.
            await GetExclusiveLock(profile).WaitAsync(token).ConfigureAwait(false);

            try
            {
                // Returns false, not true, when there is nothing to do; true is returned only
                // after a full initialization.
                if (profile.IndexCatalog?.Initialized == true)
                {
                    return default;
                }

                var logAttributes = profile.GetLogAttributes(false, false).Append("module_name", moduleName);
                LogHelper.Log(Properties.ResourceWrapper.InfoDatasourceInitialize, logAttributes, profile.DataSource.Id);
                profile.IndexCatalog = profile.IndexCatalog.FillIndexCatalogInfo(config.EffectiveFts, true);

                var catalogHelper = profile.BuildCatalogHelper(config);

                // True when side-by-side indexing is on and an initialized search catalog already
                // exists; the new index catalog is then built next to it and swapped in later by
                // TrySwitchSearchCatalog instead of replacing it at once.
                bool needsSwitchSearch = config.EffectiveFts.EnableIndexingSideBySide && profile.SearchCatalog?.Initialized == true;

                if (string.IsNullOrEmpty(profile.IndexCatalog.CatalogName))
                {
                    profile.IndexCatalog.CatalogName = config.EffectiveFts.BuildCatalogName(profile.DataSource); // When index/search are using sxs, this is not the path of index/search, just token.
                    if (needsSwitchSearch)
                    {
                        // Appends the local time to the second as "_" plus 14 digits, so each
                        // rebuild gets a distinct name from the current search catalog.
                        profile.IndexCatalog.CatalogName += DateTime.Now.ToString("_yyyyMMddHHmmss");

                        var searchCatalog = await catalogHelper.GetCatalog(profile.SearchCatalog.Catalog).ConfigureAwait(false);
                        // The new catalog's path is placed in the same directory as the existing
                        // search catalog's file.
                        profile.IndexCatalog.CatalogPath = Path.Combine(Path.GetDirectoryName(searchCatalog.CatalogPath), profile.IndexCatalog.CatalogName);

                        // The unique name doubles as the reindex token that the switch later
                        // compares against the token stored in the search catalog.
                        profile.SearchCatalog.ReindexToken = profile.IndexCatalog.CatalogName;
                    }
                }

                // For non-general data sources without a catalog id yet, the retriever supplies
                // the name (Item1) and id (Item2), overriding any name set above.
                if (!profile.DataSource.IsGeneral() && retriever != null && profile.IndexCatalog.Catalog == null)
                {
                    var auditCatalog = await retriever.GetAuditCatalog(profile.DataSource, profile.IndexCatalog, catalogHelper).ConfigureAwait(false);
                    profile.IndexCatalog.CatalogName = auditCatalog.Item1;
                    profile.IndexCatalog.Catalog = auditCatalog.Item2;
                }

                await catalogHelper.InitCatalog(profile.IndexCatalog.Catalog, token).ConfigureAwait(false);

                // Calls the WithoutLock variant because this method already holds the count-1
                // semaphore; the locking wrapper would wait on itself forever.
                if (profile.Retention != null)
                {
                    await profile.TrySetDataRetentionWithoutLock(profile.IndexCatalog.Catalog, config, token).ConfigureAwait(false);
                }

                await catalogHelper.SetAuditTrailInfoToCatalog(profile.IndexCatalog.Catalog, profile.DataSource.Id, profile.SchemaId, token).ConfigureAwait(false);

                profile.IndexCatalog.Initialized = true;

                // Without a pending switch, the initialized index catalog is promoted directly to
                // search catalog with the search server details, and IndexCatalog is cleared.
                if (!needsSwitchSearch)
                {
                    profile.SearchCatalog = new CatalogDetails(config.EffectiveFts.SearchServer)
                    {
                        Catalog = profile.IndexCatalog.Catalog,
                        CatalogName = profile.IndexCatalog.CatalogName,
                        Initialized = profile.IndexCatalog.Initialized,
                    };

                    profile.IndexCatalog = default(CatalogDetails);
                }
                else
                {
                    // Stores the token in the new catalog; TrySwitchSearchCatalogWithoutLock reads
                    // the token back from the search catalog to decide whether the swap still has
                    // to happen.
                    await catalogHelper.SetReindexTokenToCatalog(profile.IndexCatalog.Catalog, profile.SearchCatalog.ReindexToken, token).ConfigureAwait(false);
                }

                LogHelper.Log(Properties.ResourceWrapper.InfoDatasourceInitialized, logAttributes, profile.DataSource.Id);
                return true;
            }
            finally
            {
                // Runs on every exit, including exceptions from FTS calls; profile fields changed
                // before a failure are kept.
                GetExclusiveLock(profile).Release();
            }
        }

        internal static async Task<bool> TryUpdateSearchCatalog(this DataSourceProfile profile, FtsDetails ftsInfo, CancellationToken token = default)
        {
            // A null profile throws here, before the null check inside the WithoutLock variant is
            // reached.
            await GetExclusiveLock(profile).WaitAsync(token).ConfigureAwait(false);
            try
            {
                return profile.TryUpdateSearchCatalogWithoutLock(ftsInfo);
            }
            finally
            {
                GetExclusiveLock(profile).Release();
            }
        }

        /// <summary>
        /// Promotes the index catalog id to the search catalog without any FTS calls. Returns false
        /// when there is no index catalog, or when both already share an id; in that case
        /// IndexCatalog is left in place.
        /// </summary>
        private static bool TryUpdateSearchCatalogWithoutLock(this DataSourceProfile profile, FtsDetails ftsInfo)
        {
            if (profile?.IndexCatalog == null)
            {
                return false;
            }
            if (profile.SearchCatalog == null || profile.SearchCatalog.Catalog != profile.IndexCatalog.Catalog)
            {
                // An existing search catalog keeps its other details; only its id is replaced.
                if (profile.SearchCatalog == null)
                {
                    profile.SearchCatalog = new CatalogDetails(ftsInfo);
                }

                profile.SearchCatalog.Catalog = profile.IndexCatalog.Catalog;
                profile.SearchCatalog.Initialized = true;
                profile.IndexCatalog = default(CatalogDetails);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Switch to the new index once the new catalog is ready. closed cloud catalog does not support sxs.
        /// </summary>
        /// <returns> whether updated search token in profile</returns>
        internal static async Task<bool> TrySwitchSearchCatalog(this DataSourceProfile profile, Configuration config, CancellationToken cancellationToken = default)
        {
            await GetExclusiveLock(profile).WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                return await profile.TrySwitchSearchCatalogWithoutLock(config, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                GetExclusiveLock(profile).Release();
            }
        }

        private static async Task<bool> TrySwitchSearchCatalogWithoutLock(this DataSourceProfile profile, Configuration config, CancellationToken cancellationToken = default)
        {
            // Returns false in cloud mode, when either catalog is missing, or when both point to
            // the same catalog, leaving the profile unchanged.
            if (config.CloudMode || profile?.SearchCatalog == null || profile?.IndexCatalog == null || profile.IndexCatalog.Catalog == profile.SearchCatalog.Catalog)
            {
                return default;
            }

            // Prefers the token recorded during TryInitIndexCatalog and falls back to the index
            // catalog name when none was recorded.
            string targetToken = string.IsNullOrEmpty(profile.SearchCatalog.ReindexToken) ? profile.IndexCatalog.CatalogName : profile.SearchCatalog.ReindexToken;

            // With neither value there is nothing to compare against, so the profile is left as is
            // and false is returned.
            if (string.IsNullOrEmpty(targetToken))
            {
                LogHelper.Log(Properties.ResourceWrapper.ErrorCatalogSxsStatusCorrupted, profile.Id);
                return false;
            }

            CatalogHelper searchCatalogHelper = profile.BuildCatalogHelperForSearch(config);
            CatalogHelper indexCatalogHelper = profile.BuildCatalogHelperForIndex(config);
            try
            {
                // Both catalogs are started before use; a failure returns false with the profile
                // untouched, so a later call can retry the whole switch.
                await searchCatalogHelper.StartCatalog(profile.SearchCatalog.Catalog).ConfigureAwait(false);
                await indexCatalogHelper.StartCatalog(profile.IndexCatalog.Catalog).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                LogHelper.Log(AuditResourceHelper.CreateException(Properties.ResourceWrapper.ErrorCatalogSxsFailedStart, e, profile.Id));
                return false; // let the FTS compenate the catalog, and waiting for next loop to switch again.
            }

            // If the search catalog already carries the target token, the swap was done earlier,
            // and only the index catalog cleanup below runs.
            var currentReindexToken = await searchCatalogHelper.GetReindexTokenFromCatalog(profile.SearchCatalog?.Catalog).ConfigureAwait(false);
            // Cancellation is honoured here, after the reads and before anything is stopped or
            // replaced.
            cancellationToken.ThrowIfCancellationRequested(); // don't try witch catalog when process got cancelled.

            if (targetToken != currentReindexToken)
            {
                try
                {
                    // Both catalogs are stopped before the index file is replaced, and only the
                    // search catalog is restarted; the index catalog stays stopped for deletion.
                    await searchCatalogHelper.StopCatalog(profile.SearchCatalog.Catalog).ConfigureAwait(false);
                    await indexCatalogHelper.StopCatalog(profile.IndexCatalog.Catalog).ConfigureAwait(false);

                    await searchCatalogHelper.ReplaceCatalogIndexFile(originalCatalogId: profile.SearchCatalog.Catalog, shadowCatalogId: profile.IndexCatalog.Catalog).ConfigureAwait(false);

                    await searchCatalogHelper.StartCatalog(profile.SearchCatalog.Catalog).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    // Switch failures are logged and rethrown; the profile still holds both
                    // catalogs and the token, so the state is not cleared.
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(Properties.ResourceWrapper.ErrorCatalogSxsFailedSwitch, e, profile.Id));
                }
            }

            try
            {
                // A failed delete only logs a warning; the profile fields below are cleared either
                // way and true is returned.
                await indexCatalogHelper.StopAndDeleteCatalog(profile.IndexCatalog.Catalog).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                LogHelper.Log(AuditResourceHelper.CreateException(Properties.ResourceWrapper.WarnCatalogSxsFailedDelete, e, profile.Id));
            }

            profile.IndexCatalog = default;
            profile.SearchCatalog.ReindexToken = default;
            return true;
        }

        internal static async Task<bool> TryMigrateReports(this DataSourceProfile profile, IReportTemplateManagement reportTemplateManager, IImportStatusReporter reporter)
        {
            // Returns true only when migration succeeded; on a failed migration ReportVersion is
            // unchanged, so the next call tries again.
            if (reportTemplateManager == null || profile.ReportVersion == ReportCommon.CurrentReportVersion)
            {
                return default;
            }

            await reporter.AddStatus(DateTime.UtcNow, profile.DataSource.Id, "migrate old reports").ConfigureAwait(false);
            var fromVersion = profile.ReportVersion;
            LogHelper.Log(Properties.ResourceWrapper.InfoStartMigrateReport, profile.CustomerId, profile.DataSource.Id, fromVersion, ReportCommon.CurrentReportVersion);
            if (await reportTemplateManager.MigrateReports(profile.Id, profile.ReportVersion).ConfigureAwait(false))
            {
                profile.ReportVersion = ReportCommon.CurrentReportVersion;
                LogHelper.Log(Properties.ResourceWrapper.InfoFinishMigrateReport, profile.CustomerId, profile.DataSource.Id, fromVersion, ReportCommon.CurrentReportVersion);
                return true;
            }

            return default;
        }

        /// <summary>
        /// Returns true whenever an upload was attempted, even if InitDefaultReports returned
        /// false; ReportUploaded holds the outcome, so a failed attempt runs again on the next
        /// call.
        /// </summary>
        internal static async Task<bool> TryInitDefaultReports(this DataSourceProfile profile, IReportTemplateManagement reportTemplateManager, IImportStatusReporter reporter)
        {
            if (reportTemplateManager == null || profile.ReportUploaded)
            {
                return default;
            }

            await reporter.AddStatus(DateTime.UtcNow, profile.DataSource.Id, "upload default reports").ConfigureAwait(false);
            LogHelper.Log(Properties.ResourceWrapper.InfoImportDefaultReportUploading, profile.CustomerId, profile.DataSource.Id);

            profile.ReportUploaded = await reportTemplateManager.InitDefaultReports(profile.Id, profile.SchemaId).ConfigureAwait(false);
            if (profile.ReportUploaded)
            {
                // Freshly uploaded defaults are already at the current version, so
                // TryMigrateReports skips them afterwards.
                profile.ReportVersion = ReportCommon.CurrentReportVersion;
            }

            LogHelper.Log(Properties.ResourceWrapper.InfoImportDefaultReportUploaded, profile.CustomerId, profile.DataSource.Id);
            return true;
        }

        internal static CatalogHelper BuildCatalogHelper(this DataSourceProfile profile, Configuration config, bool useSearchCatalog = false)
        {
            // Defaults to the index catalog; TryInitIndexCatalog and SetupSxsCatalogWithoutLock
            // rely on this default.
            return useSearchCatalog ? profile.BuildCatalogHelperForSearch(config) : profile.BuildCatalogHelperForIndex(config);
        }

        internal static CatalogHelper BuildCatalogHelperForIndex(this DataSourceProfile profile, Configuration config)
        {
            // A null IndexCatalog passes null details to CatalogHelper.
            return new CatalogHelper(
                profile.IndexCatalog?.Normalize(config),
                config,
                profile.SchemaId,
                profile.GetLogAttributes(true, false));
        }

        internal static CatalogHelper BuildCatalogHelperForSearch(this DataSourceProfile profile, Configuration config)
        {
            return new CatalogHelper(
                profile.SearchCatalog?.Normalize(config),
                config,
                profile.SchemaId,
                profile.GetLogAttributes(true, false));
        }

        /// <summary>
        /// cleanup the index catalog if the token mismatch
        /// </summary>
        internal static async Task SetupSxsCatalog(this DataSourceProfile profile, Configuration config, CancellationToken cancellationToken = default)
        {
            await GetExclusiveLock(profile).WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                await profile.SetupSxsCatalogWithoutLock(config, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                GetExclusiveLock(profile).Release();
            }
        }

        internal static async Task SetupSxsCatalogWithoutLock(this DataSourceProfile profile, Configuration config, CancellationToken cancellationToken = default)
        {
            // Built from IndexCatalog before the check below, so the deletion targets the index
            // catalog's server details.
            var catalogHelper = profile.BuildCatalogHelper(config);

            // cleanup the index catalog if the token mismatch
            if (profile.SearchCatalog != profile.IndexCatalog) // Task run mode and sxs
            {
                // When the catalogs differ but the index catalog has no id, nothing is deleted and
                // IndexCatalog is left as it is.
                if (!string.IsNullOrEmpty(profile.IndexCatalog?.Catalog))
                {
                    try
                    {
                        await catalogHelper.StopAndDeleteCatalog(profile.IndexCatalog.Catalog, cancellationToken).ConfigureAwait(false);
                    }
                    catch (FaultException<Obnevio.SearchUtility.FtsFaultContract> e) when (e.Detail.ErrorId == "C0008084") // Only swallow exceptions of not found catalog 
                    {
                        // swallow
                    }
                    catch (Exception e)
                    {
                        LogHelper.DebugLevelLog(e);
                    }

                    LogHelper.Log(Properties.ResourceWrapper.InfoCatalogSxsUpdated, profile.DataSource.Id);
                    // An entry with no name or id makes TryInitIndexCatalog build a new catalog
                    // name and create the catalog.
                    profile.IndexCatalog = new CatalogDetails() { Initialized = false };
                }
            }
            else
            {
                LogHelper.Log(Properties.ResourceWrapper.InfoCatalogSxsEnabled, profile.DataSource.Id);
                // Reached when both properties compare equal, for example both null or the same
                // object; the profile gets a fresh index entry alongside its search catalog.
                profile.IndexCatalog = new CatalogDetails() { Initialized = false };
            }

            // Runs on every path, so importing and indexing restart from scratch for the new index
            // catalog.
            profile.ResetImportStatus();
        }

        internal static async Task TrySetDataRetention(this DataSourceProfile profile, string catalogId, Configuration config, CancellationToken cancellationToken = default)
        {
            await GetExclusiveLock(profile).WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                await profile.TrySetDataRetentionWithoutLock(catalogId, config, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                GetExclusiveLock(profile).Release();
            }
        }

        /// <summary>
        /// An empty id is a no-op; any failure is only logged, so catalog initialization continues
        /// without retention.
        /// </summary>
        private static async Task TrySetDataRetentionWithoutLock(this DataSourceProfile profile, string catalogId, Configuration config, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(catalogId))
            {
                return;
            }

            try
            {
                // Uses the search catalog's helper details even when the id given is the index
                // catalog's, as in TryInitIndexCatalog.
                await profile.BuildCatalogHelperForSearch(config).SetDataRentention(catalogId, profile.Retention, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception e) // do not interrupt the execution
            {
                LogHelper.Log(Properties.ResourceWrapper.DebugGeneralMessage, "Failed to set dataRetention for " + profile?.Id + ", as " + e.Message);
            }
        }

        /// <summary>
        /// Runs without the per-profile lock. Returns false when the id is empty or the retention
        /// already matches.
        /// </summary>
        internal static async Task<bool> TryUpdateDataRetention(this DataSourceProfile profile, string catalogId, Configuration config, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(catalogId))
            {
                return default;
            }

            var catalogHelper = profile.BuildCatalogHelperForSearch(config);

            var currentRetention = await catalogHelper.GetDataRentention(catalogId, cancellationToken).ConfigureAwait(false);

            // Zero from SortComparer means the stored and profile retentions are equivalent, so no
            // FTS write is made.
            var comparision = RetentionOptions.SortComparer.Compare(currentRetention, profile.Retention);
            if (comparision == 0)
            {
                return default;
            }

            LogHelper.Log(Properties.ResourceWrapper.InfoDataAgeChanged, profile?.GetLogAttributes(false, false), profile?.Id);

            // The result is true only when the current retention sorts before the profile's
            // (comparison below zero) and side-by-side indexing is enabled; for example a
            // comparison of -1 with side-by-side enabled yields true, while a positive comparison
            // yields false.
            await catalogHelper.SetDataRentention(catalogId, profile.Retention, cancellationToken).ConfigureAwait(false);

            // Special process for multi-factor report index for ADFS, as it was skipped during the very first try to update retention
            return comparision < 0 && config.EffectiveFts.EnableIndexingSideBySide;
        }

        internal static void SetDefaultRetentionWhenAddDataSource(this DataSourceProfile profile)
        {
            // An existing retention is kept; only a missing one is filled with defaults.
            if (profile.Retention == null)
            {
                profile.Retention = new RetentionOptions();
            }
        }

        internal static void ResetImportStatus(this DataSourceProfile profile)
        {
            if (profile == null)
            {
                return;
            }

            // Nulling the status first makes ResetIndexingProgress take its null branch, so the
            // profile always ends with a brand-new ImporterStatus holding only a fresh progress
            // object.
            profile.ImporterStatus = default(ImporterStatus); // treat all data as new data
            profile.ResetIndexingProgress();
        }

        internal static void ResetIndexingProgress(this DataSourceProfile profile)
        {
            if (profile == null)
            {
                return;
            }

            // When a status exists, only its indexing progress is replaced and its other fields
            // are kept.
            if (profile.ImporterStatus == null)
            {
                profile.ImporterStatus = new ImporterStatus()
                {
                    IndexingProgress = new CatalogIndexProgress(),
                };
                return;
            }

            profile.ImporterStatus.IndexingProgress = new CatalogIndexProgress();
        }
    }
}
