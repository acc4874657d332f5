/*
 * Imports audit events into a full-text index for a data source profile and keeps that profile's
 * import state and search catalog in step with the work done. ImportAll is the main path: it may
 * switch the search catalog, runs ImportLog to download, convert and index log files, then
 * switches or updates the search catalog and persists the profile. ImportLog wires three layers of
 * events: downloaded files trigger conversion, converted events feed the indexer, and indexer
 * saves write progress back into the profile and through the profile manager. Two ImportEvents
 * overloads index directly from a JSON array stream or work from a message queue model. Every path
 * that indexed events records timing metrics in AuditImporterService.PerfPayloads.
 */
using Obnevio.AuditAnalytics.AuditLogConverter;
using Obnevio.AuditAnalytics.AuditLogConverter.Models;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.MessageUtil;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ImportService
{
    internal class AuditImporter : IAuditImporter
    {
        /// <summary>
        /// Used only to sample about one in three converted events for a status report: Next(0, 3)
        /// returns 0, 1 or 2, and only 0 reports.
        /// </summary>
        private readonly Random random = new Random();

        public AuditImporter(Models.Configuration config, IConfiguration configuration, IImportStatusReporter statusReporter, Obnevio.AuditAnalytics.ProfileManager.IProfileManager profileManager)
        {
            Config = config;
            StatusSaver = profileManager;
            Configuration = configuration;
            StatusReporter = statusReporter;
        }

        /// <summary>
        /// The profile manager; it persists both whole profiles and import status alone.
        /// </summary>
        private IProfileManager StatusSaver { get; }

        private IConfiguration Configuration { get; }

        private Models.Configuration Config { get; }

        private IImportStatusReporter StatusReporter { get; }

        /// <summary>
        /// Runs one full import for a profile and returns the number of events that ImportLog added
        /// to the indexer. The locker is checked before every index commit.
        /// </summary>
        public async Task<long> ImportAll(DataSourceProfile profile, IImporterLocker locker, CancellationToken token = default)
        {
            if (profile.ImporterStatus == null)
            {
                profile.ImporterStatus = new ImporterStatus();
            }

            // Switch the search catalog if it is different and reindexing has finished
            if (!Config.CloudMode && profile.SearchCatalog.Catalog != profile.IndexCatalog.Catalog)
            {
                // The switch is only attempted once reindexing into the new index catalog has
                // finished; the profile is saved only when the switch succeeds.
                if (profile.IndexCatalog.ReindexFinished && await profile.TrySwitchSearchCatalog(Config, token).ConfigureAwait(false))
                {
                    await StatusSaver.SaveProfile(profile, false, token).ConfigureAwait(false);
                }
            }

            // Cancellation is checked between phases so a cancelled run stops before starting the
            // next one.
            token.ThrowIfCancellationRequested();

            // Import Log

            long imported = await ImportLog(profile, locker, (downloader) =>
            {
                // Count() enumerates whatever Process returns; ImportLog ignores this number and
                // returns its own total of events added to the indexer.
                return downloader.Process(profile, StatusSaver).Count();
            }, token).ConfigureAwait(false);

            token.ThrowIfCancellationRequested();

            // Mark reindexing finished if the search catalog is different
            if (!Config.CloudMode && profile.SearchCatalog.Catalog != profile.IndexCatalog.Catalog)
            {
                // update Reindex Finished
                profile.IndexCatalog.ReindexFinished = true;

                // Reaching this point means the import into the index catalog completed, so the
                // next run's pre-import check can switch the search catalog.
                await StatusSaver.SaveProfile(profile, false, token).ConfigureAwait(false);
            }

            // switch to Index Search
            bool updateWholeProfile = false;
            // Cloud mode updates the search catalog on the configured search server, while other
            // modes switch it locally; either call reports whether the whole profile changed.
            try
            {
                if (Config.CloudMode)
                {
                    updateWholeProfile = await profile.TryUpdateSearchCatalog(Config.EffectiveFts.SearchServer, token).ConfigureAwait(false);
                }
                else
                {
                    updateWholeProfile = await profile.TrySwitchSearchCatalog(Config, token).ConfigureAwait(false);
                }
                profile.ImporterStatus.IndexingProgress.Status = CalculatedStatus.OK;
            }
            finally
            {
                // Runs even if the catalog call throws, so progress is always persisted: a full
                // profile save when the catalog changed, otherwise only the import status.
                if (updateWholeProfile)
                {
                    await StatusSaver.SaveProfile(profile, true, token).ConfigureAwait(false);
                }
                else
                {
                    await StatusSaver.UpdateImportStatus(profile, token).ConfigureAwait(false);
                }
            }

            return imported;
        }

        /// <summary>
        /// Indexes a JSON array of audit events read from the stream and returns how many were
        /// added, or -1 when the profile is missing or its index catalog is not initialized.
        /// </summary>
        public async Task<long> ImportEvents(string dataSourceId, StreamReader reader, CancellationToken token = default)
        {
            long total = 0;
            Stopwatch totalTime = Stopwatch.StartNew();
            List<string> events = new List<string>();
            using (JsonTextReader jsonTextReader = new JsonTextReader(reader))
            {
                // The whole array is loaded and each element is re-serialized to a JSON string
                // before the profile is looked up, so the stream is consumed even when the method
                // later returns -1.
                foreach (JToken jAuditEvent in await JArray.LoadAsync(jsonTextReader, token).ConfigureAwait(false))
                {
                    events.Add(JsonConvert.SerializeObject(jAuditEvent));
                }
            }
            DataSourceProfile profile = await StatusSaver.GetProfile(dataSourceId, false, token).ConfigureAwait(false);
            // Comparing with true covers a null profile, a null index catalog and an uninitialized
            // catalog in one test.
            if (profile?.IndexCatalog?.Initialized != true)
            {
                return -1; // profile not initialized
            }
            profile.IndexCatalog = profile.IndexCatalog.FillIndexCatalogInfo(Config.EffectiveFts, true);
            using (AuditFtsStorage indexer = new AuditFtsStorage(Config, profile.IndexCatalog, profile.SchemaId, profile.GetLogAttributes(true, false), token: token))
            {
                foreach (string msg in events)
                {
                    total++;
                    indexer.Add(msg);
                }
                // A single commit after all events are added; an empty array still opens and
                // commits the indexer but records no metrics.
                indexer.Commit();
            }
            totalTime.Stop();
            if (total > 0)
            {
                var customMetrics = new Dictionary<string, object>()
                {
                    { "totalEvents", total },
                    { "totalTime", totalTime.ElapsedMilliseconds },
                    { "customerId", profile.DataSource.CustomerId},
                    { "repositoryId", profile.DataSource.Id },
                    { "catalogId", profile.IndexCatalog.Catalog }
                };
                AuditImporterService.PerfPayloads.TryAdd(profile.DataSource.Id, customMetrics);
            }
            return total;
        }

        /// <summary>
        /// Opens an indexer on the profile's index catalog, commits it and acknowledges delivery on
        /// the queue model; any exception is logged with the customer id and not rethrown.
        /// </summary>
        public async Task<long> ImportEvents(DataSourceProfile profile, MessageQueueModel model, IImporterLocker locker, CancellationToken token = default)
        {
            long totalCount = 0;
            Stopwatch totalTime = Stopwatch.StartNew();

            var targetFields = AuditSchemaManager.Default.GetAuditSchema(profile.SchemaId).KeyNames;
            MessageQueueWorker worker = new MessageQueueWorker(profile.DataSource.CustomerId, token);
            bool finish;
            do
            {
                finish = true;

                ulong deliveryTag = 0;
                try
                {
                    using (var indexer = new AuditFtsStorage(Config, profile.IndexCatalog, profile.SchemaId, profile.GetLogAttributes(true, false), token: token))
                    {
                        indexer.Commit();
                    }

                    // acknowledge success
                    MessageQueueWorker.ManualAck(model, profile.DataSource.Id, deliveryTag, true);
                }
                catch (Exception ex)
                {
                    LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.ErrorGeneralException, ex, "Failed to process the queue for " + profile.DataSource.CustomerId), profile.GetLogAttributes(true, true));
                }
            } while (!finish);
            totalTime.Stop();
            if (totalCount > 0)
            {
                var customMetrics = new Dictionary<string, object>()
                {
                    { "totalEvents", totalCount },
                    { "totalTime", totalTime.ElapsedMilliseconds },
                    { "customerId", profile.CustomerId},
                    { "repositoryId", profile.DataSource.Id },
                    { "catalogId", profile.IndexCatalog.Catalog }
                };
                AuditPerfCounters.RecordQueueUsage(totalCount);
                AuditImporterService.PerfPayloads.TryAdd(profile.DataSource.Id, customMetrics);
            }
            return await Task.FromResult(totalCount).ConfigureAwait(false);
        }

        /// <summary>
        /// Downloads, converts and indexes the profile's log files and returns the number of events
        /// handed to the indexer. downloadAction decides how the arranger is driven; its return
        /// value is ignored.
        /// </summary>
        private async Task<long> ImportLog(DataSourceProfile profile, IImporterLocker locker, Func<AuditLogImportArranger, int> downloadAction, CancellationToken token = default)
        {
            string outputFolder = profile.OutputFolder;
            // Falls back to the configured temp folder when the profile has no output folder of
            // its own.
            if (string.IsNullOrEmpty(outputFolder))
            {
                outputFolder = Config.TempFolder;
            }
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, profile?.GetLogAttributes(true, true), $"{Thread.CurrentThread.ManagedThreadId}# Start processing {profile.DataSource.Id}");

            long total = 0;
            Stopwatch totalTime = Stopwatch.StartNew();
            using (AuditFtsStorage indexer = new AuditFtsStorage(Config, profile.IndexCatalog, profile.SchemaId, profile.GetLogAttributes(true, false), token: token))
            {
                // Shared between the Proceed handler and the Saved handler so that a commit
                // triggered by a save is tied to the log file currently being converted.
                AuditLogFile curLog = null;

                // On each save the last added event becomes the resume point, while the largest id
                // and time only ever grow. Example: with LargestIndexedEventId 500, a save whose
                // MaxAddedEventId is 480 leaves it at 500.
                indexer.Saved += (sender, e) =>
                {
                    // record report
                    StatusReporter.AddStatus(DateTime.UtcNow, profile.DataSource.Id, "index request sent");

                    profile.ImporterStatus.LastEventId = e.LastAddedEventId;
                    profile.ImporterStatus.LastEventTime = e.LastAddedEventTime;
                    if (profile.ImporterStatus.LargestIndexedEventId < e.MaxAddedEventId)
                    {
                        profile.ImporterStatus.LargestIndexedEventId = e.MaxAddedEventId;
                    }
                    if (profile.ImporterStatus.LargestIndexedEventTime < e.MaxAddedEventTime)
                    {
                        profile.ImporterStatus.LargestIndexedEventTime = e.MaxAddedEventTime;
                    }
                    indexer.Commit(curLog);
                    // The handler is synchronous, so the status update is waited on here; the
                    // cancellation check after it lets a cancelled run stop between saves.
                    StatusSaver.UpdateImportStatus(profile, token).ConfigureAwait(false).GetAwaiter().GetResult();
                    LogHelper.Log(ResourceWrapper.DebugGeneralMessage, profile?.GetLogAttributes(true, true), $"{Thread.CurrentThread.ManagedThreadId}# Indexed {e.Count} records");
                    token.ThrowIfCancellationRequested();
                };
                // Every commit first validates the locker, so a lost lock stops indexing before
                // more data is committed.
                indexer.BeforeCommit += (sender, e) =>
                {
                    StatusReporter.AddStatus(DateTime.UtcNow, profile.DataSource.Id, "validate locker");
                    locker.Validate();
                };

                try
                {
                    using (var downloader = new AuditLogImportArranger(Configuration, profile.DataSource as RepositorySource, outputFolder))
                    {
                        // Runs once per downloaded log file: converts it, feeds its events to the
                        // indexer and marks the file finished.
                        downloader.Proceed += (sender, e) =>
                        {
                            StatusReporter.AddStatus(DateTime.UtcNow, profile.DataSource.Id, $"log file {e.LogInfo.Name} downloaded");
                            AuditConverter converter = new AuditConverter(outputFolder, token, Config.AutoCorrect);
                            curLog = e.LogInfo;
                            long disorderedCount = 0;
                            int counter = 0;
                            long maxEventId = 0;
                            DateTime maxEventTime = DateTime.MinValue;
                            converter.Converted += (convertSender, convertArgs) =>
                            {
                                // Skips events already indexed from this file in an earlier run.
                                // Example: with IndexedCount 40, counter reaches 1 to 40 for the
                                // first forty events and they are skipped; the 41st event is the
                                // first added.
                                if (++counter > e.LogInfo.IndexedCount)
                                {
                                    if (random.Next(0, 3) == 0)
                                    {
                                        StatusReporter.AddStatus(DateTime.UtcNow, profile.DataSource.Id, $"add event to indexer, counter {counter}");
                                    }
                                    if (!profile.ImporterStatus.IsEventValid(convertArgs.Event) || !curLog.IsEventValid(convertArgs.Event) || maxEventId > convertArgs.Event.EventId || maxEventTime > convertArgs.Event.EventTime)
                                    {
                                        disorderedCount++;
                                    }
                                    // Running maxima of event id and time within this file,
                                    // compared against each new event before being raised.
                                    if (maxEventId < convertArgs.Event.EventId)
                                    {
                                        maxEventId = convertArgs.Event.EventId;
                                    }
                                    if (maxEventTime < convertArgs.Event.EventTime)
                                    {
                                        maxEventTime = convertArgs.Event.EventTime;
                                    }
                                    total++;
                                    indexer.Add(convertArgs.Event, profile.NeedConvert);
                                }
                            };

                            // report new Log file
                            StatusReporter.AddStatus(DateTime.UtcNow, profile.Id, $"convert log file {e.LogInfo.Name} as downloaded");

                            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, profile?.GetLogAttributes(true, true), $"{Thread.CurrentThread.ManagedThreadId}# {e.LogInfo.Name} is downloaded");

                            // add to AuditLogFiles
                            profile.ImporterStatus.AddImportedLog(e.LogInfo);
                            profile.ImporterStatus.RemoveOldImportLog();

                            // start parsing the audit log
                            converter.Convert(e.LogInfo, Config.KeepFile, profile.CompressParsedLog);
                            // Commits the file's remaining events; only after this is the file
                            // marked finished and the indexed file count raised.
                            indexer.Commit(e.LogInfo);

                            e.LogInfo.IsFinished = true;
                            profile.ImporterStatus.IndexingProgress.IndexedFilesCount++;
                        };

                        // Starts the download; every Proceed event fires while downloadAction
                        // runs, inside the indexer's using block.
                        await StatusReporter.AddStatus(DateTime.UtcNow, profile.Id, "download log file").ConfigureAwait(false);

                        downloadAction.Invoke(downloader);
                    }
                }
                catch (FaultException<Utility.AuditResource> catalogNotExistException) when (catalogNotExistException.Detail.EventID == ResourceWrapper.DebugPerformanceFinished.EventID)
                {
                    LogHelper.Log(ResourceWrapper.DebugPerformanceFinished);
                }
                catch (EndpointNotFoundException)
                {
                    LogHelper.Log(ResourceWrapper.WarnCatalogNotExist, profile?.GetLogAttributes(false, true), profile.Id);
                    throw;
                }
            }

            totalTime.Stop();

            // The summary always names the profile; the indexed count, highest event id and time,
            // and metrics are added only when at least one event was indexed.
            var sb = new StringBuilder($"Finished processing {profile.Id}.");
            if (total > 0)
            {
                sb.AppendLine();
                sb.Append($"Totally indexed {total} audit events till {profile.ImporterStatus.LargestIndexedEventId}({profile.ImporterStatus.LargestIndexedEventTime}).");
                var customMetrics = new Dictionary<string, object>()
                {
                    { "totalEvents", total },
                    { "totalTime", totalTime.ElapsedMilliseconds },
                    { "customerId", profile.CustomerId},
                    { "repositoryId", profile.DataSource.Id },
                    { "catalogId", profile.IndexCatalog.Catalog }
                };
                AuditImporterService.PerfPayloads.TryAdd(profile.Id, customMetrics);
            }
            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, profile?.GetLogAttributes(true, true), sb.ToString());
            return total;
        }
    }
}
