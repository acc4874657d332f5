/*
 * Base class for export writers that receive rows in batches. Build is the entry point: its first
 * call runs BuildHead, which fixes the ordered column list. Each non-empty batch goes to the
 * subclass's BuildBody and is added to ExportedCount, and an empty or null batch ends the export
 * with BuildTail. The IsHeadAppended and IsTailAppended flags record that head or tail has run,
 * and Dispose appends the tail if no empty batch ever arrived.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using Obnevio.AuditAnalytics.ReportService;

namespace WebAuditReport.ExportReport
{
    internal abstract class ExportFileBuilder : IExportFileBuilder, IDisposable
    {
        /// <summary>
        /// Determine if the need of header
        /// </summary>
        internal bool NeedHeader { get; set; } = true;

        protected bool IsHeadAppended = false, IsTailAppended = false;

        private bool disposedValue;

        public OverallReportParams Param { get; }

        public IDataExporter Exporter { get; }

        public string ExportFile { get; }

        public int TotalCount { get; private set; }

        public int ExportedCount { get; protected set; }

        /// <summary>
        /// A fraction rather than a percent: 250 exported of 1000 gives 0.25. A zero total gives 0
        /// instead of dividing by zero.
        /// </summary>
        public double Percentage => TotalCount == 0 ? 0 : (double)ExportedCount / (double)TotalCount;

        protected DataField[] columns { get; private set; }

        protected IDictionary<string, string> EventSources { get; }

        protected ExportFileBuilder(OverallReportParams param, IDataExporter exporter, string exportFile)
        {
            this.Param = param;
            this.Exporter = exporter;
            this.ExportFile = exportFile;

            // A null or empty file name throws here, before EventSources is loaded.
            if (string.IsNullOrEmpty(exportFile))
            {
                throw new ArgumentException(Resources.LocalizeStrings.STR_EXCEPTION_MISSING_FILE_NAME);
            }

            EventSources = Param.SchemaDetails.GetEventSources();
        }

        public void Build(IEnumerable<IDictionary<string, object>> dt, int total)
        {
            // TotalCount is overwritten on every call, so Percentage uses the total passed with
            // the latest batch.
            TotalCount = total;

            if (!IsHeadAppended)
            {
                BuildHead();
            }

            // There will be one more BuildData after all data has been added, that time you need to call BuildTail
            if (dt != null && dt.Any())
            {
                // dt is enumerated by Any, by BuildBody and by Count, so it must yield the same
                // rows each time.
                BuildBody(dt);
                ExportedCount += dt.Count();
            }
            else
            {
                BuildTail();
            }
        }

        public virtual void BuildHead()
        {
            IsHeadAppended = true;

            string[] orderedColIds = Param.ColumnDisplayState.GetColumnOrder();

            columns = Param.Options.GetColumns(Param.SelectedColumns, Param.SelectedEvents).ToArray();
            if (orderedColIds != null && orderedColIds.Length > 0)
            {
                // Reordering keeps only ids that match a column. With columns A, B, C and order C,
                // X, A the result is C, A: X matches nothing, and B is dropped because it is not
                // in the order.
                columns = orderedColIds.Select(s => Array.Find(columns, col => col.FieldID == s))
                                       .Where(item => item != null)
                                       .ToArray();
            }

            // This final filter drops any column the display state does not contain, whether or
            // not an order was given.
            columns = columns.Where(f => Param.ColumnDisplayState.ContainsColumn(f.FieldID)).ToArray();
        }

        public virtual void BuildTail()
        {
            IsTailAppended = true;
        }

        public abstract void BuildBody(IEnumerable<IDictionary<string, object>> dt);

        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Disposing without an empty final batch still completes the tail, so
                    // subclasses write their closing output.
                    if (!this.IsTailAppended)
                    {
                        this.BuildTail();
                    }
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion IDisposable Support
    }
}
