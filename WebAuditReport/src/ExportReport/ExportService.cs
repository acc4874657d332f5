/*
 * Runs a report export in the background and tracks it as a stored entry. StartExportFunc builds
 * the list of data sources and calls ExportSingleSource for each in order. Each call pages through
 * search results and writes them, with a builder chosen by export type, into a temp file named
 * after the token. That file is then left for download, or moved or appended to a destination
 * file. Progress, state and failure text live in the entry's Status and are saved after each step,
 * and a cancel recorded in the store is checked between pages and sources.
 */
using Obnevio.AuditAnalytics.AuditCommon.Storage;
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.AuditUtils;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.I18n.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WebAuditReport.Utilities;

namespace WebAuditReport.ExportReport
{
    [Serializable]
    public class ExportReportService : ExportEntry
    {
        /// <summary>
        /// This is the culture of the thread that created the export. It is put back on the thread
        /// after each awaited search, because with ConfigureAwait(false) the continuation may run
        /// on a thread with another culture.
        /// </summary>
        private System.Globalization.CultureInfo ExportingCulture { get; }

        public ExportReportService(string storageId, string customerId, Token token, string reportName = null)
            : base(storageId, customerId, token)
        {
            if (!string.IsNullOrEmpty(reportName))
            {
                Name = reportName;
            }

            ExportingCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
        }

