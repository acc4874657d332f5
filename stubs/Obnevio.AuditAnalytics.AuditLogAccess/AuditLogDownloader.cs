// Stand-in for the repository audit-log downloader: "downloads" a repository's logs from the log
// folders of its audit configuration. "<repository>-<yyyyMMdd>-<n>.log" and
// "<ms>_<first id>_<last id>.log" files are archived logs; "<repository>.log" is the current log.
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Obnevio.AuditAnalytics.AuditLogAccess
{
    public interface IAuditLogDownloader : IDisposable
    {
        IEnumerable<AuditLogInfo> EnumArchivedAuditLogs(DateTime start);

        Stream GetLogContentsByName(string name);

        /// <summary>Throws <see cref="NotSupportedException"/> when the repository has no current log.</summary>
        Stream GetCurrentLogContents();

        void SetLogId(AuditLogFile log);
    }

    public static class AuditLogDownloaderFactory
    {
        public static IAuditLogDownloader CreateAuditLogDownloader(IConfiguration configuration, RepositorySource repository, AuditConfig auditConfig)
        {
            // The repository's own folders win over the service-wide ones.
            var folders = repository.AuditConfig?.SourceFolders?.Length > 0 ? repository.AuditConfig.SourceFolders : auditConfig?.SourceFolders;
            return new FolderAuditLogDownloader(repository.RepositoryName, folders ?? new AuditLogFolder[0]);
        }

        public static LocalFileCache GetFileCacher(IConfiguration configuration)
        {
            return new LocalFileCache();
        }
    }

    internal sealed class FolderAuditLogDownloader : IAuditLogDownloader
    {
        private readonly string repositoryName;
        private readonly AuditLogFolder[] folders;
        private readonly Dictionary<string, string> archived = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public FolderAuditLogDownloader(string repositoryName, AuditLogFolder[] folders)
        {
            this.repositoryName = repositoryName;
            this.folders = folders;
        }

        private string CurrentLogName => repositoryName + ".log";

        private IEnumerable<FileInfo> LogFiles()
        {
            return folders.Select(f => new DirectoryInfo(f.FullPath))
                .Where(d => d.Exists)
                .SelectMany(d => d.EnumerateFiles("*.log"));
        }

        public IEnumerable<AuditLogInfo> EnumArchivedAuditLogs(DateTime start)
        {
            var logs = new List<AuditLogInfo>();
            foreach (var file in LogFiles().Where(f => !string.Equals(f.Name, CurrentLogName, StringComparison.OrdinalIgnoreCase)))
            {
                var log = AuditLogReader.GetAuditLogInfo(file);
                if (log != null && string.Equals(log.RepositoryName, repositoryName, StringComparison.OrdinalIgnoreCase) && log.EndTimestampUtc >= start)
                {
                    archived[log.Name] = file.FullName;
                    logs.Add(log);
                }
            }
            return logs.OrderBy(l => l, AuditLogInfo.DefaultComparer).ToArray();
        }

        public Stream GetLogContentsByName(string name)
        {
            if (!archived.TryGetValue(name, out var path) || !File.Exists(path))
            {
                throw AuditResourceHelper.CreateException(ResourceWrapper.WarnAuditlogUnableToLoad, name);
            }
            return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
        }

        public Stream GetCurrentLogContents()
        {
            var current = LogFiles().FirstOrDefault(f => string.Equals(f.Name, CurrentLogName, StringComparison.OrdinalIgnoreCase));
            if (current == null)
            {
                throw new NotSupportedException($"{repositoryName} has no current log.");
            }
            return new FileStream(current.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
        }

        public void SetLogId(AuditLogFile log)
        {
            log.Id = AuditLogInfo.CurrentLogName;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Caches what was read from each log file until the file changes.
    /// </summary>
    public sealed class LocalFileCache
    {
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, Tuple<DateTime, long, AuditLogFile>> cache
            = new System.Collections.Concurrent.ConcurrentDictionary<string, Tuple<DateTime, long, AuditLogFile>>(StringComparer.OrdinalIgnoreCase);

        public AuditLogFile TryGetOrAdd(FileInfo file, Func<FileInfo, AuditLogFile> reader)
        {
            if (cache.TryGetValue(file.FullName, out var entry) && entry.Item1 == file.LastWriteTimeUtc && entry.Item2 == file.Length)
            {
                return entry.Item3;
            }
            var log = reader(file);
            cache[file.FullName] = Tuple.Create(file.LastWriteTimeUtc, file.Length, log);
            return log;
        }
    }
}
