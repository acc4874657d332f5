using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.AuditCommon.Storage;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ReportService;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace WebAuditReport.ExportReport
{
    /// <summary>
    /// Writes the report as a zip of .xlsx files, starting a new workbook every
    /// Configuration.RowsInExcel rows.
    /// </summary>
    internal class ExportZipBuilder : ExportFileBuilder
    {
        private ZipArchive zip;

        private ExportExcelBuilder InnerBuilder;

        /// <summary>
        /// The name of current entry
        /// </summary>
        private string CurrentExcelName => $"{Resources.LocalizeStrings.DEFAULT_REPORT_EXPORT_FILENAME}{zip.Entries.Count + 1:000000}.xlsx";

        public ExportZipBuilder(OverallReportParams param, IDataExporter exporter, string exportFile) :
            base(param, exporter, exportFile)
        {
            var fileStream = File.Open(exportFile, FileMode.Create);
            // Update mode over a fresh stream so entries can be added one workbook at a time.
            this.zip = new ZipArchive(fileStream, ZipArchiveMode.Update);
        }

        /// <summary>
        /// Current excel builder is full, create a new one
        /// </summary>
        /// <returns></returns>
        private ExportExcelBuilder TryUpdateInnerBuilder()
        {
            // If inner builder is null, create a new one
            if (InnerBuilder == null)
            {
                InnerBuilder = CreateExcelBuilder();
                return InnerBuilder;
            }

            LogHelper.Log(ResourceWrapper.DebugGeneralMessage, $"Current excel {CurrentExcelName} is full, need to create a new excel.");

            // Dispose previous one
            InnerBuilder.Dispose();
            // The inner builder must be disposed first so its workbook is complete on disk before
            // it is copied into the zip.
            this.zip.CreateEntryFromFile(InnerBuilder.ExportFile, CurrentExcelName);

            // Create new one
            InnerBuilder = CreateExcelBuilder();

            return InnerBuilder;
        }

        /// <summary>
        /// Call this method directly to create excel
        /// </summary>
        /// <returns></returns>
        private ExportExcelBuilder CreateExcelBuilder()
        {
            string exportFilePath = Path.Combine(TempFileManager.TempExportingDirectoryPath,
                CurrentExcelName);
            return new ExportExcelBuilder(this.Param, this.Exporter, exportFilePath);
        }

        public override void BuildBody(IEnumerable<IDictionary<string, object>> dt)
        {
            if (!(dt?.Any() ?? false)) { return; }

            // The first chunk only fills what is left in the current workbook, e.g. with a limit
            // of 1000 and 2500 already exported, 500 rows go first.
            int forwardCount = Math.Min(Configuration.RowsInExcel - this.ExportedCount % Configuration.RowsInExcel, dt.Count()),
                total = dt.Count();

            // Loop until all data has been added to excel, then set the forward count for next loop
            for (int i = 0; i < total; i += forwardCount, forwardCount = Math.Min(Configuration.RowsInExcel, total - i))
            {
                // If the entry count is not zero, it means current excel is full
                if ((ExportedCount + i) % Configuration.RowsInExcel == 0)
                {
                    TryUpdateInnerBuilder();
                }

                // Get the records that fit in the current excel
                var innerData = dt.Skip(i).Take(forwardCount);
                // Passes this builder's total so the inner builder's TotalCount matches the
                // overall export.
                InnerBuilder.Build(innerData, TotalCount);
            }
        }

        public override void BuildTail()
        {
            if (IsTailAppended) { return; }
            base.BuildTail();
            // No workbook exists when no rows were exported, so the zip stays empty.
            if (InnerBuilder == null) { return; }

            InnerBuilder.Dispose();
            // The name is read before the entry is added, so it matches the temp file name given
            // when the workbook was created.
            this.zip.CreateEntryFromFile(InnerBuilder.ExportFile, CurrentExcelName);
            InnerBuilder = null;
        }

        protected override void Dispose(bool disposing)
        {
            // The base dispose runs BuildTail first, so the last workbook goes into the zip before
            // the archive is closed.
            base.Dispose(disposing);
            if (disposing)
            {
                if (zip != null)
                {
                    this.zip.Dispose();
                    this.zip = null;
                }
            }
        }
    }
}
