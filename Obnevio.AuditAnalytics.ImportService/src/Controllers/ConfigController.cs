/*
 * Exposes the import service's configuration as an ASP.NET Core API: full-text search server
 * settings and catalog folder, each data source profile's search catalog (status, start, stop,
 * detach, attach), data retention options, audit log source folders, a server-side folder browser,
 * the service account, a first-run flag and a disk-full check. Settings changes are written to the
 * shared Configuration object and then persisted with Configuration.Save(). Catalog endpoints load
 * a profile through ProfileManager, act on the catalog through CatalogManagement and save the
 * profile back. Endpoints that change a profile's catalog do so while holding that profile's
 * exclusive lock. Folder changes can start side-by-side reindexing of the data sources they affect
 * when EffectiveFts.EnableIndexingSideBySide is set.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Linq;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ImportService.Services;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Microsoft.AspNetCore.Mvc;
using Obnevio.AuditAnalytics.ImportService.Models;
using System.Collections.Generic;
using Obnevio.AuditAnalytics.Utility.Helper;
using System.Security.Principal;
using System.ServiceModel;
using Obnevio.AuditAnalytics.MessageUtil;
using System.Threading;

namespace Obnevio.AuditAnalytics.ImportService.Controllers
{
    [ApiController]
    [Route("api/v1/import-service/[controller]")]
    [FtsValidationActionFilter]
    public class ConfigController : ControllerBase
    {
        /// <summary>
        /// Registry value name under the product's HKLM key; an empty value means first-run setup
        /// has not been finished.
        /// </summary>
        const string FirstAccessKeyName = "FirstAccessAt";
        /// <summary>
        /// Dependencies come in through the constructor and are exposed read-only for the actions
        /// below.
        /// </summary>
        public Configuration Configuration { get; }
        public CatalogManagement CatalogManagement { get; }
        public ProfileManager.IProfileManager ProfileManager { get; }
        public AuditImporterService ImporterService { get; }
        public FolderManagement FolderManagement { get; }
        public ProfileManagement ProfileManagement { get; }
        public DataSourceManagement DataSourceManagement { get; }

        public ConfigController(Configuration configuration, CatalogManagement catalogManagement, ProfileManager.IProfileManager profileManager, AuditImporterService importerService, FolderManagement folderManagement, ProfileManagement profileManagement, DataSourceManagement dataSourceManagement)
        {
            Configuration = configuration;
            CatalogManagement = catalogManagement;
            this.ProfileManager = profileManager;
            ImporterService = importerService;
            FolderManagement = folderManagement;
            ProfileManagement = profileManagement;
            DataSourceManagement = dataSourceManagement;
        }

        [HttpGet("lffts")]
        public async Task<ActionResult<FtsConfig>> GetFtsConfig(bool withStatus, CancellationToken cancellationToken = default)
        {
            // Builds the response from the effective full-text search settings, not from any
            // posted values.
            FtsConfig ftsConfig = new FtsConfig()
            {
                Host = Configuration.EffectiveFts.SearchServer.Host,
                Port = Configuration.EffectiveFts.SearchServer.Port,
                ApiVersion = Configuration.EffectiveFts.SearchServer.ApiVersion,
                CatalogFolder = Configuration.EffectiveFts.CatalogFolder,
            };

            // The status query goes to the search server, so it runs only when the caller asks for
            // it.
            if (withStatus)
            {
                ftsConfig.Status = await CatalogManagement.GetFtsStatus(cancellationToken).ConfigureAwait(false);
            }

            return ftsConfig;
        }

        [HttpPost("lffts")]
        public async Task SetFtsConfig(FtsConfig ftsConfig, CancellationToken cancellationToken = default)
        {
            // Only the catalog folder of the posted config is applied; a null body or empty folder
            // changes nothing.
            await UpdateCatalogFolder(ftsConfig?.CatalogFolder).ConfigureAwait(false);
        }

        [HttpPut("lffts/default-catalog-folder")]
        public async Task UpdateCatalogFolder(string catalogFolder, CancellationToken cancellationToken = default)
        {
            // An empty or null folder is ignored rather than rejected.
            if (string.IsNullOrEmpty(catalogFolder)) { return; }

            // The folder is saved only if CatalogManagement accepts the path; otherwise the
            // request ends silently with the setting unchanged.
            if (await CatalogManagement.ValidateCatalogPath(catalogFolder, cancellationToken).ConfigureAwait(false))
            {
                Configuration.EffectiveFts.CatalogFolder = catalogFolder;
                Configuration.Save();
                await Task.CompletedTask.ConfigureAwait(false);
            }
        }

        [HttpGet("catalogs")]
        public async Task<ActionResult<CatalogDetails[]>> GetCatalogsStatus(CancellationToken cancellationToken = default)
        {
            // Builds a map from catalog name to profile, covering only profiles that have a search
            // catalog name, so running catalogs can be matched back to the profile that owns them.
            DataSourceProfile[] profiles = await ProfileManager.GetProfiles(cancellationToken).ConfigureAwait(false);
            var catalogMap = profiles?.Where(p => !string.IsNullOrEmpty(p.SearchCatalog?.Catalog))?.ToDictionary(p => p.SearchCatalog.Catalog, p => p);

            // Status is requested for the search catalog of every profile.
            var catalogDetails = await CatalogManagement.GetCatalogsStatus(profiles.Select(p => p.SearchCatalog), cancellationToken).ConfigureAwait(false);

            foreach (var cd in catalogDetails)
            {
                // Only running catalogs get indexing progress, taken from the owning profile's
                // import status.
                if (cd.CatalogStatus?.Status == "Running")
                {
                    if (catalogMap[cd.Catalog] is DataSourceProfile profile)
                    {
                        var importStatus = await ProfileManager.GetImportStatus(profile.Id, cancellationToken).ConfigureAwait(false);
                        // With no import status or no progress, an empty CatalogIndexProgress is
                        // attached so callers always see a progress object on running catalogs.
                        cd.CatalogStatus.Progress = importStatus?.IndexingProgress ?? new CatalogIndexProgress();
                    }
                }
            }
            return catalogDetails;
        }

        /// <summary>
        /// Loads a profile by id, passing false as the second argument, and returns whatever
        /// ProfileManager returns, which callers below treat as possibly null.
        /// </summary>
        private async Task<DataSourceProfile> GetProfile(string profileId, CancellationToken cancellationToken = default)
        {
            return await this.ProfileManager.GetProfile(profileId, false, cancellationToken).ConfigureAwait(false);
        }

        [HttpGet("profile/{profileId}/catalog")]
        public async Task<CatalogDetails> GetCatalogStatus(string profileId, CancellationToken cancellationToken = default)
        {
            var profile = await GetProfile(profileId, cancellationToken).ConfigureAwait(false);
            // A missing profile or a profile with no search catalog name yields a null result
            // instead of an error.
            if (string.IsNullOrEmpty(profile?.SearchCatalog?.Catalog))
            {
                return null;
            }

            CatalogDetails status = await CatalogManagement.GetCatalogStatus(profile.SearchCatalog.Catalog, cancellationToken).ConfigureAwait(false);
            // A catalog counts as running if the server reports it so, or if the profile's search
            // and index catalogs differ, i.e. side-by-side indexing is in progress; in both cases
            // progress comes from the import status and the status is forced to "Running".
            if (status?.CatalogStatus != null
                && (status.CatalogStatus.Status == "Running" || profile.SearchCatalog.Catalog != profile.IndexCatalog.Catalog))
            {
                var importStatus = await ProfileManager.GetImportStatus(profile.Id, cancellationToken).ConfigureAwait(false);
                status.CatalogStatus.Progress = importStatus?.IndexingProgress ?? new CatalogIndexProgress();
                status.CatalogStatus.Status = "Running";
                // When the index catalog's disk is overloaded, a disk-full message is logged and
                // returned as the catalog's error message.
                if (await DiskUsageHelper.IsOverload(profile.IndexCatalog.Catalog, null).ConfigureAwait(false))
                {
                    status.CatalogStatus.ErrorMessage = LogHelper.Log(ResourceWrapper.DebugCatalogIndexingDiskFull).FullMessage;
                }
            }
            // The result starts from the profile's own catalog details, takes the server status,
            // and uses the server's path only when it is non-empty.
            var catalogDetails = new CatalogDetails(profile.SearchCatalog)
            {
                CatalogStatus = status?.CatalogStatus,
            };
            if (!string.IsNullOrEmpty(status?.CatalogPath))
            {
                catalogDetails.CatalogPath = status.CatalogPath;
            }
            catalogDetails.CatalogSize = status.CatalogSize;
            return catalogDetails;
        }

        [HttpPost("profile/{profileId}/catalog/stop")]
        public async Task StopCatalog(string profileId, CancellationToken cancellationToken = default)
        {
            // A missing profile returns without taking the lock.
            var profile = await GetProfile(profileId, cancellationToken).ConfigureAwait(false);
            if (profile == null)
            {
                return;
            }
            // The exclusive lock keeps this stop from overlapping detach or attach on the same
            // profile; it is released in the finally block, also on the early return.
            await profile.GetExclusiveLock().WaitAsync().ConfigureAwait(false);
            try
            {
                if (string.IsNullOrEmpty(profile?.SearchCatalog?.Catalog))
                {
                    return;
                }

                await CatalogManagement.StopCatalog(profile.SearchCatalog.Catalog, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                profile.GetExclusiveLock().Release();
            }
        }

        [HttpPost("profile/{profileId}/catalog/start")]
        public async Task StartCatalog(string profileId, CancellationToken cancellationToken = default)
        {
            // Unlike stop, start does not take the profile lock.
            var profile = await GetProfile(profileId, cancellationToken).ConfigureAwait(false);
            if (string.IsNullOrEmpty(profile?.SearchCatalog?.Catalog))
            {
                return;
            }

            await CatalogManagement.StartCatalog(profile.SearchCatalog.Catalog, cancellationToken).ConfigureAwait(false);
        }

        [HttpPost("profile/{profileId}/catalog/detach")]
        public async Task<CatalogDetails> DetachCatalog(string profileId, CancellationToken cancellationToken = default)
        {
            var profile = await GetProfile(profileId, cancellationToken).ConfigureAwait(false);
            // No profile or no search catalog gives null; an already detached profile returns its
            // current status, so repeated detach calls are harmless.
            if (string.IsNullOrEmpty(profile?.SearchCatalog?.Catalog))
            {
                return null;
            }
            else if (profile.IsDetached)
            {
                return await GetCatalogStatus(profileId, cancellationToken).ConfigureAwait(false);
            }

            await profile.GetExclusiveLock().WaitAsync().ConfigureAwait(false);
            try
            {
                // The profile is paused first, and the paused profile returned by
                // DataSourceManagement replaces the local one for the rest of the method.
                profile = await DataSourceManagement.Pause(profile, true, cancellationToken).ConfigureAwait(false);

                bool needUpdateImportStatus = false;
                // When the search and index catalogs are not the same, side-by-side catalog setup
                // runs; its WithoutLock variant is used because this method already holds the
                // profile lock.
                if (profile.SearchCatalog != profile.IndexCatalog)
                {
                    await profile.SetupSxsCatalogWithoutLock(Configuration, cancellationToken).ConfigureAwait(false);
                    needUpdateImportStatus = true;
                }
                else if (profile.ImporterStatus?.IndexingProgress.Status == CalculatedStatus.Running)
                {
                    profile.ResetIndexingProgress();
                    needUpdateImportStatus = true;
                }

                CatalogDetails catalog;
                // An initialized catalog is detached and kept on disk; an uninitialized one is
                // stopped and deleted.
                if (profile.SearchCatalog.Initialized)
                {
                    catalog = await CatalogManagement.DetachCatalog(profile.SearchCatalog.Catalog, cancellationToken).ConfigureAwait(false);
                }
                else
                {
                    catalog = await CatalogManagement.StopAndDeleteCatalog(profile.SearchCatalog.Catalog, cancellationToken).ConfigureAwait(false);
                }

                // The profile records the detached state and the catalog path reported by the
                // server; the import status is saved only when one of the branches above changed
                // it.
                profile.IsDetached = true;
                profile.SearchCatalog.CatalogPath = catalog.CatalogPath;
                await this.ProfileManager.SaveProfile(profile, needUpdateImportStatus, cancellationToken).ConfigureAwait(false);

                // A detached catalog is reported with size zero.
                catalog.CatalogSize = 0;
                return catalog;
            }
            finally
            {
                profile.GetExclusiveLock().Release();
            }
        }

        [HttpPost("profile/{profileId}/catalog/attach")]
        public async Task<CatalogDetails> AttachCatalog(string profileId, string catalogPath, bool createIfNotExist = false, CancellationToken cancellationToken = default)
        {
            var profile = await GetProfile(profileId, cancellationToken).ConfigureAwait(false);
            // A missing profile gives null; a profile that is already attached just returns its
            // current status.
            if (profile == null)
            {
                return null;
            }
            else if (!profile.IsDetached)
            {
                return await GetCatalogStatus(profileId, cancellationToken).ConfigureAwait(false);
            }

            // The lock is taken before the search catalog is created or IsDetached is cleared, so
            // no other locked operation sees the half-updated profile.
            await profile.GetExclusiveLock().WaitAsync().ConfigureAwait(false);
            if (profile.SearchCatalog == null)
            {
                // A profile without a search catalog gets one whose name is built from its data
                // source.
                profile.SearchCatalog = new CatalogDetails() { CatalogName = Configuration.EffectiveFts.BuildCatalogName(profile.DataSource) };
            }
            profile.IsDetached = false;

            try
            {
                // The result of the attach call chooses between two paths: when it returns true,
                // the profile's catalog state is reset and indexing starts over; when false, the
                // catalog is validated against the profile and reused.
                if (await CatalogManagement.AttachCatalog(profile.SearchCatalog.Catalog, profile.SearchCatalog.CatalogName, catalogPath, createIfNotExist, cancellationToken).ConfigureAwait(false))
                {
                    // Clearing the path and Initialized flag, unpausing and resetting the import
                    // status make the profile look freshly created; the save updates the import
                    // status and scheduling starts at once.
                    profile.SearchCatalog.CatalogPath = null;
                    profile.SearchCatalog.Initialized = false;
                    //clean SxsIndexCatalog so that the next UpdateProfile could init SxsIndexCatalog
                    profile.IndexCatalog = null;
                    profile.IsPaused = false;
                    profile.ResetImportStatus();
                    await this.ProfileManager.SaveProfile(profile, true, cancellationToken).ConfigureAwait(false);
                    ImporterService.StartScheduleAsap();
                }
                else
                {
                    try
                    {
                        // Validation checks the catalog against the profile's data source id and
                        // schema id.
                        await CatalogManagement.ValidateCatalog(profile.SearchCatalog.Catalog, profile.DataSource.Id, profile.SchemaId, cancellationToken).ConfigureAwait(false);
                    }
                    catch (FaultException<AuditResource> ex) when (ex.Detail.EventID == ResourceWrapper.WarnLfftsCatalogUnmatchSchema.EventID
                        || ex.Detail.EventID == ResourceWrapper.WarnLfftsCatalogUnmatchSource.EventID
                        || ex.Detail.EventID == ResourceWrapper.WarnLfftsCatalogFailedToAttach.EventID)
                    {
                        // cleanup if catalog does not match data source
                        await CatalogManagement.DetachCatalog(profile.SearchCatalog.Catalog, cancellationToken).ConfigureAwait(false);
                        // After detaching the mismatched catalog the original fault is rethrown,
                        // leaving the caller to report the mismatch.
                        throw;
                    }

                    // A reused catalog keeps its import status, so the profile is saved without
                    // updating it.
                    profile.IsPaused = false;
                    profile.SearchCatalog.CatalogPath = null;
                    await this.ProfileManager.SaveProfile(profile, false, cancellationToken).ConfigureAwait(false);
                    ImporterService.StartScheduleAsap();

                    // Data retention is applied to the index catalog when it differs from the
                    // search catalog, otherwise to the search catalog.
                    string catalog = profile.SearchCatalog?.Catalog;
                    if (profile.SearchCatalog?.Catalog != profile.IndexCatalog?.Catalog)
                    {
                        catalog = profile.IndexCatalog.Catalog;
                    }
                    try
                    {
                        // Side-by-side indexing starts only if there is a catalog name and
                        // TryUpdateDataRetention returns true.
                        bool shouldUpdateDatToResetion = !string.IsNullOrEmpty(catalog);
                        if (shouldUpdateDatToResetion)
                        {
                            shouldUpdateDatToResetion = await profile.TryUpdateDataRetention(catalog, Configuration, cancellationToken).ConfigureAwait(false);
                        }
                        if (shouldUpdateDatToResetion)
                        {
                            await ProfileManagement.StartSxsIndexing(profile, cancellationToken).ConfigureAwait(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Retention failures are logged and do not fail the attach, since the
                        // catalog is already attached and saved.
                        LogHelper.Log(ResourceWrapper.DebugGeneralMessage, "Failed to set dataRetention for " + profileId + ", as " + ex.Message);
                    }
                }

                // GetCatalogStatus does not wait on the profile lock, so it can run while this
                // method still holds it.
                return await GetCatalogStatus(profileId, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                profile.GetExclusiveLock().Release();
            }
        }

        [HttpGet("retention-options")]
        public RetentionOptions RetentionOptions()
        {
            // Returns the live retention options object from the configuration.
            return Configuration.DataRetention;
        }

        [HttpPost("retention-options")]
        public RetentionOptions RetentionOptions([FromBody] RetentionOptions options)
        {
            // Replaces the whole retention options object, not individual fields, then persists
            // and echoes it back.
            Configuration.DataRetention = options;
            Configuration.Save();
            return options;
        }

        [HttpGet("log-folders")]
        public async Task<AuditLogFolder[]> GetAuditLogFolders(CancellationToken token = default)
        {
            // Returns an empty array when no audit config or folder list exists.
            return await Task.FromResult(Configuration.AuditConfig?.SourceFolders ?? new AuditLogFolder[0]).ConfigureAwait(false);
        }

        [HttpPost("log-folders/details")]
        public async Task<AuditLogFolderDetails> GetFolderInfo(AuditLogFolder folder, CancellationToken token = default)
        {
            var folders = await GetAuditLogFolders(token).ConfigureAwait(false);
            // The folder's details, including which data sources it affects, are computed by
            // FolderManagement.
            var result = await FolderManagement.CaculateFolderInfo("123456789", folder, token).ConfigureAwait(false);
            // IsAudited is set when the folder's full path matches a configured folder, ignoring
            // case.
            result.IsAudited = folders.Any(f => string.Equals(f.FullPath, folder.FullPath, StringComparison.OrdinalIgnoreCase));
            return result;
        }

        [HttpPost("log-folders")]
        public async Task<ActionResult<AuditLogFolder[]>> AddAuditLogFolders(AuditLogFolderDetails[] folders, CancellationToken token = default)
        {
            // An empty request is rejected with 400 before any configuration change.
            if (folders == null || folders.Length == 0)
            {
                return this.BadRequest("Please input folder's information.");
            }

            if (Configuration.AuditConfig == null)
            {
                // With no audit config yet, the posted details array becomes the folder list as it
                // is.
                Configuration.AuditConfig = new AuditConfig { SourceFolders = folders };
            }
            else
            {
                var oldConfig = Configuration.AuditConfig;
                // Existing and new folders are combined and reduced to one entry per full path;
                // the new config keeps the old S3 profile and sets the source type to files.
                var newFolders = LinqHelper.DistinctBy((oldConfig.SourceFolders ?? new AuditLogFolder[0])
                    .Concat(folders.Select(f => new AuditLogFolder(f))), f => f.FullPath)
                    .ToArray();
                Configuration.AuditConfig = new AuditConfig()
                {
                    SourceFolders = newFolders,
                    SourceType = SourceType.Files,
                    AWSS3Profile = oldConfig.AWSS3Profile,
                };
            }
            Configuration.Save();

            if (Configuration.EffectiveFts.EnableIndexingSideBySide)
            {
                // The data sources to reindex come from the Affected lists the client sent, with
                // duplicates removed.
                var affectedDataSources = folders.SelectMany(f => f.Affected ?? new string[0]).Distinct().ToArray();
                if (affectedDataSources is not null && affectedDataSources.Length > 0)
                {
                    await ProfileManagement.StartSxsIndexing(affectedDataSources, token).ConfigureAwait(false);
                }
            }

            // Returns the folder list as saved in the configuration.
            return await Task.FromResult(Configuration.AuditConfig?.SourceFolders).ConfigureAwait(false);
        }

        [HttpDelete("log-folders")]
        public async Task<ActionResult<AuditLogFolder[]>> DeleteLogFolder(string path, CancellationToken token = default)
        {
            // The path is trimmed and then matched exactly, case-sensitively, against each
            // folder's Path.
            path = path?.Trim();
            if (string.IsNullOrEmpty(path))
            {
                return BadRequest("Path can not be empty.");
            }
            var oldAuditConfig = Configuration.AuditConfig;
            var oldSourceFolders = oldAuditConfig?.SourceFolders;
            // Only the first matching folder is removed, by reference, so other entries with the
            // same path stay.
            var deletedFolder = oldSourceFolders?.FirstOrDefault(s => string.Equals(s.Path, path));
            if (deletedFolder != null)
            {
                oldSourceFolders = (oldSourceFolders
                    .Where(s => !object.ReferenceEquals(s, deletedFolder))
                    .ToArray()
                    ?? new AuditLogFolder[0]);
                // The source type falls back to NotConfigured when the last folder is removed; the
                // S3 profile is carried over.
                Configuration.AuditConfig = new AuditConfig
                {
                    SourceType = (oldSourceFolders.Length > 0 ? SourceType.Files : SourceType.NotConfigured),
                    AWSS3Profile = oldAuditConfig.AWSS3Profile,
                    SourceFolders = oldSourceFolders,
                };
                Configuration.Save();

                if (Configuration.EffectiveFts.EnableIndexingSideBySide)
                {
                    try
                    {
                        // Affected data sources are computed from the removed folder; the
                        // configuration is already saved, so failures here are ignored and no
                        // reindexing starts.
                        var deletedFolderInfo = await FolderManagement.CaculateFolderInfo("123456789", deletedFolder, token).ConfigureAwait(false);
                        if (deletedFolderInfo.Affected?.Length > 0)
                        {
                            await ProfileManagement.StartSxsIndexing(deletedFolderInfo.Affected, token).ConfigureAwait(false);
                        }
                    }
                    catch
                    {
                        //noop if calculation fails
                    }
                }
            }

            // Returns the new folder list when a folder was removed, or the unchanged list,
            // possibly null, when nothing matched.
            return await Task.FromResult(oldSourceFolders).ConfigureAwait(false);
        }

        [HttpPut("log-folders")]
        public async Task<ActionResult<AuditLogFolder[]>> EditLogFolder(AuditLogFolderDetails folder, string path, CancellationToken token = default)
        {
            if (folder is null)
            {
                return BadRequest("Please input folder's information.");
            }
            var oldFolders = Configuration.AuditConfig?.SourceFolders ?? new AuditLogFolder[0];
            // The folder to replace is found by exact Path match; an unknown path is rejected with
            // 400.
            var index = Array.FindIndex(oldFolders, (sf) => sf.Path == path);
            if (index == -1)
            {
                return BadRequest("Old folder is not existing.");
            }
            AuditLogFolder oldFolder = oldFolders[index];
            // The posted folder is written into the array read from the configuration before it is
            // saved.
            oldFolders[index] = folder;

            Configuration.Save();

            if (Configuration.EffectiveFts.EnableIndexingSideBySide)
            {
                // Reindexing is needed only when the full path changed; editing other fields never
                // starts it.
                if (oldFolder.FullPath != folder.FullPath)
                {
                    try
                    {
                        // Affected data sources are computed for the new folder only if the client
                        // did not send them.
                        if (folder.Affected is null)
                        {
                            folder = await FolderManagement.CaculateFolderInfo("123456789", folder, token).ConfigureAwait(false);   
                        }
                    }
                    catch
                    {
                        // noop if calculation hits error
                    }
                    var affected = folder.Affected ?? new string[0];
                    try
                    {
                        var oldFolderInfo = await FolderManagement.CaculateFolderInfo("123456789", oldFolder, token).ConfigureAwait(false);
                        // Data sources affected by the old and new paths are merged ignoring case,
                        // e.g. new ["A"] and old ["a", "B"] give ["A", "B"].
                        affected = affected.Union(oldFolderInfo.Affected ?? new string[0], StringComparer.OrdinalIgnoreCase).ToArray();
                    }
                    catch
                    {
                        // noop if calculation hits error
                    }

                    // Either calculation may fail; reindexing runs for whatever data sources were
                    // collected.
                    if (affected.Length > 0)
                    {
                        await ProfileManagement.StartSxsIndexing(affected, token).ConfigureAwait(false);
                    }
                }
            }

            return await Task.FromResult(Configuration.AuditConfig?.SourceFolders).ConfigureAwait(false);
        }

        [HttpGet("root")]
        public async Task<FolderTreeItem[]> GetRoot(CancellationToken token = default)
        {
            // Each logical drive such as "C:\" becomes an item named "C:", with its drive type
            // read from the first letter.
            var drives = new List<FolderTreeItem>();
            foreach (var drive in Environment.GetLogicalDrives())
            {
                var item = drive.Replace("\\", "");
                var driveInfo = new DriveInfo(item.Substring(0, 1));
                var driveType = driveInfo?.DriveType.ToString() ?? string.Empty;
                drives.Add(new FolderTreeItem(item, item, driveType, HasChild(item)));
            }
            // A single root item named after the machine holds the drives; it is marked as having
            // children only when there is at least one drive.
            var root = new FolderTreeItem(Environment.MachineName, "", "Root", false)
            {
                Children = drives.ToArray(),
                HasChild = drives.Count > 0
            };
            return await Task.FromResult(new FolderTreeItem[] { root }).ConfigureAwait(false);
        }

        [HttpGet("sub-folders")]
        public async Task<FolderTreeItem[]> GetSubFolders(string path, CancellationToken token = default)
        {
            // A bare drive such as "C:" gets a trailing backslash so DirectoryInfo refers to the
            // drive root, not the current folder on that drive.
            if (path.EndsWith(":"))
            {
                path += "\\";
            }
            var info = new DirectoryInfo(path);
            var subFolders = new FolderTreeItem[0];
            try
            {
                // Hidden, system and encrypted folders are left out, matching the filter in
                // HasChild.
                subFolders = info.GetDirectories()
                    .Where(item => ((item.Attributes & (FileAttributes.Hidden | FileAttributes.System | FileAttributes.Encrypted)) == 0))
                    .Select(di => new FolderTreeItem(di.Name, di.FullName, "Folder", HasChild(di.FullName)))
                    .ToArray();
            }
            catch (UnauthorizedAccessException)
            {
                // Access-denied and I/O errors are logged and turned into a log-folder access
                // error carrying the path.
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationAccessLogFolderPathDenied, path));
            }
            catch (IOException)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationAccessLogFolderPathDenied, path));
            }
            catch (Exception ex)
            {
                // Any other error is logged and an empty list is returned.
                LogHelper.Log(ex);
            }

            return await Task.FromResult(subFolders).ConfigureAwait(false);
        }

        /// <summary>
        /// Reports whether a folder has at least one visible subfolder, using the same attribute
        /// filter as GetSubFolders.
        /// </summary>
        private bool HasChild(string path)
        {
            bool hasChild = false;
            try
            {
                var subFolders = new DirectoryInfo(path);
                hasChild = subFolders.GetDirectories()
                    .Any(item => ((item.Attributes & (FileAttributes.Hidden | FileAttributes.System | FileAttributes.Encrypted)) == 0));
            }
            catch
            {
                // A folder that cannot be read is shown as expandable, so the error surfaces from
                // GetSubFolders when the user opens it.
                hasChild = true;
            }
            return hasChild;
        }

        [HttpGet("service-account")]
        public async Task<ServiceAccount> GetServiceAccount(CancellationToken cancellationToken = default)
        {
            // Reports the Windows identity the service process runs under and whether it is the
            // system account.
            WindowsIdentity user = WindowsIdentity.GetCurrent();

            return await Task.FromResult(new ServiceAccount
            {
                DisplayName = user.Name,
                IsSystem = user.IsSystem,
            }).ConfigureAwait(false);
        }

        [HttpGet("is-first-run")]
        public bool CheckFirstRun()
        {
            // First run holds only while the catalog folder is still the default and the registry
            // value has never been written.
            var firstAccessAt = RegistryHelper.GetValueFromHKLM("SOFTWARE\\Obnevio\\Audit Trail", FirstAccessKeyName);

            return Configuration.EffectiveFts.IsUsingDefaultCatalogFolder() && string.IsNullOrEmpty(firstAccessAt);

        }

        [HttpPost("first-run")]
        public void FinishFirstRun()
        {
            // The timestamp is written only once; later calls leave the first one in place.
            var firstAccessAt = RegistryHelper.GetValueFromHKLM("SOFTWARE\\Obnevio\\Audit Trail", FirstAccessKeyName);
            if (string.IsNullOrEmpty(firstAccessAt))
            {
                // The local time is stored in the sortable "u" format.
                RegistryHelper.SetValueToHKLM("SOFTWARE\\Obnevio\\Audit Trail", FirstAccessKeyName, DateTime.Now.ToString("u"));
            }
        }

        [HttpGet("is-disk-full")]
        public async Task<bool> IsDiskFull()
        {
            // The configured catalog folder is checked first, and an overload there answers true
            // without querying catalogs.
            if (DiskUsageHelper.IsOverload(Configuration.CatalogFolder))
            {
                return true;
            }
            try
            {
                // Each catalog's path is then checked; errors while listing catalogs are logged
                // and the result falls back to false.
                var statusList = await GetCatalogsStatus().ConfigureAwait(false);
                foreach (var status in statusList.Value)
                {
                    if (DiskUsageHelper.IsOverload(status.CatalogPath))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex);
            }

            return false;
        }
    }
}
