/*
 * Builds details about an audit log folder and, when side-by-side indexing is enabled, lists the
 * ids of the customer's data source profiles that the folder affects. The scan reads each
 * top-level *.log file's audit log info through a LocalFileCache, with GetAuditLogFile as the
 * factory for new entries, and collects the repository names found. Those names are matched
 * case-insensitively against each profile's data source name. The AuditLogFolderDetails object is
 * filled in place with IsExist, LogFileCount, DataSources and Affected.
 */
using Obnevio.AuditAnalytics.AuditLogAccess;
using Obnevio.AuditAnalytics.AuditLogConverter;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Microsoft.AspNetCore.Mvc;

namespace Obnevio.AuditAnalytics.ImportService.Services
{
    public sealed class FolderManagement
    {
        public IProfileManager ProfileManager { get; }
        public LocalFileCache AuditLogCache { get; }
        public IConfiguration Configuration { get; }
        public Configuration ServiceConfig { get; }

        public FolderManagement(IProfileManager profileManager, IConfiguration configuration, Configuration serviceConfig)
        {
            this.ProfileManager = profileManager;
            // The file cache comes from AuditLogDownloaderFactory, configured by the same
            // IConfiguration instance that is stored below.
            AuditLogCache = AuditLogDownloaderFactory.GetFileCacher(configuration);
            Configuration = configuration;
            ServiceConfig = serviceConfig;
        }

        /// <summary>
        /// When side-by-side indexing is off, the details hold only what the constructor sets from
        /// the folder, and nothing is read from disk.
        /// </summary>
        public async Task<AuditLogFolderDetails> CaculateFolderInfo(string customerId, AuditLogFolder folder, CancellationToken cancellationToken = default)
        {
            var result = new AuditLogFolderDetails(folder);
            if (ServiceConfig.EffectiveFts.EnableIndexingSideBySide)
            {
                var dataSources = await GetAffectedDataSources(customerId, result, cancellationToken).ConfigureAwait(false);
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"There are {dataSources.Length} data sources affected by modifying {folder.FullPath}.");
                result.Affected = dataSources.Select(p => p.DataSource.Id).ToArray();
            }
            return result;
        }

        /// <summary>
        /// A file whose info names a repository gets its GUID string as Id; otherwise the full file
        /// path is used, and Name is always the full path. Null info is returned unchanged.
        /// </summary>
        private AuditLogFile? GetAuditLogFile(FileInfo file)
        {
            var info = AuditLogReader.GetAuditLogInfo(file);
            if (info != null)
            {
                info.Id = string.IsNullOrEmpty(info.RepositoryName) ? file.FullName : info.Guid.ToString();
                info.Name = file.FullName;
            }
            return info;
        }

        /// <summary>
        /// Any exception inside, including the two thrown explicitly here, is replaced by the
        /// localized invalid-folder-path exception, so callers see one error type for every
        /// failure.
        /// </summary>
        private async Task<DataSourceProfile[]> GetAffectedDataSources(string customerId, AuditLogFolderDetails folder, CancellationToken cancellationToken = default)
        {
            try
            {
                if (string.IsNullOrEmpty(folder?.Path))
                {
                    throw new Exception("Folder path cannot be null");
                }
                DirectoryInfo folderInfo = new DirectoryInfo(folder.FullPath);
                if (!folderInfo.Exists)
                {
                    throw new Exception("Directory does not exist");
                }
                folder.IsExist = true;

                var repos = new HashSet<string>();
                int total = 0;
                // EnumerateFiles without an option searches only the folder's top level, not its
                // subfolders.
                foreach (var file in folderInfo.EnumerateFiles("*.log"))
                {
                    var log = AuditLogCache.TryGetOrAdd(file, GetAuditLogFile);
                    if (!string.IsNullOrEmpty(log?.RepositoryName))
                    {
                        repos.Add(log.RepositoryName);
                        // The count includes only files that have a repository name, counting each
                        // file, while repos keeps each name once; for example, files from
                        // repositories A, A and B give LogFileCount 3 and DataSources [A, B].
                        total += 1;
                    }
                }
                folder.LogFileCount = total;
                folder.DataSources = repos.ToArray();

                var profiles = await this.ProfileManager.GetProfiles(customerId, cancellationToken).ConfigureAwait(false);
                // The Contains overload with a comparer is a LINQ linear scan that ignores case,
                // so a repository named "RepoA" matches a data source named "repoa".
                return profiles.Where(profile => repos.Contains(profile.DataSource.Name, StringComparer.OrdinalIgnoreCase)).ToArray();
            }
            catch
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationInvalidFolderPath));
            }
        }
    }
}
