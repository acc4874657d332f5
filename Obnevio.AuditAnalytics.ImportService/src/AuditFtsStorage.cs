/*
 * Buffers audit events as UTF-16 JSON streams and sends them to an FTS catalog in batches,
 * tracking the id and time range of what was indexed. Callers add events one at a time or hand
 * over a whole parsed log file. Once the buffer reaches BatchSize, or on Commit or Dispose, Flush
 * raises BeforeCommit with the pending list, indexes it, disposes and clears it, and raises Saved
 * with running totals. Counter holds the records indexed since the last Commit and is credited to
 * a log file's IndexedCount. IndexFolder and IndexZip later use that count to skip entries already
 * sent.
 */
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.FTSClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Obnevio.AuditAnalytics.I18n.Properties;
using System.Text;
using Obnevio.AuditAnalytics.AuditLogConverter.Models;

namespace Obnevio.AuditAnalytics.ImportService
{
    /// <summary>
    /// Handle saving data to FTS.
    /// </summary>
    internal class AuditFtsStorage : IAuditStorage, IDisposable
    {
        private Configuration Config { get; }

        public event EventHandler<AuditAddedEventArgs> Saved;

        public event EventHandler<AuditBeforeCommitEventArgs> BeforeCommit;

        public bool UseId { get; }

        /// <summary>
        /// Zero means no event has been tracked yet. The first tracked Add with a nonzero id fills
        /// this and FirstIndexEventTime, once per instance.
        /// </summary>
        private long FirstIndexEventId { get; set; }

        private DateTime FirstIndexEventTime { get; set; }

        /// <summary>
        /// Reset by each tracked Add that starts a new batch, so Saved reports where the
        /// just-flushed batch began.
        /// </summary>
        private long BatchFirstIndexEventId { get; set; }

        private DateTime BatchFirstIndexEventTime { get; set; }

        private long LastIndexEventId { get; set; }

        /// <summary>
        /// Highest id seen, which differs from LastIndexEventId when events arrive out of order.
        /// </summary>
        private long LargestIndexedEventId { get; set; }

        private DateTime LastIndexEventTime { get; set; }

        private DateTime LargestIndexedEventTime { get; set; }

        private List<PropertyRecord> Records { get; }

        private int BatchSize { get; }

        private CatalogHelper FtsCatalogHelper { get; }

        private CancellationToken Token { get; }

        private CatalogDetails CatalogInfo { get; }

        private IDictionary<string, object> LogAttrs { get; }

        /// <summary>
        /// Accumulates the time spent in successful IndexEvents calls across all batches; Dispose
        /// reports it.
        /// </summary>
        private readonly Stopwatch total = new Stopwatch();

        /// <summary>
        /// When batchSize is null, the configured BatchSize applies. If the catalog is not
        /// initialized, the constructor blocks until the indexing template for the schema is set
        /// up, so it is ready before the first Flush.
        /// </summary>
        public AuditFtsStorage(Configuration config, CatalogDetails catalog, string schemaId, IDictionary<string, object> logAttrs, int? batchSize = null, CancellationToken token = default)
        {
            Config = config;
            CatalogInfo = catalog;
            Token = token;
            BatchSize = batchSize ?? Config.BatchSize;
            Records = new List<PropertyRecord>(BatchSize);
            LogAttrs = logAttrs ?? new Dictionary<string, object>();
            FtsCatalogHelper = new CatalogHelper(catalog.Normalize(config), config, schemaId, LogAttrs);
            if (!catalog.Initialized)
            {
                FtsCatalogHelper.InitTemplate(catalog.Catalog).ConfigureAwait(false).GetAwaiter().GetResult();
            }
        }

        private void OnSaved()
        {
            Saved?.Invoke(this, new AuditAddedEventArgs
            {
                Count = TotalCounter,
                FirstAddedEventId = BatchFirstIndexEventId,
                FirstAddedEventTime = BatchFirstIndexEventTime,
                LastAddedEventId = LastIndexEventId,
                LastAddedEventTime = LastIndexEventTime,
                MaxAddedEventId = LargestIndexedEventId,
                MaxAddedEventTime = LargestIndexedEventTime
            });
        }

