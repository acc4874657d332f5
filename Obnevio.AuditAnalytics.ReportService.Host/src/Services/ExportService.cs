/*
 * Writes report search results to a tab-separated text file in the background, and lets callers
 * poll or cancel that work by a GUID track id. Raw checks the id, registers a status object in a
 * process-wide dictionary, starts Export without awaiting it and returns the id at once. Export
 * writes the header line, then pages through each data source with ExportSingleSource and
 * BuildRows, updating completion and state on the shared status. Cancel removes the id, and the
 * export loops check for that entry before each source and each page. Status reads the same entry.
 */
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ReportService.Services
{
    public sealed class ExportService : IExportService
    {
        /// <summary>
        /// Static, so it is shared by every instance and keyed by track id. Whether an entry is
        /// present decides whether an export keeps running, so removing it is the cancellation
        /// signal. Only Cancel removes entries, so finished exports stay here.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, ExportStatus> Cache = new ConcurrentDictionary<Guid, ExportStatus>();

        private IReportService ReportService { get; }

        private ExportConfig Config { get; }

        public ExportService(ExportConfig config, IReportService reportService)
        {
            ReportService = reportService;
            Config = config;
        }

        public async Task Cancel(Guid trackId, CancellationToken cancellationToken = default)
        {
            // Only an id that is still registered reaches the report service, so cancelling an
            // unknown or already cancelled id does nothing.
            if (Cache.TryRemove(trackId, out _))
                await ReportService.CancelLongOperation(trackId: trackId.ToString()).ConfigureAwait(false);
            await Task.CompletedTask.ConfigureAwait(false);
        }

        public async Task<Guid> Raw(RemotableOverallReportParams param, string[] dataSources, string[] headers, string exportFile, CancellationToken cancellationToken = default)
        {
            // The operation id is the track id, so it must be a GUID.
            if (!Guid.TryParse(param.OperationId, out var trackId))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper.WarnMalformedId, param.OperationId));
            }
            var Status = new ExportStatus
            {
                StartTime = DateTime.Now
            };
            // The entry must be in place before Export starts, because Export stops as soon as the
            // id is missing.
            Cache.TryAdd(trackId, Status);
            LogHelper.Log(Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper.InfoExportingStart, string.Join(", ", dataSources), headers.Length.ToString());
            // Not awaited: Export is async void, so Raw returns the track id while the export runs
            // on, and any failure is recorded on Status instead of being thrown to the caller.
            Export(trackId, Status, param, dataSources, headers, exportFile, cancellationToken);
            return await Task.FromResult(trackId).ConfigureAwait(false);
        }

        public async void Export(Guid trackId, ExportStatus Status, RemotableOverallReportParams param, string[] dataSources, string[] headers, string exportFile, CancellationToken cancellationToken = default)
        {
            await Task.Delay(10).ConfigureAwait(false); // delay 10ms to make sure trackId has been returned to the user.
            var finalExportFile = exportFile;
            // An existing target is not overwritten. A timestamp is put before the last dot, so
            // "report.tsv" becomes "report_<yyyyMMddHHmmss>.tsv".
            if (File.Exists(finalExportFile))
            {
                var idx = finalExportFile.LastIndexOf('.');
                // With no dot, idx is the length, Substring(idx) is empty and the stamp goes at
                // the end of the name.
                if (idx < 0) idx = finalExportFile.Length;
                finalExportFile = finalExportFile.Substring(0, idx) + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + exportFile.Substring(idx);
            }
            var logAttrs = LogHelper.BuildAttributes("operation_id", param.OperationId);
            try
            {
                // A file that cannot be opened marks the export failed below.
                using var output = File.OpenWrite(finalExportFile);
                using var stream = new StreamWriter(output, Encoding.UTF8);
                Status.State = ExportState.ExportInProgress;
                Status.StartTime = DateTime.Now;
                Status.LastUpdate = DateTime.Now;
                // Headers are joined by tabs with no trailing tab, which forms the first line of
                // the file.
                for (int ii = 0; ii < headers.Length; ii++)
                {
                    if (ii == headers.Length - 1)
                    {
                        stream.Write(headers[ii]);
                    }
                    else
                    {
                        stream.Write(headers[ii] + "\t");
                    }
                }
                stream.WriteLine();
                // The header counts as the first 5 percent. The data sources share the next 90,
                // and 100 is set only on finish or failure.
                Status.Completion = 5;
                Status.LastUpdate = DateTime.Now;
                long rows = 0;
                for (int index = 0; index < dataSources.Length; index++)
                {
                    var dataSource = dataSources[index];
                    // Checked before each source, so a cancel between sources stops before any
                    // further search and leaves the rows already written in the file.
                    if (!Cache.ContainsKey(trackId))
                    {
                        LogHelper.Log(Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper.InfoExportingCanceled, string.Join(", ", dataSources));
                        return;
                    }
                    rows += await ExportSingleSource(stream, trackId, Status, param, dataSource, logAttrs, index + 1, dataSources.Length, cancellationToken).ConfigureAwait(false);
                    if (Status.State != ExportState.ExportInProgress) return;
                }
                //check to see if it is zero result.
                if (Status.State == ExportState.ExportInProgress && rows == 0)
                {
                    Status.State = ExportState.ExportFailed;
                    Status.LastUpdate = DateTime.Now;
                    Status.EndTime = DateTime.Now;
                    Status.FailMsg = "Report contains no data";
                    return;
                }
                Status.Completion = 100;
                Status.State = ExportState.ExportFinished;
                Status.LastUpdate = DateTime.Now;
                Status.EndTime = DateTime.Now;
                LogHelper.Log(Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper.InfoExportingFinished, logAttrs, Status.Elapsed.TotalSeconds.ToString(), string.Join(", ", dataSources), rows.ToString());
            }
            catch (TaskCanceledException)
            {
                // A TaskCanceledException, such as one from a search that honours
                // cancellationToken, is recorded with the localized text of the logged warning
                // instead of the exception message.
                var resource = LogHelper.Log(Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper.WarnExportTooManyData, logAttrs);
                Status.State = ExportState.ExportFailed;
                Status.Completion = 100;
                Status.LastUpdate = DateTime.Now;
                Status.EndTime = DateTime.Now;
                Status.FailMsg = resource.LocalizedFullMessage;
            }
            catch (Exception ex)
            {
                // Any other error, including a file that cannot be opened, ends the export as
                // failed and keeps the exception message.
                Status.State = ExportState.ExportFailed;
                Status.Completion = 100;
                Status.FailMsg = ex.Message;
                Status.LastUpdate = DateTime.Now;
                Status.EndTime = DateTime.Now;
                LogHelper.Log(AuditResourceHelper.CreateException(Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper.WarnExportFailed, ex), logAttrs);
            }
        }

        private async Task<long> ExportSingleSource(StreamWriter stream, Guid trackId, ExportStatus Status, RemotableOverallReportParams param, string dataSource, IDictionary<string, object> attrs, int dataSourceIndex, int dataSourceTotal, CancellationToken cancellationToken = default)
        {
            // This changes the caller's param so that each search targets the current source. The
            // same object is reused for every source.
            param.SelAuditRepository = dataSource;
            var logAttrs = attrs.With("data_source", dataSource).With("at_track_id", trackId.ToString());
            var cols = param.Options.SelectedColumns.ToArray();
            var pageNum = 1;
            // Rows per page keep rows × columns within CellsPerRequest, rounded down to whole
            // thousands by integer division. With 100000 cells and 7 columns: 14285, then 14, then
            // 14000. Zero selected columns throws, and Export records that as a failure.
            var pageSize = (int)(Config.CellsPerRequest / cols.Length / 1000 * 1000);
            var result = await ReportService.Search(param, pageNum, pageSize).ConfigureAwait(false);
            // Completion at the end of source k is 5 + 90·k/total. For example, three sources end
            // at 35, 65 and 95.
            var maxProgress = (90 * dataSourceIndex) / (float)dataSourceTotal;
            // A missing or empty result jumps straight to this source's end value and adds no
            // rows.
            if (result?.Items == null || result.Total == 0)
            {
                Status.Completion = 5 + maxProgress;
                Status.LastUpdate = DateTime.Now;
                return 0;
            }
            LogHelper.Log(Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper.DebugGeneralMessage, logAttrs, string.Format("There are {0} rows need to export", result.Total));
            Status.Completion = (float)(5d + maxProgress * 0.05);
            Status.LastUpdate = DateTime.Now;
            var indexed = 0f;
            while (true)
            {
                if (!Cache.ContainsKey(trackId))
                {
                    LogHelper.Log(Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper.DebugGeneralMessage, logAttrs, "The export operation has been canceled by User");
                    return 0;
                }
                BuildRows(stream, cols, result.Items);
                indexed += result.Items.Length;
                LogHelper.Log(Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper.InfoExportingProgress, dataSource, dataSourceIndex.ToString(), dataSourceTotal.ToString(), indexed.ToString(), result.Total.ToString());
                // The share of rows written is scaled by maxProgress, with a floor of 5 percent of
                // it. With 2000 of 8000 rows and maxProgress 90, this gives 5 + 90·0.25 = 27.5.
                Status.Completion = (float)(5d + maxProgress * Math.Max(0.05, indexed / result.Total));
                Status.LastUpdate = DateTime.Now;
                // Stops once the pages fetched cover Total. With Total 25000 and pageSize 14000,
                // page 1 covers 14000 and page 2 covers 28000, so the loop breaks.
                if (pageNum * pageSize >= result.Total) break;
                result = await ReportService.Search(param, ++pageNum, pageSize, cancellationToken).ConfigureAwait(false);
            }
            Status.Completion = 5 + maxProgress;
            Status.LastUpdate = DateTime.Now;
            // Returns the Total reported by the last search, not a count of the rows written.
            return result.Total;
        }

        private void BuildRows(StreamWriter stream, string[] selectedColumns, IDictionary<string, object>[] rows)
        {
            foreach (var row in rows)
            {
                for (var i = 0; i < selectedColumns.Length; i++)
                {
                    // A missing column leaves the field empty, but the tab is still written, so
                    // the columns stay aligned.
                    if (row.TryGetValue(selectedColumns[i], out object val))
                    {
                        // Only strings are sanitized. Other values are written in their text form.
                        if (val is string str)
                            stream.Write(EscapeForCsv(str));
                        else
                            stream.Write(val);
                    }

                    if (i != selectedColumns.Length - 1)
                        stream.Write("\t");
                }
                stream.WriteLine();
            }
            // Flushed after each page, so the file grows as pages arrive.
            stream.Flush();
        }

        private static string EscapeForCsv(string original)
        {
            // Newlines and tabs become spaces and carriage returns are dropped, so a value cannot
            // break the row or column layout. Nothing is quoted, and null stays null.
            var escaped = original?.Replace('\n', ' ').Replace("\r", "").Replace('\t', ' ');
            return escaped;
        }

        public async Task<ExportStatus> Status(Guid trackId, CancellationToken cancellationToken = default)
        {
            // An unknown or cancelled id yields null. A finished export stays readable here until
            // it is cancelled.
            Cache.TryGetValue(trackId, out var Status);
            return await Task.FromResult(Status).ConfigureAwait(false);
        }
    }
}
