/*
 * Writes an export as tab-separated text through a UTF-8 stream writer opened on the export file.
 * The base class drives it: BuildHead fixes the column list and writes the header row, BuildBody
 * writes each record through BuildRow, and BuildTail adds the closing newline; Dispose finishes
 * the tail before it closes the writer. A timezone column is inserted right after the first
 * DATETIME column, so from that point the output position (columnIndex) runs one ahead of the
 * column array index (i). The shared rowCount numbers rows in error messages and tells
 * WriteCellValue whether a new row needs a line break first.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Obnevio.AuditAnalytics.ReportService;
using WebAuditReport.ReportCtrl;
using WebAuditReport.TimezoneConverter;

namespace WebAuditReport.ExportReport
{
    internal class ExportCsvBuilder : ExportFileBuilder
    {
        /// <summary>
        /// EscapeForCsv turns this tab into a space inside values, so no value can split a row into
        /// extra cells.
        /// </summary>
        public const char Delimeter = '\t';
        private const bool m_displayTimeZoneCSV = true;
        private StreamWriter outfile;
        private int rowCount;
        /// <summary>
        /// FieldID of the first DATETIME column, set by BuildHead; BuildRow writes the timezone
        /// cell after the cell with this id. It stays empty when there is no such column.
        /// </summary>
        private string firstDateTimeColumn;

        public ExportCsvBuilder(OverallReportParams param, IDataExporter exporter, string exportFile) :
            base(param, exporter, exportFile)
        {
            // FileMode.Create truncates an existing file. The writer owns the stream, so disposing
            // it in Dispose closes the file. Encoding.UTF8 makes the writer emit a byte-order mark
            // first.
            var fileStream = File.Open(exportFile, FileMode.Create);
            outfile = new StreamWriter(fileStream, Encoding.UTF8);
        }

        public override void BuildHead()
        {
            // The guard keeps the header from being written twice, since Build and other callers
            // can both reach this method.
            if (IsHeadAppended) { return; }
            base.BuildHead();

            var columnCount = columns.Length;
            firstDateTimeColumn = string.Empty;

            // print column headers
            for (int i = 0, columnIndex = 0; i < columnCount; i++, columnIndex++)
            {
                var col = columns[i];
                string displayName = Exporter.GetColumnDisplayName(col.FieldID);
                // The display name falls back in order: first the exporter's name, then the
                // localized resource key built from the field id, then the column's own Name.
                if (string.IsNullOrEmpty(displayName) &&
                    !lString.TryLocalize("column_property_" + col.FieldID + "_name", out displayName))
                {
                    displayName = col.Name;
                }
                if (NeedHeader)
                {
                    WriteCellValue(displayName, columnIndex);
                }

                // Only the first DATETIME column gets the extra cell, because firstDateTimeColumn
                // is no longer empty afterwards. For example, columns User, Time, Stamp (both
                // DATETIME) and Action give header cells User, Time, the timezone label, Stamp and
                // Action at positions 0 to 4.
                if (string.IsNullOrEmpty(firstDateTimeColumn) && col.type == DataFieldType.DATETIME)
                {
                    columnIndex++;
                    if (NeedHeader)
                    {
                        WriteCellValue(Resources.LocalizeStrings.EVENT_TIMEZONE, columnIndex);
                    }

                    firstDateTimeColumn = col.FieldID;
                }
            }

            if (NeedHeader)
            {
                // Counting the header line makes the first body row start with a line break.
                // Without a header, rowCount stays 0 and the first row starts at the top of the
                // file.
                rowCount++;
            }
        }

        public override void BuildBody(IEnumerable<IDictionary<string, object>> dt)
        {
            // The timezone label is resolved once per batch and repeated in each row's timezone
            // cell.
            string tzString = TimeZoneHelper.GetTZDisplayString(Param.TimezoneSettings);

            foreach (var dr in dt)
            {
                BuildRow(tzString, dr);
                rowCount++;
            }
        }

        public override void BuildTail()
        {
            if (IsTailAppended) { return; }
            base.BuildTail();

            // Have new line at end of file
            outfile.WriteLine();
        }

        private void BuildRow(string tzString, IDictionary<string, object> dr)
        {
            // Logging
            var logAttr = FrameworkHelper.Append(
                FrameworkHelper.Append(HttpExtensions.GetLogAttributes(), "customer_id", Param.CustomerId),
                "data_source", Param.Repository);

            // Cells are read at the same index as columns, so GetExportRow must return them in
            // column order, one per column.
            var celNodes = Exporter.GetExportRow(columns, dr).ToArray();

            int i = 0, columnIndex = 0;
            while (i < columns.Length)
            {
                var exportedCell = celNodes[i];
                var col = columns[i];
                try
                {
                    // A null value still gets its timezone cell when it belongs to the first
                    // DATETIME column, so the row keeps the header's cell count.
                    if (exportedCell.CellValue == null)
                    {
                        WriteCellValue(string.Empty, columnIndex);
                        if (exportedCell.CellId == firstDateTimeColumn)
                        {
                            columnIndex++;
                            WriteCellValue(tzString, columnIndex);
                        }
                    }
                    else if (exportedCell.CellId == "eventSource")
                    {
                        string eventSource;
                        // Event source codes are replaced by their display name from the schema's
                        // map; unknown codes are written unchanged.
                        WriteCellValue(EventSources.TryGetValue(exportedCell.CellValue.ToString(), out eventSource) ? eventSource : exportedCell.CellValue.ToString(), columnIndex);
                    }
                    else if (exportedCell.CellType == DataFieldType.DATETIME)
                    {
                        if (exportedCell.CellValue is DateTimeOffset || exportedCell.CellValue is DateTime)
                        {
                            // A DateTime is used as stored, while a DateTimeOffset is reduced to
                            // its UTC clock time. Both are then passed to ConvertDisplayFromSource
                            // with the display and data timezone settings of Param.
                            var data = exportedCell.CellValue is DateTime ? (DateTime)exportedCell.CellValue : ((DateTimeOffset)exportedCell.CellValue).ToUniversalTime().DateTime;
                            var date = TimeZoneHelper.ConvertDisplayFromSource(Param.TimezoneSettings, Param.DataTimeZoneInfo, data);
                            WriteCellValue($"{date}", columnIndex);
                        }
                        else
                        {
                            // Strings that parse as a date are converted the same way; anything
                            // else is written raw, so the export does not fail on it.
                            if (DateTimeOffset.TryParse(exportedCell.CellValue?.ToString(), out var realT))
                            {
                                var date = TimeZoneHelper.ConvertDisplayFromSource(Param.TimezoneSettings, Param.DataTimeZoneInfo, realT.ToUniversalTime().DateTime);

                                WriteCellValue($"{date}", columnIndex);
                            }
                            else
                            {
                                WriteCellValue(exportedCell.CellValue, columnIndex);
                            }
                        }

                        // The timezone cell follows the value of the first DATETIME column,
                        // matching the header position.
                        if (exportedCell.CellId == firstDateTimeColumn)
                        {
                            columnIndex++;
                            WriteCellValue(tzString, columnIndex);
                        }
                    }
                    else if (col != null && exportedCell.CellId != "auth_type")
                    {
                        // if the celltype is not datatime
                        string filteredValue = col.DisplayFilter.FormatForCSV(Param, exportedCell.CellValue, col.FieldID);
                        WriteCellValue(filteredValue, columnIndex);
                    }
                    else if(exportedCell.CellId == "auth_type")
                    {
                        // auth_type is rendered from two cells of the same row: the event type
                        // found under Param.IndexTypeName and the numeric auth_type value. For
                        // example, event type AUDITEVT_WINDOWS_AUTHENTICATION with value 2 gives
                        // the revoke-grant text. An empty value on either side writes the raw
                        // cell.
                        var eventType = Array.Find(celNodes, it => it.CellId == Param.IndexTypeName).CellValue?.ToString();
                        var authType = Array.Find(celNodes, it => it.CellId == "auth_type").CellValue?.ToString();
                        if(string.IsNullOrEmpty(eventType) || string.IsNullOrEmpty(authType))
                        {
                            WriteCellValue(exportedCell.CellValue?.ToString(), columnIndex);
                        }
                        else
                        {
                            // A non-numeric auth_type makes int.Parse throw, and the catch below
                            // turns that into the invalid-content exception.
                            var valueParsed = int.Parse(authType);
                            WriteCellValue(ReportTypeService.GetAuditSubTypeDisplayString(valueParsed, eventType), columnIndex);
                        }
                    }
                    else
                    {
                        WriteCellValue(exportedCell.CellValue?.ToString(), columnIndex);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in a cell is logged with the customer and data source
                    // attributes, then rethrown. The exception carries the raw value, rowCount
                    // (which includes the header line if one was written) and the column array
                    // index i, not the output position.
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper.WarnExceptionInvalidContent, ex, exportedCell.CellValue?.ToString(), rowCount.ToString(), i.ToString()), logAttr);
                }

                i++;
                // Both counters advance here; columnIndex has already gone up by one more if a
                // timezone cell was written.
                columnIndex++;
            }
        }

        private static string EscapeForCsv(string original)
        {
            // Carriage returns are dropped, and line feeds and tabs become spaces, so a string
            // value stays in one cell on one line.
            return original?.Replace("\r", "").Replace('\n', ' ').Replace(Delimeter, ' ');
        }

        private void WriteCellValue(object value, int celIndex)
        {
            // A row's line break is written before its first cell rather than after its last, so
            // the file never starts with a blank line; BuildTail adds the final line break.
            if (celIndex == 0)
            {
                if (rowCount != 0)
                {
                    outfile.WriteLine();
                }
            }
            else
            {
                outfile.Write(Delimeter);
            }

            // String values are escaped, ints and doubles are written directly, string sequences
            // are joined with a comma and space, and anything else is written through ToString,
            // with null giving an empty cell.
            switch (value)
            {
                case string tmp:
                    outfile.Write(EscapeForCsv(tmp));
                    break;
                case int _:
                case double _:
                    outfile.Write(value);
                    break;
                case IEnumerable<string> eNames:
                    outfile.Write(string.Join(", ", eNames));
                    break;
                default:
                    outfile.Write(value == null ? string.Empty : value.ToString());
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs BuildTail first if it has not run yet, so the closing newline is
            // written while the writer is still open. Disposing the writer before this call would
            // make that write fail.
            base.Dispose(disposing);
            if (disposing)
            {
                outfile?.Dispose();
                outfile = null;
            }
        }
    }
}