        private void OnBeforeCommit()
        {
            // Handlers receive the same list that is about to be indexed, not a copy, so any
            // changes they make go into this batch.
            var args = new AuditBeforeCommitEventArgs { Records = Records };
            BeforeCommit?.Invoke(this, args);
        }

        private void Flush()
        {
            // Skips an empty index request and a Saved event when Commit or Dispose runs right
            // after a flush.
            if (Records == null || Records.Count == 0)
            {
                return;
            }
            OnBeforeCommit();

            // CatalogInfo must be an FtsDetails here, otherwise this cast throws before anything
            // is indexed.
            LogHelper.Log(ResourceWrapper.DebugPerformanceIndexingStart, LogAttrs, Records.Count.ToString(), ((FtsDetails)CatalogInfo).Host);
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                total.Start();
                FtsCatalogHelper.IndexEvents(CatalogInfo.Catalog, Records, Token);
                DiskUsageHelper.CleanCachedStatus(CatalogInfo.Catalog);
                // The counters move only after IndexEvents returns, so a failed batch is never
                // credited to a log file's IndexedCount.
                TotalCounter += Records.Count;
                Counter += Records.Count;
                sw.Stop();
                AuditPerfCounters.RecordIndexPerf(Records.Count);
                total.Stop();
                LogHelper.Log(ResourceWrapper.DebugPerformanceIndexing, LogAttrs, sw.Elapsed.ToGoDuration());
            }
            catch (Exception ex)
            {
                // Cancellation is rethrown at once. Other failures first start a disk overload
                // check on the catalog, whose task is not awaited, and then rethrow, so Saved is
                // not raised.
                if (ex is TaskCanceledException || ex is OperationCanceledException || (ex is FaultException<AuditResource> faultEx && faultEx.Detail.EventID == ResourceWrapper.DebugCatalogIndexingCanceled.EventID))
                {
                    throw;
                }
                _ = DiskUsageHelper.IsOverload(CatalogInfo.Catalog, FtsCatalogHelper).ConfigureAwait(false);
                throw;
            }
            finally
            {
                // Runs on success and failure alike: the record streams are released, and a failed
                // batch is dropped from the buffer rather than kept for another attempt.
                foreach (PropertyRecord prop in Records)
                {
                    FrameworkHelper.SafeDispose(prop.Content);
                }
                Records.Clear();
            }
            OnSaved();
        }

        public void Commit()
        {
            Flush();
            // Resets the per-commit count without crediting it anywhere, unlike the overload
            // below.
            Counter = 0;
        }

        public void Commit(AuditLogFile logFile)
        {
            Flush();
            // Credits the records indexed since the last commit. For example, a file resumed at
            // 120 whose remaining 30 events were indexed ends at 150.
            logFile.IndexedCount += Counter;
            Counter = 0;
        }

        /// <summary>
        /// Records added here carry no id or time, leave the tracked range unchanged and do not
        /// trigger a batch flush; they wait for the next Flush.
        /// </summary>
        public void Add(string content)
        {
            var stream = new MemoryStream(Encoding.Unicode.GetBytes(content));
            Records.Add(new PropertyRecord(stream, "AuditRecords"));
        }

        public void Add(AuditEvent auditEvent, bool convertToUnified)
        {
            if (convertToUnified)
            {
                Add(auditEvent.ToUnifiedEvent().ToJson(), auditEvent.EventId, auditEvent.EventTime);
            }
            else
            {
                Add(auditEvent.ToJson(), auditEvent.EventId, auditEvent.EventTime);
            }
        }

