/*
 * Writes report rows into a single-sheet Excel workbook held in memory and saves it to the export
 * path only when the builder is disposed. BuildHead writes the bold header row and records the
 * first DATETIME column; from then on the header and every row insert one extra time zone column
 * right after it. BuildBody turns each row into cells through the exporter and writes them, and
 * BuildTail sizes the columns. The shared rowCount field is the next worksheet row to write, and
 * rows rely on the firstDateTimeColumn value that BuildHead sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obnevio.AuditAnalytics.I18n.Properties;
using ClosedXML.Excel;
using WebAuditReport.TimezoneConverter;
using Obnevio.AuditAnalytics.Utility.Helper;
using WebAuditReport.ReportCtrl;

namespace WebAuditReport.ExportReport
{
    internal class ExportExcelBuilder : ExportFileBuilder
    {
        /// <summary>
        /// Kept in memory for the whole export; Dispose writes it to ExportFile and releases it.
        /// </summary>
        private XLWorkbook workbook;
        private IXLWorksheet worksheet;
        /// <summary>
        /// One-based worksheet row that the next write goes to; the header moves it to 2 and each
        /// body row moves it on by one.
        /// </summary>
        private int rowCount = 1;
        /// <summary>
        /// Excel's limit on characters in one cell; CutoffCellValue trims longer text to fit.
        /// </summary>
        private const int MaxCellLength = 32767;
        /// <summary>
        /// Row cap kept below Excel's sheet limit of 1,048,576 rows; BuildBody stops once rowCount
        /// passes it.
        /// </summary>
        private const int MaxRowCount = 1048000;
        /// <summary>
        /// FieldID of the first DATETIME column; the sheet column right after it holds the time
        /// zone text in the header and in every row.
        /// </summary>
        private string firstDateTimeColumn;
        private const bool m_displayTimeZoneCSV = true;

        public ExportExcelBuilder(OverallReportParams param, IDataExporter exporter, string exportFile) : base(param, exporter, exportFile)
        {
            workbook = new XLWorkbook(XLEventTracking.Disabled);
            worksheet = workbook.Worksheets.Add("Obnevio Report");
        }

        public override void BuildHead()
        {
            if (IsHeadAppended) return;
            base.BuildHead();

            int length = columns.Length;

            // Reset so that the check below marks only the first DATETIME column of this header.
            firstDateTimeColumn = string.Empty;
            // i walks the columns while col walks sheet columns, and col runs one ahead of i after
            // the first DATETIME column. Example: columns user, time, action give sheet columns
            // user=1, time=2, time zone=3, action=4.
            for (int i = 0, col = 1; i < length; i++)
            {
                DataField df = columns[i];
                string displayName = Exporter.GetColumnDisplayName(df.FieldID);
                // The display name comes from the exporter, then from the localized
                // column_property_<FieldID>_name resource, then from the field's own Name.
                if (string.IsNullOrEmpty(displayName) && !lString.TryLocalize("column_property_" + df.FieldID + "_name", out displayName))
                {
                    displayName = df.Name;
                }

                if (NeedHeader)
                {
                    worksheet.Cell(rowCount, col).Value = displayName;
                    worksheet.Cell(rowCount, col).Style.Font.Bold = true;
                }

                // This runs whether or not NeedHeader is set, so firstDateTimeColumn is recorded
                // either way and rows keep the same layout.
                if (string.IsNullOrEmpty(firstDateTimeColumn) && df.type == DataFieldType.DATETIME)
                {
                    col++;
                    if (NeedHeader)
                    {
                        worksheet.Cell(rowCount, col).Value = Resources.LocalizeStrings.EVENT_TIMEZONE;
                        worksheet.Cell(rowCount, col).Style.Font.Bold = true;
                    }
                    firstDateTimeColumn = df.FieldID;
                }

                col++;
            }

            // With no header, the first body row stays on row 1.
            if (NeedHeader)
                rowCount++;
        }

        public override void BuildBody(IEnumerable<IDictionary<string, object>> dt)
        {
            // The time zone text is computed once and written beside the first DATETIME value of
            // every row; double quotes are stripped from it.
            string timeZoneString = TimeZoneHelper.GetTZDisplayString(Param.TimezoneSettings).Replace("\"", "");
            foreach (IDictionary<string, object> dr in dt)
            {
                BuildRow(timeZoneString, dr);
                rowCount++;
                // The check comes after the write, so the last row written is row 1,048,000; the
                // warning is logged and the rest of dt is left unread.
                if (rowCount > MaxRowCount)
                {
                    LogHelper.Log(ResourceWrapper.WarnExportExceedRowLimitation, Param.GetLogAttributes());
                    return;
                }
            }
        }

        private void BuildRow(string tzString, IDictionary<string, object> dr)
        {
            // It is not intuitive but this is the common attributes used in further logging
            var eventAttrs = HttpExtensions.GetLogAttributes()
                .Append("customer_id", Param.CustomerId)
                .Append("data_source", Param.Repository);
            // Cells are read by position below, so this relies on GetExportRow returning one cell
            // per column in the same order as columns.
            ExportedCell[] cells = Exporter.GetExportRow(columns, dr).ToArray();
            dr[Param.Schema.KeyNames.Type].ToString();
            for (int i = 0, col = 1; i < columns.Length; i++)
            {
                // Any failure while writing this cell is rethrown with its value, the sheet row
                // and the column index i (not the sheet column col), logged with the row's
                // attributes.
                ExportedCell cell = cells[i];
                DataField df = columns[i];

                // It shouldn't set any cell value to NULL, just use "" to represent the null value.
                try
                {
                    // A null value still needs the time zone cell when it sits in the first
                    // DATETIME column, so that later cells stay aligned with the header.
                    if (cell.CellValue == null)
                    {
                        worksheet.Cell(rowCount, col).Value = "";
                        if (cell.CellId == firstDateTimeColumn)
                        {
                            col++;
                            worksheet.Cell(rowCount, col).Value = tzString;
                        }
                    }
                    else if (cell.CellId == "eventSource")
                    {
                        // Event source codes are mapped to their display text; unknown codes are
                        // written unchanged.
                        if (EventSources.TryGetValue(cell.CellValue.ToString(), out string output))
                        {
                            worksheet.Cell(rowCount, col).Value = output;
                        }
                        else
                        {
                            worksheet.Cell(rowCount, col).Value = cell.CellValue.ToString();
                        }
                    }
                    else if (cell.CellType == DataFieldType.DATETIME)
                    {
                        DateTime date;
                        // DateTime values are used as they are, while DateTimeOffset values are
                        // first moved to UTC; both are then converted from the data time zone to
                        // the report's display time zone.
                        if (cell.CellValue is DateTimeOffset || cell.CellValue is DateTime)
                        {
                            date = cell.CellValue is DateTime ? (DateTime)cell.CellValue : ((DateTimeOffset)cell.CellValue).ToUniversalTime().DateTime;
                            worksheet.Cell(rowCount, col).Value = TimeZoneHelper.ConvertDisplayFromSource(this.Param.TimezoneSettings, this.Param.DataTimeZoneInfo, date).ToString();
                            worksheet.Cell(rowCount, col).Style.DateFormat.SetFormat("m/d/yyyy h:mm:ss AM/PM");
                        }
                        else if (DateTimeOffset.TryParse(cell.CellValue?.ToString(), out DateTimeOffset dto))
                        {

                            // Text that parses as a date is handled like a DateTimeOffset value;
                            // anything else goes into the cell unchanged.
                            worksheet.Cell(rowCount, col).Value = TimeZoneHelper.ConvertDisplayFromSource(this.Param.TimezoneSettings, this.Param.DataTimeZoneInfo, dto.ToUniversalTime().DateTime).ToString();
                            worksheet.Cell(rowCount, col).Style.DateFormat.SetFormat("m/d/yyyy h:mm:ss AM/PM");
                        }
                        else
                        {
                            worksheet.Cell(rowCount, col).SetValue(cell.CellValue);
                        }

                        // This check sits after all three branches, so the time zone cell follows
                        // the first DATETIME column whatever form its value took.
                        if (cell.CellId == firstDateTimeColumn)
                        {
                            col++;
                            worksheet.Cell(rowCount, col).Value = tzString;
                        }
                    }
                    else if (df != null && cell.CellId != "auth_type")
                    {
                        // The display filter formats the value as for CSV output, and the result
                        // is then cut to fit one cell.
                        string formattedValue = CutoffCellValue(df.DisplayFilter.FormatForCSV(Param, cell.CellValue, df.FieldID));

                        DisplayFilterType type = df.DisplayFilter.type;
                        // SetValue stores the formatted text as given, which keeps codes, large
                        // integers and decimals as text; the Value setter lets ClosedXML infer a
                        // type from the string.
                        if (type == DisplayFilterType.STRING || type == DisplayFilterType.ERROR_CODE || type == DisplayFilterType.BIG_INT || type == DisplayFilterType.DECIMAL)
                        {
                            worksheet.Cell(rowCount, col).SetValue(formattedValue);
                        }
                        else
                        {
                            worksheet.Cell(rowCount, col).Value = formattedValue;
                        }
                    }
                    // Unconfigured field, export as string
                    else if (cell.CellId == "auth_type")
                    {
                        // The auth type is shown as a sub type of the row's index type, taken from
                        // the cell whose id is Param.IndexTypeName; if either value is missing,
                        // the raw value is written.
                        var cellIndex = cells.FirstOrDefault(it => it.CellId == Param.IndexTypeName).CellValue?.ToString();
                        var cellAuthType = cells.FirstOrDefault(it => it.CellId == "auth_type").CellValue?.ToString();
                        if (string.IsNullOrEmpty(cellIndex) || string.IsNullOrEmpty(cellAuthType))
                        {
                            worksheet.Cell(rowCount, col).Value = cell.CellValue?.ToString();
                        }
                        else
                        {
                            // A non-numeric auth type makes int.Parse throw, and the catch below
                            // turns that into the logged content exception.
                            var authType = int.Parse(cellAuthType);
                            worksheet.Cell(rowCount, col).Value = ReportTypeService.GetAuditSubTypeDisplayString(authType, cellIndex);
                        }
                    }
                    else
                    {
                        // Reached only for cells with no DataField, other than auth_type.
                        worksheet.Cell(rowCount, col).Value = CutoffCellValue(cell.CellValue?.ToString());
                    }
                }
                catch (Exception ex)
                {
                    // The inner exception will expose data information such as cell value when debug logging is enabled
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(
                        ResourceWrapper.WarnExceptionInvalidContent,
                        ex, new string[]
                        {
                            cell.CellValue?.ToString(),
                            rowCount.ToString(),
                            i.ToString()
                        }), eventAttrs);
                }
                // col advances once per column here, plus once more inside the branches for the
                // time zone cell.
                col++;
            }
        }

        public override void BuildTail()
        {
            if (IsTailAppended) return;
            base.BuildTail();

            // Column widths are sized from the written contents, so this runs after all rows are
            // in.
            worksheet.Columns().AdjustToContents(10, 100);
        }

        private static string CutoffCellValue(string original)
        {
            // Null and empty strings pass through unchanged.
            if (string.IsNullOrEmpty(original)) return original;

            if (original.Length > MaxCellLength)
            {
                // Example: a 40,000-character string keeps its first 32,764 characters plus "...",
                // exactly 32,767.
                return original.Substring(0, MaxCellLength - 3) + "...";
            }
            return original;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Saving happens only on an explicit Dispose, after the base class is disposed. The
            // workbook is set to null so that a second Dispose does not save again.
            if (disposing && workbook != null)
            {
                workbook.SaveAs(ExportFile);
                workbook.Dispose();
                workbook = null;
            }
        }
    }
}
