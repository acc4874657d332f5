/*
 * Keeps all data source profiles in memory as one array loaded from a JSON file, and writes the
 * whole array back after each change to the profiles. Each profile's import status lives apart, as
 * its own JSON file in a status folder. The constructor runs the legacy backup step first, then
 * loads the file, then optionally starts a watcher that reloads the array when the file is renamed
 * into place. Lookups read the in-memory array, and changes either replace the array or change its
 * elements in place before calling SaveData. The methods do their file work synchronously and
 * return completed tasks.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ProfileManager.Migrations;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;

using Newtonsoft.Json;

using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ProfileManager
{
    /// <summary>
    /// local profile manager
    /// </summary>
    public sealed class LocalProfileManager : IProfileManager, IDisposable
    {
        /// <summary>
        /// constructor for local profile manager
        /// </summary>
        public LocalProfileManager(LocalProfileConfig config)
        {
            // A null config throws here, before any file or registry work is attempted.
            Config = config ?? throw new ArgumentNullException(nameof(config));

            // migration from 10.x or 11.0.0
            MigrateFromPreview.TryBackupExistProfiles(ConfigFile);

            // Runs after the backup step because that step may move the profiles file away, in
            // which case loading finds no file and starts from an empty array.
            LoadData();

            if (config.FileSystemWatcher)
            {
                // The watcher watches the file's directory, filtered to the file's own name, and
                // only Renamed is subscribed, so plain in-place writes do not trigger a reload.
                var fileInfo = new FileInfo(ConfigFile);
                ProfileJsonWatcher = new FileSystemWatcher(fileInfo.Directory.FullName, fileInfo.Name);
                ProfileJsonWatcher.Renamed += ProfileUpdated;
                ProfileJsonWatcher.EnableRaisingEvents = true;
            }
        }

        /// <inheritdoc />
        public string ConfigFile => Config.ProfileFile;

        /// <inheritdoc />
        public string StatusFolder => Config.StatusFolder;

        /// <inheritdoc />
        public LocalProfileConfig Config { get; }

        /// <summary>
        /// Stays null when the config turns watching off, which is why Dispose checks it.
        /// </summary>
        private readonly FileSystemWatcher ProfileJsonWatcher;

        /// <summary>
        /// Replaced wholesale by LoadData, DeleteProfile, AddProfile and appends in SaveProfile,
        /// but other update methods change its elements in place.
        /// </summary>
        private DataSourceProfile[] Profiles { get; set; }

        /// <summary>
        /// Starts at construction time, so a rename within 50 ms of the constructor finishing is
        /// also ignored.
        /// </summary>
        private DateTime LastFired = DateTime.Now;

        /// <summary>
        /// Async void because it is an event handler; no caller observes its exceptions, so a
        /// failed reload is logged here and the previous profiles are kept.
        /// </summary>
        private async void ProfileUpdated(object sender, RenamedEventArgs e)
        {
            //file watcher will be hit multiple times
            if (!ConfigFile.Equals(e.FullPath, StringComparison.OrdinalIgnoreCase))
            {
                // Renamed reports the new path, so a rename that moves the profiles file to
                // another name is skipped, and only one that lands on the configured name goes on.
                return;
            }

            // Debounces bursts: with events 20 ms apart, the second one returns here; with events
            // 60 ms apart, both reload.
            if (DateTime.Now.Subtract(LastFired).TotalMilliseconds < 50)
            {
                return;
            }

            LastFired = DateTime.Now;

            // Sets the timestamp before the delay so events arriving during the 100 ms wait are
            // still debounced.
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, "Profile.json has been updated, reloading Profiles");
            //delay to flush writing
            await Task.Delay(100).ConfigureAwait(false);
            try
            {
                // On failure the old array is kept, because Profiles is only assigned after
                // deserialization succeeds.
                LoadData();
            }
            catch (Exception ex)
            {
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, "Reloading Profiles failed: " + ex.Message);
            }
        }

        private void LoadData()
        {
            // A missing file is not an error; it yields an empty profile list, so the first saved
            // profile becomes the default.
            if (File.Exists(ConfigFile))
            {
                var str = new SafeFileReader(ConfigFile).ReadFileContent();
                Profiles = JsonConvert.DeserializeObject<DataSourceProfile[]>(str, DataSourceProfile.CoreReaderSettings);
            }
            else
            {
                Profiles = Array.Empty<DataSourceProfile>();
            }

            // The folder is created eagerly so later status writes never fail for a missing
            // directory; a null or empty folder setting skips this and disables status files.
            if (!string.IsNullOrEmpty(StatusFolder) && !Directory.Exists(StatusFolder))
            {
                Directory.CreateDirectory(StatusFolder);
            }
        }

        private void SaveData()
        {
            // Serializes the entire array, not just the changed profile, so any in-place edit to
            // an element is persisted by this call.
            using (var saver = new SafeFileSaver(ConfigFile))
            {
                using (StreamWriter sw = new StreamWriter(saver.FileToWrite, false))
                {
                    sw.Write(JsonConvert.SerializeObject(Profiles, Formatting.Indented, DataSourceProfile.CoreWriterSettings));
                }

                // Called after the StreamWriter block so the writer has flushed and closed the
                // file before the saver finishes with it.
                saver.FinishWriteToNewFile();
            }
        }

        /// <summary>
        /// Returns null when no status folder is configured; every caller treats a null or empty
        /// result as "no status file" and skips file work.
        /// </summary>
        private string GetStatusFile(string profileId)
        {
            if (StatusFolder == null)
            {
                return null;
            }

            // The profile Id passes through ToFileName before becoming the file name, with ".json"
            // appended.
            return Path.Combine(StatusFolder, profileId.ToFileName() + ".json");
        }

        /// <inheritdoc />
        public async Task DeleteProfile(string profileId, CancellationToken cancellationToken = default)
        {
            // Id matching here ignores case, unlike the ordinal matches in SaveProfile,
            // UpdateTrustee and UpdateDefault; an unknown or null Id leaves everything untouched.
            var profile = Profiles.FirstOrDefault(p => p.Id.Equals(profileId, StringComparison.OrdinalIgnoreCase));
            if (profile != null)
            {
                Profiles = Profiles.Where(p => p != profile).ToArray();
                // Keeps one default after deletion: deleting the default A from [A, B] makes B the
                // default; deleting the last profile leaves none.
                if (profile.IsDefault && Profiles.Length != 0)
                {
                    Profiles[0].IsDefault = true;
                }

                SaveData();
                var importStatus = GetStatusFile(profileId);
                if (!string.IsNullOrEmpty(importStatus) && File.Exists(importStatus))
                {
                    File.Delete(importStatus);
                }
            }

            await Task.CompletedTask.ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task<DataSourceProfile> GetProfile(string profileId, bool requestImportStatus = false, CancellationToken cancellationToken = default)
        {
            // The ImporterStatus changes below are applied to the object that Clone(false)
            // returns, not to the array element.
            var profile = Profiles.FirstOrDefault(p => p.Id.Equals(profileId, StringComparison.OrdinalIgnoreCase))?.Clone(false);

            if (profile != null)
            {
                if (requestImportStatus)
                {
                    // ??= keeps a status already present on that object and reads the status file
                    // only when it is null.
                    profile.ImporterStatus ??= await GetImportStatus(profileId, cancellationToken).ConfigureAwait(false);
                }
                else
                {
                    profile.ImporterStatus = null;
                }
            }

            return await Task.FromResult(profile).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task<DataSourceProfile[]> GetProfiles(CancellationToken cancellationToken = default)
        {
            return await Task.FromResult(Profiles).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task<DataSourceProfile[]> GetGeneralProfiles(CancellationToken cancellationToken = default)
        {
            return await Task.FromResult(Profiles.Where(p => p.DataSource is GeneralSource).ToArray()).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task<DataSourceProfile[]> GetProfiles(string customerId, CancellationToken cancellationToken = default)
        {
            // Compares CustomerId with ==, so a null customerId matches profiles whose CustomerId
            // is null.
            return await Task.FromResult(Profiles.Where(p => p.DataSource.CustomerId == customerId).ToArray()).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task SaveProfile(DataSourceProfile profile, bool updateImportStatus = false, CancellationToken cancellationToken = default)
        {
            bool exist = false;
            // The first profile saved into an empty list is forced to be the default, whatever the
            // caller sent.
            if (Profiles.Length == 0)
            {
                profile.IsDefault = true;
            }

            for (var i = 0; i < Profiles.Length; i++)
            {
                var fsProfile = Profiles[i];
                // The same object is already in the array, possibly edited in place by the caller,
                // so nothing needs replacing before the save.
                if (profile == fsProfile)
                {
                    exist = true;
                    break;
                }
                else if (profile.Id == fsProfile.Id)
                {
                    exist = true;
                    Profiles[i] = profile;
                    break;
                }
            }

            if (!exist)
            {
                Profiles = Profiles.Concat(new[] { profile }).ToArray();
            }

            // Saves even when nothing changed in the array, which persists in-place edits made
            // through the reference case above.
            SaveData();

            if (updateImportStatus)
            {
                await UpdateImportStatus(profile, cancellationToken).ConfigureAwait(false);
            }
        }

        /// <inheritdoc />
        public async Task<ImporterStatus> GetImportStatus(string profileId, CancellationToken cancellationToken = default)
        {
            ImporterStatus importerStatus = null;
            var importStatus = GetStatusFile(profileId);

            if (!string.IsNullOrEmpty(importStatus) && File.Exists(importStatus))
            {
                var str = new SafeFileReader(importStatus).ReadFileContent();
                // Returns null when no folder is configured or no status file exists, which
                // GetProfile relies on when the status is requested.
                importerStatus = JsonConvert.DeserializeObject<ImporterStatus>(str);
            }

            return await Task.FromResult(importerStatus).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task UpdateImportStatus(DataSourceProfile profile, CancellationToken cancellationToken = default)
        {
            var importStatus = GetStatusFile(profile.Id);
            if (string.IsNullOrEmpty(importStatus))
            {
                // With no status folder configured, import status is silently not persisted.
                return;
            }
            using (var saver = new SafeFileSaver(importStatus))
            {
                using (StreamWriter sw = new StreamWriter(saver.FileToWrite, false))
                {
                    sw.Write(JsonConvert.SerializeObject(profile.ImporterStatus, Formatting.Indented));
                }

                saver.FinishWriteToNewFile();
            }

            await Task.CompletedTask.ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task<AuditSchema> GetAuditSchema(string profileId, CancellationToken cancellationToken = default)
        {
            var profile = await GetProfile(profileId, false, cancellationToken).ConfigureAwait(false);

            // An unknown profileId sends a null schema id on to the schema manager.
            return await GetAuditSchemaById(profile?.SchemaId, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task<AuditSchema> GetAuditSchemaById(string schemaId, CancellationToken cancellationToken = default)
        {
            var schema = AuditSchemaManager.Default.GetAuditSchema(schemaId);

            return await Task.FromResult(schema).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task AddProfile(DataSourceProfile profile, CancellationToken cancellationToken = default)
        {
            // Overwrites the caller's flag: true only when the list was empty, otherwise false;
            // duplicate Ids are not checked.
            profile.IsDefault = Profiles.Length == 0;
            Profiles = Profiles.Concat(new[] { profile }).ToArray();

            // Any status file already under this Id is removed, so the new profile starts with no
            // import status.
            var importStatus = GetStatusFile(profile.Id);
            if (!string.IsNullOrEmpty(importStatus) && File.Exists(importStatus))
            {
                File.Delete(importStatus);
            }

            SaveData();
            await Task.CompletedTask.ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task UpdateTrustee(string profileId, Permissions permission, CancellationToken cancellationToken = default)
        {
            // A missing Id is a no-op and no save happens.
            var index = Array.FindIndex(Profiles, p => p.Id == profileId);
            if (index != -1)
            {
                Profiles[index].Permissions = permission;
                SaveData();
            }

            await Task.CompletedTask.ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task UpdateDefault(string profileId, bool isDefault = false, CancellationToken cancellationToken = default)
        {
            var index = Array.FindIndex(Profiles, p => p.Id == profileId);
            if (index != -1)
            {
                if (isDefault)
                {
                    var defaultProfile = Array.Find(Profiles, p => p.IsDefault);
                    if (defaultProfile != null)
                    {
                        // Asking to make the current default the default again returns early
                        // without saving.
                        if (defaultProfile.Id == profileId)
                        {
                            return;
                        }
                        else
                        {
                            defaultProfile.IsDefault = false;
                        }
                    }
                }

                // With isDefault false this only clears the target's flag, which can leave no
                // default; GetDefault then falls back to the first profile.
                Profiles[index].IsDefault = isDefault;
                SaveData();
            }

            await Task.CompletedTask.ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task<DataSourceProfile> UpdateProfile(string originalId, RepositorySource repositorySource, CancellationToken cancellationToken = default)
        {
            // Returns the stored element itself, so later changes to the result affect the
            // in-memory array.
            var index = Array.Find(Profiles, p => p.Id == originalId);
            if (index != null)
            {
                index.DataSource = repositorySource;
                SaveData();

                return await Task.FromResult(index).ConfigureAwait(false);
            }

            // An unknown Id returns a new empty profile and saves nothing, rather than null.
            return await Task.FromResult(new DataSourceProfile()).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task UpdateDataRetention(string profileId, RetentionOptions retention, CancellationToken cancellationToken = default)
        {
            var limitation = retention.Limitation;
            var index = Array.Find(Profiles, p => p.Id == profileId);
            if (index is not null)
            {
                // A Limitation of -1 clears retention altogether; any other value stores the given
                // options object as is.
                if (retention.Limitation == -1)
                {
                    index.Retention = null;
                }
                else
                {
                    index.Retention = retention;
                }

                SaveData();
            }

            await Task.CompletedTask.ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task<string> GetDefault(CancellationToken cancellationToken = default)
        {
            if (Profiles == null || Profiles.Length == 0)
            {
                return null;
            }

            // With [A, B] and no IsDefault flag set, A is used.
            var defaultProfile = Array.Find(Profiles, r => r.IsDefault) ?? Profiles[0];

            // Returns the data source's Id, not the profile's own Id.
            return await Task.FromResult(defaultProfile.DataSource.Id).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            if (ProfileJsonWatcher != null)
            {
                // Events are turned off before disposing so no reload starts during teardown.
                ProfileJsonWatcher.EnableRaisingEvents = false;
                ProfileJsonWatcher.Dispose();
            }
        }
    }
}
