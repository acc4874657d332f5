/*
 * Downloads a repository's archived audit logs and its current log into a per-repository folder.
 * It uses the profile's importer status to decide which archived logs still need work. Each
 * downloaded file goes to Proceed subscribers and is then deleted. The constructor resolves the
 * repository's audit configuration and prepares the folder and downloader. Process is a lazy
 * iterator, so nothing is downloaded, saved or raised until the caller enumerates it. At the end
 * it logs how many logs were processed, skipped and invalid, and Dispose removes the folder unless
 * files are to be kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;

using Obnevio.AuditAnalytics.AuditLogAccess;
using Obnevio.AuditAnalytics.AuditLogConverter;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ProfileManager;
using Microsoft.Extensions.Configuration;


namespace Obnevio.AuditAnalytics.ImportService
{
    internal sealed class AuditLogImportArranger : IAuditLogImportArranger, IDisposable
    {
        public AuditLogImportArranger(IConfiguration configuration, RepositorySource lfInfo, string outputFolder = null, CancellationToken token = default)
        {
            LfInfo = lfInfo;
            Token = token;
            // In cloud mode this name-only match is replaced by a lookup that also requires the
            // server name. If that lookup finds nothing, ac is null and lfInfo keeps its own
            // AuditConfig, even when a name-only match existed.
            var ac = Configuration.Instance?.RepoAuditConfig?.FirstOrDefault(ac => { return ac.RepositoryName == lfInfo.RepositoryName; });
            if (LfInfo.CloudMode)
            {
                 ac = Configuration.Instance?.RepoAuditConfig?.FirstOrDefault(ac => { return ac.RepositoryName == lfInfo.RepositoryName && ac.LFS == lfInfo.ServerName; });
            }
            if(ac != null)
            {
                lfInfo.AuditConfig = ac.AuditConfig;
            }
            // The downloader is built after the override, so lfInfo already carries the matched
            // AuditConfig when it is passed in.
            Downloader = AuditLogDownloaderFactory.CreateAuditLogDownloader(configuration, lfInfo, Configuration.Instance.AuditConfig);
            OutputFolder = outputFolder;
            if (string.IsNullOrEmpty(OutputFolder))
            {
                OutputFolder = Directory.GetCurrentDirectory();
            }
            // Example: with no outputFolder and working directory D, files go to D/download/<Id as
            // file name>. Each repository source gets its own folder, which Dispose can delete as
            // a whole.
            OutputFolder = Path.Combine(OutputFolder, "download", LfInfo.Id.ToFileName());
            if (!Directory.Exists(OutputFolder))
            {
                Directory.CreateDirectory(OutputFolder);
            }
        }

        /// <summary>
        /// Builds logging attributes that tag this module plus the given customer and data source;
        /// null arguments are passed to FrameworkHelper.Append as given.
        /// </summary>
        private static IDictionary<string, object> GetLogAttributes(string customerId = null, string dataSource = null)
        {
            var dict = FrameworkHelper.Append(LogHelper.BuildAttributes("module_name", "Audit Log Downloader"), "customer_id", customerId);
            return FrameworkHelper.Append(dict, "data_source", dataSource);
        }
        public event EventHandler<AuditDownloadedEventArgs> Proceed;
        private string OutputFolder { get; }
        private IAuditLogDownloader Downloader { get; }
        private RepositorySource LfInfo { get; }
        private CancellationToken Token { get; }



        /// <summary>
        /// Validates a downloaded file, raises Proceed, then deletes it. A file whose header yields
        /// no repository name raises a fault that Process counts as invalid; subscribers are not
        /// called for it and the file is not deleted here.
        /// </summary>
        private void Emit(AuditDownloadedEventArgs e)
        {
            var a = AuditLogReader.GetAuditLogInfo(new FileInfo(e.LogInfo.LocalPath));
            if (a is null)
            {
                LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnFailedGetLogInfo, e.LogInfo.LocalPath), null);
            }
            // When the info is null, the logging call above does not return early, so the check
            // below treats the file as invalid.
            if (string.IsNullOrEmpty(a?.RepositoryName))
            {
                throw AuditResourceHelper.CreateException(ResourceWrapper.WarnExceptionParsingInvalidEventFile, e.LogInfo.LocalPath, "Failed to parse");
            }
            // The parsed header is copied into the log entry before subscribers see it.
            e.LogInfo.UpdateInfo(a);

            // Deletion runs only after every subscriber returns, so handlers can read LocalPath
            // synchronously. A failed delete is logged and does not stop the import.
            Proceed?.Invoke(this, e);
            try
            {
                File.Delete(e.LogInfo.LocalPath);
            }
            catch (Exception de)
            {
                LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.WarnFailedDeleteLogFile, de, e.LogInfo.Name), null);
            }

        }

        /// <summary>
        /// Decides whether an archived log needs importing and hands back its status entry through
        /// processed when one exists. Empty status means nothing has been imported yet, so every
        /// log qualifies; a known log qualifies only while it is unfinished.
        /// </summary>
        private bool ShouldProcessArchivedLogFile(DataSourceProfile profile, AuditLogInfo log, out AuditLogFile processed)
        {
            processed = null;
            var status = profile.ImporterStatus;
            if (status == null || status.AuditLogs?.Count == 0)
            {
                return true;
            }
            if (status.TryGet(log.Id, out processed))
            {
                return !processed.IsFinished;
            }

            if (Configuration.Instance.MaxStatusLogNumber > 100)
            {
                // Since status may not contains all logs,
                // there is a risk we will rollback to the oldest status audit log,
                // and having already processed some logs which were not recorded in the status.
                // So only newer logs are benefitialc
                return AuditLogInfo.CompareAuditLog(status.GetNewestLog(), log) < 0;
            }
            // While fewer than MaxStatusLogNumber entries are kept, the status is taken to hold
            // every log seen, so an unknown log is new. Once the status is full, a log is taken
            // only when CompareAuditLog(oldest, log) is negative.
            if ((status.AuditLogs?.Count ?? 0) < Configuration.Instance.MaxStatusLogNumber)
            {
                return true;
            }
            return AuditLogInfo.CompareAuditLog(status.GetOldestLog(), log) < 0;
        }

        /// <summary>
        /// Lazily yields each archived log listed since the start date, then the current log. For
        /// skipped logs the yielded value is the finished status entry or null. Any exception
        /// inside the loop is logged with the log Id and rethrown, which ends the enumeration.
        /// </summary>
        public IEnumerable<AuditLogFile> Process(DataSourceProfile profile, IProfileManager statusSaver)
        {
            int total = 0;
            int skip = 0;
            int process = 0;
            int invalid = 0;
            Token.ThrowIfCancellationRequested();
            // Starting four days before the profile's start date lists recent archives again;
            // ShouldProcessArchivedLogFile filters out the finished ones.
            var start = profile.GetStartFromDate().ToUniversalTime().AddDays(-4).ToUniversalTime();
            LogHelper.Log(ResourceWrapper.DebugArchievedLogsRetrieveSince, profile.DataSource.Id, $"{start}");

            var logs = Downloader.EnumArchivedAuditLogs(start);
            // GetCurrent downloads the current log now, before any archived log, so its presence
            // can be counted below.
            var current = GetCurrent();


            // The total is counted and saved only on the Init run, and logs.Count() enumerates the
            // archive listing an extra time. Example: 12 archives plus a current log give
            // TotalFilesCount 13. The save blocks until it completes.
            if (profile.ImporterStatus.IndexingProgress.Status == CalculatedStatus.Init)
            {
                var totalCount = logs.Count() + (current == null ? 0 : 1);
                profile.ImporterStatus.IndexingProgress.TotalFilesCount = (uint)totalCount;
                profile.ImporterStatus.IndexingProgress.Status = CalculatedStatus.InProgress;
                statusSaver.UpdateImportStatus(profile).ConfigureAwait(false).GetAwaiter().GetResult();
            }

            foreach (var log in logs)
            {
                AuditLogFile wmLog = null;
                try
                {
                    total++;

                    Token.ThrowIfCancellationRequested();
                    if (ShouldProcessArchivedLogFile(profile, log, out wmLog))
                    {
                        process++;
                        wmLog = wmLog ?? new AuditLogFile(log);
                        // Only the file name is kept, so listing paths stay inside OutputFolder. A
                        // stale file of that name is deleted first because File.OpenWrite does not
                        // truncate an existing file.
                        wmLog.LocalPath = Path.Combine(OutputFolder, Path.GetFileName(log.Name));
                        if (File.Exists(wmLog.LocalPath))
                        {
                            File.Delete(wmLog.LocalPath);
                        }
                        try
                        {
                            using (var source = Downloader.GetLogContentsByName(log.Name))
                            {
                                Token.ThrowIfCancellationRequested();
                                wmLog.DownloadAtUtc = DateTime.UtcNow;
                                using (var target = File.OpenWrite(wmLog.LocalPath))
                                {
                                    source.CopyTo(target);
                                }
                            }
                        }
                        catch (FaultException<AuditResource> fe) when (fe.Detail.EventID == ResourceWrapper.WarnAuditlogUnableToLoad.EventID
                                 || fe.Detail.EventID == ResourceWrapper.WarnDownloadCopyFile.EventID)
                        {
                            // Unreadable or uncopyable logs are skipped on-premises. In cloud mode
                            // the fault propagates through the outer catch and stops the run.
                            if (Configuration.Instance.CloudMode)
                            {
                                throw;
                            }
                            LogHelper.Log(fe, null);
                            skip++;
                            continue;
                        }

                        try
                        {
                            Emit(new AuditDownloadedEventArgs { LogInfo = wmLog });
                        }
                        catch (FaultException<AuditResource> fe) when (fe.Detail.EventID == ResourceWrapper.WarnExceptionParsingInvalidEventFile.EventID)
                        {
                            invalid++;
                            // process was already incremented before the download, so an invalid
                            // file moves from the processed count to the invalid count.
                            process--;
                            LogHelper.Log(ResourceWrapper.WarnExceptionInvalidLogFile, GetLogAttributes(profile?.DataSource.CustomerId, profile?.DataSource.Id), wmLog?.Id ?? "unkown", fe.Message);
                            continue;
                        }
                    }
                    else
                    {
                        skip++;
                    }

                }
                catch
                {
                    LogHelper.Log(ResourceWrapper.DebugGeneralMessage, GetLogAttributes(profile?.DataSource.CustomerId, profile?.DataSource.Id), $"Error encountred when processing {wmLog?.Id ?? "unknown"}.");
                    throw;
                }
                yield return wmLog;
            }
            // Without a current log the iterator ends here and the summary is not logged.
            if (current == null)
            {
                yield break;
            }
            // A current log already in the status is refreshed in place, marked unfinished and has
            // CleanParsed called, so it is imported again including newly added events.
            if (profile.ImporterStatus.TryGet(current.Id, out var exist))
            {
                exist.FileSize = current.FileSize;
                exist.LastEventId = current.LastEventId;
                exist.EndTimestampUtc = current.EndTimestampUtc;
                exist.DownloadAtUtc = DateTime.UtcNow;
                exist.LocalPath = current.LocalPath;
                exist.IsFinished = false; // intend to process newly added items.
                exist.CleanParsed();
                Emit(new AuditDownloadedEventArgs { LogInfo = exist });
                yield return exist;
            }
            else
            {
                // A new current log is named Current and emitted as is. Unlike archived logs, a
                // fault from emitting it is not caught and ends the enumeration.
                current.Name = "Current";
                current.DownloadAtUtc = DateTime.UtcNow;
                Emit(new AuditDownloadedEventArgs { LogInfo = current });
                yield return current;
            }
            process++;
            total++;
            // The summary is written only when the caller enumerates past the current log.
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, GetLogAttributes(profile?.DataSource.CustomerId, profile?.DataSource.Id),
            $"There are {total} log files found in {LfInfo.RepositoryName}, and {process} of them are processed, {skip} of them are skipped, {invalid} of them are invalid.");
        }


        /// <summary>
        /// Downloads the current log to Current.log and returns its parsed info with an Id set by
        /// the downloader. It returns null when the downloader throws NotSupportedException or the
        /// header has no repository name.
        /// </summary>
        private AuditLogFile GetCurrent()
        {
            var logFile = Path.Combine(OutputFolder, "Current.log");
            if (File.Exists(logFile))
            {
                File.Delete(logFile);
            }
            try
            {
                using (var source = Downloader.GetCurrentLogContents())
                {
                    Token.ThrowIfCancellationRequested();
                    using (var target = File.OpenWrite(logFile))
                    {
                        source.CopyTo(target);
                    }
                }
            }
            catch (NotSupportedException)
            {
                return null;
            }
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, GetLogAttributes(LfInfo?.CustomerId, LfInfo?.RepositoryName), $"Download current log");
            var result = AuditLogReader.GetAuditLogInfo(new FileInfo(logFile));
            if (string.IsNullOrEmpty(result?.RepositoryName ?? null))
            {
                LogHelper.Log(ResourceWrapper.WarnFailedGetLogInfo, logFile);
                return null;
            }
            Downloader.SetLogId(result);
            return result;
        }


        /// <summary>
        /// Deletes the download folder unless KeepFile is set, then disposes the downloader,
        /// logging its errors instead of throwing them.
        /// </summary>
        public void Dispose()
        {
            if (!Configuration.Instance.KeepFile)
            {
                Common.SafeDeleteDirectory(OutputFolder);
            }
            try
            {
                Downloader?.Dispose();
            }
            catch (Exception de)
            {
                LogHelper.Log(de);
            }
        }
    }
}