        public override async Task StartExportFunc(ExportEntryArgs arguments)
        {
            Status.StartTime = System.DateTime.Now;
            var logAttrs = HttpExtensions.GetLogAttributes()
                .Append("operation_id", Token.GetOperationId().ToString())
                .Append("at_track_id", arguments.trackId)
                .Append("customer_id", arguments.customerId)
                .Append("export_type", arguments.exportType);

            // The query's own repository comes first and extra sources are added after it with
            // duplicates removed ignoring case, so Repository "A" with additional ["a", "B"] gives
            // ["A", "B"].
            string[] dataSources = new[]
            {
                arguments.query?.Repository
            };

            if (arguments.additionalSources?.Length > 0)
            {
                dataSources = dataSources
                    .Concat(arguments.additionalSources)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToArray();
            }

            string allSources = string.Join(", ", dataSources);

            // Don't log for cases with only a single repository
            if (dataSources.Length > 1)
            {
                logAttrs.Append("export_sources", allSources);
            }

            // A missing query fails at once and is saved with full completion, without reaching
            // the try block.
            if (arguments.query == null)
            {
                Status.Completion = 100;
                Status.State = ExportState.Failed;
                this.SaveState();
                return;
            }

            try
            {
                Status.State = ExportState.Landed;
                this.SaveState();

                var sw = Stopwatch.StartNew();
                long totalRow = 0;
                var totalSources = dataSources.Length;
                // Each source gets an equal share of the progress, starting from the completion
                // reached so far: with two sources the first runs from 0 to 50 and the second from
                // 50 to 100. The last argument stays true until some source has returned rows.
                for (int i = 0; i != totalSources; ++i)
                {
                    if (this.IsCanceled())
                    {
                        LogHelper.Log(ResourceWrapper.DebugGeneralMessage, logAttrs, "The export operation has been canceled by User");
                        return;
                    }

                    totalRow += await ExportSingleSource(arguments, dataSources[i], logAttrs, Status.Completion, 1.0 / totalSources, totalRow == 0).ConfigureAwait(false);
                    // ExportSingleSource leaves the state at Landed when it succeeds, so a
                    // Canceled or Failed state it set ends the export here without further saves.
                    if (Status.State != ExportState.Landed)
                    {
                        return;
                    }
                }

                sw.Stop();

                // Every source was empty, so no export file was built and the export fails with
                // the no-event message.
                if (totalRow == 0)
                {
                    Status.State = ExportState.Failed;
                    Status.FailMsg = Resources.LocalizeStrings.NO_EVENT_MESSAGE;
                    this.UpdateState();
                    return;
                }
                Status.Completion = 100f;
                Status.State = ExportState.Succeed;
                // UpdateState throws TaskCanceledException if a cancel was stored meanwhile, and
                // the catch below handles it.
                this.UpdateState();

                LogHelper.Log(ResourceWrapper.InfoExportPerformance, logAttrs, new[] { sw.Elapsed.TotalSeconds.ToString(), arguments.query.ReportName, totalRow.ToString() });

                ITrackingService trackingService = TrackingHelper.TrackingService;

                trackingService?.TrackUserAction("ExportedData", arguments.userId, allSources, new Dictionary<string, object>
                {
                    { "totalTime", sw.ElapsedMilliseconds },
                    { "totalResults", totalRow },
                    { "eventTypes", string.Join(",", arguments.query.SelectedEvents) },
                    { "fuzzyQuery", arguments.query.GetTrackableQuery() },
                    { "sortOption", arguments.query.GetTrackableSortOpt() },
                    { "trackId", arguments.trackId }
                });
            }
            catch (TaskCanceledException)
            {
                // A canceled or removed entry is left as it is, and any other cancellation is
                // recorded as a too-many-data failure. SaveState is used instead of UpdateState so
                // the save cannot throw the same exception again.
                if (this.IsCanceled())
                {
                    LogHelper.Log(ResourceWrapper.DebugGeneralMessage, logAttrs, "The export operation has been canceled by User");
                    // Assume the cancel is handled by user.
                    return;
                }

                // This should not happen.
                var re = LogHelper.Log(ResourceWrapper.WarnExportTooManyData, logAttrs);
                Status.State = ExportState.Failed;
                Status.Completion = 100f;
                Status.FailMsg = re.LocalizedFullMessage;
                this.SaveState();
            }
            catch (Exception e)
            {
                // A failure that follows a cancel is ignored; otherwise the exception message
                // becomes the stored fail message.
                if (this.IsCanceled())
                {
                    LogHelper.Log(ResourceWrapper.DebugGeneralMessage, logAttrs, "The export operation has been canceled by User");
                    // Assume the cancel is handled by user.
                    return;
                }

                Status.State = ExportState.Failed;
                Status.Completion = 100f;
                Status.FailMsg = e.Message;
                LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.WarnExportFailed, e), logAttrs);
                this.SaveState();
            }
        }

        /// <summary>
        /// Exports one source page by page and returns its row count, or 0 when it is empty,
        /// canceled or its file could not be written. Progress is reported as overallProgress plus
        /// a share scaled by progressWeight. isFirstWithRows is true while no earlier source had
        /// rows.
        /// </summary>
        private async Task<long> ExportSingleSource(
            ExportEntryArgs arguments, string dataSource,
            IDictionary<string, object> attrs, float overallProgress, double progressWeight, bool isFirstWithRows)
        {
            var param = arguments.query;
            // This changes the shared query object, so after the call arguments.query.Repository
            // is this source, which the append failure message relies on.
            param.Repository = dataSource;
            SearchResult result;

            int totalRow = 0;

            var logAttrs = attrs
                .With("data_source", dataSource)
                .Append("at_report_id", param.ReportId)
                .Append("at_report_name", param.ReportName);

            var allCustomizedFields = param.Options.GetAllCustomizedFields(param.SelectedEvents).ToArray();
            // Each selected column id is looked up first in the data field manager's fields and
            // then in the customized fields of the selected events; an id found in neither yields
            // a null column.
            var columns = param.SelectedColumns
                .Select(it => Array.Find(param.DataFieldManager.Fields, itt => itt.FieldID == it) ?? Array.Find(allCustomizedFields, itt => itt.FieldID == it))
                .ToArray();

            DataExporter exporter = new DataExporter(param.Schema, param.SelectedEvents, columns);
            var para = param.getRemotableOverallReportParams(CustomerId, Token.GetOperationId().ToString());

            para.Timeout = arguments.timeout;
            int columnCount = param.SelectedColumns.Length;
            int pageNum = 1;
            // Round to thousands.
            int pageSize = (int)(Configuration.CellsPerRequest / columnCount) / 1000 * 1000;

            if (this.IsCanceled())
            {
                Status.State = ExportState.CANCELED;
                LogHelper.Log(ResourceWrapper.DebugGeneralMessage, logAttrs, "The export operation has been canceled by User");
                return 0;
            }

            Stopwatch searchPerf = Stopwatch.StartNew();

            result = await ManualInjection.ReportService
                .Search(para, pageNum, pageSize)
                .ConfigureAwait(false);
            // The search continuation may resume on another thread, so the export culture is
            // restored before any rows are formatted.
            Thread.CurrentThread.CurrentUICulture = ExportingCulture;
            Thread.CurrentThread.CurrentCulture = ExportingCulture;
            searchPerf.Stop();

            // The query param may be incorrectly generated
            if (result?.Items == null || result.Total == 0)
            {
                // Use the whole progress, as no data is required to export.
                Status.Completion = (int)(100 * progressWeight + overallProgress);
                return 0;
            }

            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"There are {result.Total} rows need to export");
            // After the first page, 5% of this source's share is reported; with weight 0.5 and
            // prior progress 0 that is (int)2.5 = 2.
            Status.Completion = (int)(5 * progressWeight + overallProgress);
            this.UpdateState();

            // Only the first source with rows writes a header row; later sources are appended to
            // the same file without one.
            using (var exportFileBuilder = GetExportBuilder(arguments, param, exporter, isFirstWithRows))
            {
                while (true)
                {
                    // Total is re-read from every page, so the row count returned is the last
                    // page's total.
                    totalRow = result.Total;

                    exportFileBuilder.Build(result.Items, totalRow);

                    int processedRow = Math.Min(pageNum * pageSize, totalRow);
                    LogHelper.Log(ResourceWrapper.DebugExportProcress, processedRow.ToString(), totalRow.ToString());

                    if (exportFileBuilder.Percentage > 0)
                    {
                        // Writing takes up to 80% of the share: with weight 0.5, prior progress 0
                        // and a builder at 50%, completion is 20.
                        Status.Completion = (int)(80 * exportFileBuilder.Percentage * progressWeight + overallProgress);
                        this.UpdateState();
                    }

                    // The loop stops once the fetched pages cover the total: with 250000 rows and
                    // pages of 142000, page 1 reaches 142000 and page 2 reaches 284000, which ends
                    // it.
                    if (pageNum * pageSize >= totalRow) break;
                    if (this.IsCanceled())
                    {
                        // The CANCELED state is set on this instance so StartExportFunc's loop
                        // stops, and returning inside the using block disposes the builder.
                        Status.State = ExportState.CANCELED;

                        LogHelper.Log(ResourceWrapper.DebugGeneralMessage, logAttrs, "The export operation has been canceled by User");
                        return 0;
                    }

                    result = await ManualInjection.ReportService
                        .Search(para, ++pageNum, pageSize)
                        .ConfigureAwait(false);
                    Thread.CurrentThread.CurrentUICulture = ExportingCulture;
                    Thread.CurrentThread.CurrentCulture = ExportingCulture;
                }
            }

            // SetFileContents is called only after the builder has been disposed at the end of the
            // using block.
            this.SetFileContents();

            if (!string.IsNullOrEmpty(arguments.destFile))
            {
                string localFile = this.GetLocalFile();

                // The first source with rows replaces any existing destination file; each later
                // source appends its file to it, so the sources must run in order.
                if (isFirstWithRows)
                {
                    try
                    {
                        // File.Move fails when the target exists, so an existing destination is
                        // deleted first.
                        if (File.Exists(arguments.destFile))
                        {
                            File.Delete(arguments.destFile);
                        }

                        File.Move(localFile, arguments.destFile);
                    }
                    catch (Exception e)
                    {
                        // A failed move fails the whole export; returning 0 with state Failed ends
                        // the source loop in StartExportFunc.
                        Status.Completion = 100;
                        Status.State = ExportState.Failed;
                        Status.FailMsg = "Failed to move the exported file to " + arguments.destFile + ", as " + e.Message;
                        this.UpdateState();
                        return 0;
                    }
                }
                else
                {

                    try
                    {
                        // FileMode.Append writes after the current end of the destination, and
                        // FileShare.None keeps other handles off it during the copy; the temp file
                        // is deleted afterwards.
                        using (Stream source = File.OpenRead(localFile))
                        using (Stream destination = new FileStream(arguments.destFile, FileMode.Append, FileAccess.Write, FileShare.None))
                        {
                            source.CopyTo(destination);
                        }

                        File.Delete(localFile);
                    }
                    catch (Exception e)
                    {
                        Status.Completion = 100;
                        Status.State = ExportState.Failed;
                        Status.FailMsg = "Failed to append exported data to " + arguments.destFile + " when processing " + arguments.query.Repository + ", as " + e.Message;
                        this.UpdateState();
                        return 0;
                    }
                }
            }

            // On success the source's whole share is reported and the state stays Landed.
            Status.Completion = (int)(100 * progressWeight + overallProgress);
            this.UpdateState();
            return totalRow;
        }

        private IExportFileBuilder GetExportBuilder(ExportEntryArgs arguments, OverallReportParams param, DataExporter exporter, bool needHeader)
        {
            // Extension is set before GetTempExportingFile, whose file name is built from the
            // token and Extension, so each type writes to its own temp file. EXCEL and any unknown
            // type produce xlsx.
            switch (arguments.exportType)
            {
                case ExportType.HTML:
                    Extension = "html";
                    return new ExportHtmlBuilder(param, exporter, GetTempExportingFile()) { NeedHeader = needHeader };
                case ExportType.ZIP:
                    Extension = "zip";
                    return new ExportZipBuilder(param, exporter, GetTempExportingFile()) { NeedHeader = needHeader };
                case ExportType.CSV:
                    Extension = "csv";
                    return new ExportCsvBuilder(param, exporter, GetTempExportingFile()) { NeedHeader = needHeader };
                case ExportType.EXCEL:
                default:
                    Extension = "xlsx";
                    return new ExportExcelBuilder(param, exporter, GetTempExportingFile()) { NeedHeader = needHeader };
            }
        }
    }

    /// <summary>
    /// This is the input for one export run. The query is required, destFile and additionalSources
    /// are optional, and timeout is copied onto the remote report parameters.
    /// </summary>
    [Serializable]
    public class ExportEntryArgs
    {
        public string userId { get; set; }
        public string customerId { get; set; }
        public OverallReportParams query { get; set; }
        public ExportType exportType { get; set; }
        public string trackId { get; set; }
        public string destFile { get; set; }
        public string[] additionalSources { get; set; }
        public int? timeout { get; set; }
    }

    [Serializable]
    public abstract class ExportEntry : IStoredContent
    {
        #region Property
        public string DestFile;

        private string name = string.Empty;
        public string Name
        {
            get
            {
                // Names are stored with illegal file name characters removed; an empty name reads
                // as the localized untitled text, cleaned the same way.
                return string.IsNullOrEmpty(name) ? StringUtil.RemoveIllegalFileNameChar(Resources.LocalizeStrings.UNTITLED) : name;
            }
            set
            {
                name = StringUtil.RemoveIllegalFileNameChar(value);
            }
        }

        /// <summary>
        /// This is used both as the download file name and as the key for the MIME type lookup in
        /// AuditReportController.Export.
        /// </summary>
        public string NameWithExtention => Name + "." + Extension;
        
        public string Extension { get; protected set; }

        /// <summary>
        /// Status is created once in the constructor and changed in place by the export, while the
        /// store helpers change the stored copy instead.
        /// </summary>
        public ExportStatus Status { get; private set; }

        public DateTime DateTime { get; private set; }

        public Token Token { get; protected set; }

        public string StorageId { get; }
        #endregion

        protected string CustomerId { get; }

        protected ExportEntry(string storageId, string customerId, Token token)
        {
            Token = token;
            StorageId = storageId;
            CustomerId = customerId;

            Status = new ExportStatus();
            DateTime = System.DateTime.Now;
        }

        public abstract Task StartExportFunc(ExportEntryArgs data);

        public string GetTempExportingFile()
        {
            // Each token and extension gets one temp file inside the temporary exporting
            // directory, for example "<token>.csv".
            return Path.Combine(TempFileManager.TempExportingDirectoryPath, string.Format("{0}.{1}", Token, Extension));
        }

        /// <summary>
        /// These values match the extensions set by GetExportBuilder, and AuditReportController
        /// compares against Html to serve HTML inline.
        /// </summary>
        public static class Extensions
        {
            public const string Html = "html";
            public const string Excel = "xlsx";
            public const string Zip = "zip";
            public const string Csv = "csv";
        }
    }
}