        public void Add(string content, long eventId, DateTime eventTime)
        {
            var stream = new MemoryStream(Encoding.Unicode.GetBytes(content));
            if (UseId)
            {
                Records.Add(new PropertyRecord((int)eventId, stream, "AuditRecords"));
            }
            else
            {
                Records.Add(new PropertyRecord(stream, "AuditRecords"));
            }
            LastIndexEventId = eventId;
            LastIndexEventTime = eventTime;
            LargestIndexedEventId = Math.Max(LargestIndexedEventId, eventId);
            LargestIndexedEventTime = LargestIndexedEventTime < eventTime ? eventTime : LargestIndexedEventTime;
            // With BatchSize 500, the 500th Add flushes immediately. Otherwise the batch start is
            // captured on the first record of each new batch.
            if (Records.Count == BatchSize)
            {
                Flush();
            }
            else if (Records.Count == 1)
            {
                BatchFirstIndexEventId = eventId;
                BatchFirstIndexEventTime = eventTime;
                if (FirstIndexEventId == 0)
                {
                    FirstIndexEventId = eventId;
                    FirstIndexEventTime = eventTime;
                }
            }
        }

        public void Add(AuditLogFile logFile)
        {
            // A log file must have been parsed to a path before it can be indexed.
            if (!logFile.IsParsed || string.IsNullOrEmpty(logFile.ParsedPath))
            {
                throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorExceptionAuditLogNotParsed, LogHelper.BuildAttributes("data_source", logFile.RepositoryName), logFile.ParsedPath);
            }
            if (logFile.IsParsedLogCompressed)
            {
                IndexZip(logFile.ParsedPath, logFile.IndexedCount);
            }
            else
            {
                IndexFolder(logFile.ParsedPath, logFile.IndexedCount);
            }
            // Flushes the remainder and adds everything indexed since the last commit to
            // IndexedCount, including batches flushed during the scan.
            Commit(logFile);
        }

        private void IndexFolder(string folderPath, long indexedCount)
        {
            // IndexedCount is a positional resume point. With indexedCount 3, the first three
            // files are skipped and the fourth onward are added, so the enumeration order must
            // match between runs.
            int processed = 0;
            foreach (var file in Directory.EnumerateFiles(folderPath))
            {
                processed++;
                if (processed > indexedCount)
                {
                    // The raw text is indexed as read; it is deserialized only to obtain the event
                    // id and time.
                    var fileContent = File.ReadAllText(file);
                    var evt = JsonConvert.DeserializeObject<AuditEvent>(fileContent, AuditEvent.DeserializerSettings);
                    Add(fileContent, evt.EventId, evt.EventTime);
                }
            }
        }

        private void IndexZip(string zipFile, long indexedCount)
        {
            using var archive = ZipFile.OpenRead(zipFile);
            int processed = 0;
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                // Same positional resume as IndexFolder, counted over archive entries in their
                // stored order.
                processed++;
                if (processed > indexedCount)
                {
                    string fileContent;
                    using (StreamReader reader = new StreamReader(entry.Open()))
                    {
                        fileContent = reader.ReadToEnd();
                    }
                    var evt = JsonConvert.DeserializeObject<AuditEvent>(fileContent, AuditEvent.DeserializerSettings);
                    Add(fileContent, evt.EventId, evt.EventTime);
                }
            }
        }

        public void Dispose()
        {
            // The summary covers batches flushed before this call; records still buffered are
            // flushed after it.
            if (TotalCounter > 0)
            {
                LogHelper.Log(ResourceWrapper.DebugPerformanceCounter, LogAttrs, CatalogInfo.Catalog, total.Elapsed.ToGoDuration(), TotalCounter.ToString(), $"{FirstIndexEventId} ~ {LastIndexEventId}, {FirstIndexEventTime} ~ {LastIndexEventTime}");
            }
            try
            {
                // A Flush failure during disposal is logged as a warning instead of thrown.
                Flush();
            }
            catch (Exception ex)
            {
                LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.WarnIndexingSendRequest, ex, CatalogInfo.Catalog, ex.Message), LogAttrs);
            }
        }

        /// <summary>
        /// Records indexed over the lifetime of this instance, reported in Saved and in the
        /// disposal summary.
        /// </summary>
        private int TotalCounter;

        /// <summary>
        /// Records indexed since the last Commit.
        /// </summary>
        private int Counter;
    }
}
