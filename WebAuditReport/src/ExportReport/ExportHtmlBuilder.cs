/*
 * Writes report rows to an HTML page that is streamed straight to the export file as UTF-16 text.
 * BuildHead writes the page head, with styles set by text direction, then a summary of generation
 * time, time zone, selected events and query criteria, and opens the table. BuildBody appends one
 * table row per data row, and BuildTail closes the table and the page. The StreamWriter opened by
 * the constructor is shared by all of these, so they must run in head, body, tail order; Dispose
 * flushes and closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using System.Web;
using lString = Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper;
using Obnevio.AuditAnalytics.AuditUtils;
using WebAuditReport.TimezoneConverter;
using System.Text;
using Obnevio.AuditAnalytics.Utility.Helper;
using System.Security.Policy;
using WebAuditReport.ReportCtrl;

namespace WebAuditReport.ExportReport
{
    internal sealed class ExportHtmlBuilder : ExportFileBuilder
    {
        /// <summary>
        /// Owned by this builder from construction until Dispose.
        /// </summary>
        private StreamWriter outfile;
        public ExportHtmlBuilder(OverallReportParams param, IDataExporter exporter, string exportFile) : base(param, exporter, exportFile)
        {
            // FileMode.Create replaces any existing file at the path.
            FileStream fs = File.Open(exportFile, FileMode.Create);
            outfile = new StreamWriter(fs, System.Text.Encoding.Unicode);
        }

        public override void BuildHead()
        {
            if (IsHeadAppended) return;
            base.BuildHead();

            // The localized ltr string supplies the page direction; when it reads rtl, the header
            // alignment and cell padding switch sides below.
            outfile.WriteLine("<html dir=\"" + HttpUtility.HtmlAttributeEncode(Resources.LocalizeStrings.ltr) + "\">");
            outfile.WriteLine("  <head><title>{0}</title>", HtmlEncode(Resources.LocalizeStrings.PRINTABLE_TITLE));
            outfile.WriteLine("    <style type=\"text/css\">");
            outfile.WriteLine("    body { font-family: Arial, Sans-Serif; }");
            outfile.WriteLine("    .printContent { padding: 16px }");
            outfile.WriteLine("    table { margin-top: 16px; border-collapse: collapse; }");
            if (Resources.LocalizeStrings.ltr == "rtl")
            {
                outfile.WriteLine("    th { text-align: right; white-space: nowrap; padding-left: 16px; line-height: 32px; border-bottom: 1px solid #E6E6E6; }");
                outfile.WriteLine("    td { padding-left: 16px; line-height: 30px; border-bottom: 1px solid #E6E6E6; }");
            }
            else
            {
                outfile.WriteLine("    th { text-align: left; white-space: nowrap; padding-right: 16px; line-height: 32px; border-bottom: 1px solid #E6E6E6; }");
                outfile.WriteLine("    td { padding-right: 16px; line-height: 30px; border-bottom: 1px solid #E6E6E6; }");
            }
            outfile.WriteLine("    td.datetime { min-width: 200px; }");
            outfile.WriteLine("    @page { size: auto; }");
            outfile.WriteLine("    </style>");
            outfile.WriteLine("  </head><body>");
            outfile.WriteLine("<div class=\"printContent\">");
            // The generation time is the current UTC time converted to the report's display time
            // zone.
            string timeZoneString = TimeZoneHelper.GetTZDisplayString(Param.TimezoneSettings);
            string generationString = string.Format(Resources.LocalizeStrings.REPORT_GEN_TIME, TimeZoneHelper.ConvertDisplayFromUtc(Param.TimezoneSettings, DateTime.UtcNow).ToString(), timeZoneString);
            string timezoneString = string.Format(Resources.LocalizeStrings.REPORT_TIMEZONE, timeZoneString);
            outfile.WriteLine("<div>" + HtmlEncode(generationString) + " " + HtmlEncode(timezoneString) + "</div>");
            // The event list and criteria are built as plain text and HTML-encoded here.
            outfile.WriteLine("<div><b>{0}: </b>{1}</div>", HtmlEncode(Resources.LocalizeStrings.SELECTED_EVENTS), HtmlEncode(GetEventList()));
            outfile.WriteLine("<div><b>{0}: </b>{1}</div>", HtmlEncode(Resources.LocalizeStrings.QUERY_CRITERIA), HtmlEncode(GetCriteria()));
            outfile.WriteLine("<table>");

            if (NeedHeader)
                BuildTableHeader();
        }

        public override void BuildBody(IEnumerable<IDictionary<string, object>> dt)
        {
            foreach (IDictionary<string, object> dr in dt)
            {
                // Cells are requested without the column list and matched to columns by FieldID in
                // BuildTableRow.
                BuildTableRow(Exporter.GetExportRow(dr));
            }
        }

        public override void BuildTail()
        {
            if (IsTailAppended) return;
            base.BuildTail();
            // BuildTail must run before Dispose for these closing tags to reach the file.
            outfile.WriteLine("</table>");
            outfile.WriteLine("</div></body></html>");
        }

        public string GetEventList()
        {
            // Localized names of all selected events are joined with commas; when no events are
            // selected, the page shows the localized ALL_EVENTS text.
            var result = string.Join(",", Param.GetAllSelectedEvents().Select(item => item.GetLocalizedDisplayName(CultureInfo.CurrentUICulture)));
            return string.IsNullOrEmpty(result) ? lString.localize("ALL_EVENTS") : result;
        }

        internal string GetCriteria()
        {
            StringBuilder str = new StringBuilder();

            // Preselected criterion sets come first, then the user-selected ones, separated by
            // commas.
            foreach (CriterionSet criteriaSet in Param.PreSelectedCriterionSets.Concat(Param.SelectedCriterionSets))
            {
                if (str.Length > 0)
                    str.Append(", ");
                str.Append(Exporter.GetColumnDisplayName(criteriaSet.FieldID));
                // Each criterion adds its operator text and its quoted operands. Example: a set on
                // field User with one criterion of two operands a and b yields User <operator> "a
                // , b".
                foreach (var criteria in criteriaSet.Criterias)
                {
                    str.Append(' ');
                    // An IN criterion on an ERROR_CODE field uses a dedicated description instead
                    // of the criterion's own name.
                    if (criteriaSet.DataField?.DisplayFilter.type == DisplayFilterType.ERROR_CODE && criteria.CriterionType == CriterionType.IN)
                    {
                        str.Append(Resources.LocalizeStrings.CRITERION_TYPE_EQUAL_TO_ERRORCODE_LONG_DESC);
                    }
                    else
                    {
                        str.Append(lString.localize(criteria.LongName));
                    }
                    str.Append(' ');
                    string operandString = string.Empty;
                    foreach (var optOperand in criteria.Operands)
                    {
                        string operand = optOperand.val;
                        if (criteriaSet.FieldType == DataFieldType.DATETIME)
                        {
                            // DATETIME operands hold a serialized interval. A BEGINNING range
                            // shows only its start, an ENDING range only its end, and any other
                            // range shows start to end, all in the display time zone.
                            Interval interval = Interval.Deserialize(operand);
                            if (DateRangeTypes.BEGINNING.ToString() == interval.dro.rangeType)
                            {
                                operand = Resources.LocalizeStrings.STARTS_FROM + " " + TimeZoneHelper.ConvertDisplayFromSource(this.Param.TimezoneSettings, this.Param.DataTimeZoneInfo, interval.GetStartTime(this.Param)).ToString();
                            }
                            else if (DateRangeTypes.ENDING.ToString() == interval.dro.rangeType)
                            {
                                operand = Resources.LocalizeStrings.ENDS_BY + " " + TimeZoneHelper.ConvertDisplayFromSource(this.Param.TimezoneSettings, this.Param.DataTimeZoneInfo, interval.GetEndTime(this.Param)).ToString();
                            }
                            else
                            {
                                operand = string.Format("{0} {1} {2}", TimeZoneHelper.ConvertDisplayFromSource(this.Param.TimezoneSettings, this.Param.DataTimeZoneInfo, interval.GetStartTime(this.Param)), Resources.LocalizeStrings.TO_LOWERCASE, TimeZoneHelper.ConvertDisplayFromSource(this.Param.TimezoneSettings, this.Param.DataTimeZoneInfo, interval.GetEndTime(this.Param)));
                            }
                        }
                        else if (criteriaSet.DataField?.DisplayFilter != null)
                        {
                            // Other operands go through the field's display filter, as cell values
                            // do.
                            operand = criteriaSet.DataField.DisplayFilter.FormatForCSV(this.Param, operand, criteriaSet.FieldID);
                        }
                        // Operands are joined with " , "; while the joined text is still empty,
                        // the next operand replaces it instead of being appended.
                        if (string.IsNullOrEmpty(operandString))
                        {
                            operandString = operand;
                        }
                        else
                        {
                            operandString = operandString + " , " + operand;
                        }
                    }
                    str.Append('"').Append(operandString).Append('"');
                }
            }

            return str.ToString();
        }

        private void BuildTableRow(IEnumerable<ExportedCell> row)
        {
            outfile.WriteLine("<tr>");
            foreach (var df in columns)
            {
                // Each column looks up its cell by FieldID, so the order of cells in the row does
                // not matter and each lookup scans the row.
                ExportedCell cell = row.FirstOrDefault(it => it.CellId == df.FieldID);
                // Null values give an empty cell, so every row keeps one td per column.
                if (cell.CellValue == null)
                {
                    outfile.WriteLine("<td></td>");
                }
                else
                {
                    try
                    {
                        string res;
                        if (cell.CellId == "eventSource")
                        {
                            // Unknown event source codes are shown as they are.
                            if (!EventSources.TryGetValue(cell.CellValue.ToString(), out res))
                            {
                                res = cell.CellValue.ToString();
                            }
                        }
                        else
                        {
                            if (df?.DisplayFilter != null)
                            {
                                // Auth sub types are formatted together with the value of the
                                // row's index type cell.
                                if (df.DisplayFilter.type == DisplayFilterType.AUTH_EVENT_SUBTYPE)
                                {
                                    res = AuthenticationEventSubTypeFilter.FormatForCSVForAuthSubType(this.Param, cell.CellValue, row.FirstOrDefault(it => it.CellId == Param.IndexTypeName).CellValue?.ToString());
                                }
                                else
                                {
                                    res = df.DisplayFilter.FormatForCSV(this.Param, cell.CellValue, df.FieldID);
                                }
                            }
                            else
                            {
                                res = cell.CellValue.ToString();
                            }
                        }
                        // Formatted date text is parsed again and rewritten in the current UI
                        // culture; text that does not parse is written unchanged.
                        if (df.type == DataFieldType.DATETIME)
                        {
                            outfile.WriteLine("<td class=\"datetime\">" + HttpUtility.HtmlEncode(DateTime.TryParse(res, out DateTime date) ? date.ToString(CultureInfo.CurrentUICulture) : res) + "</td>");
                        }
                        else
                        {
                            outfile.WriteLine("<td>" + HttpUtility.HtmlEncode(res) + "</td>");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A formatting error is logged at debug level with the column and its
                        // value, and the cell is written empty so the row keeps its shape.
                        LogHelper.DebugLevelLog(ex, LogHelper.BuildAttributes("colName", df.FieldID)
                            .Append("colValue", cell.CellValue.ToString()));
                        outfile.WriteLine("<td></td>");
                    }
                }
            }
            outfile.WriteLine("</tr>");
        }
        private void BuildTableHeader()
        {
            outfile.WriteLine("<tr>");
            // Header names follow the same fallback as the Excel header: exporter name, then the
            // localized column resource, then the field Name. Unlike Excel, no time zone column is
            // added.
            foreach (var df in columns)
            {
                string displayName = Exporter.GetColumnDisplayName(df.FieldID);
                if (string.IsNullOrEmpty(displayName) && !lString.TryLocalize("column_property_" + df.FieldID + "_name", out displayName))
                {
                    displayName = df.Name;
                }
                outfile.WriteLine("<th>" + HttpUtility.HtmlEncode(displayName) + "</th>");
            }
            outfile.WriteLine("</tr>");
        }
        private static string HtmlEncode(string content)
        {
            // Null or empty text becomes an empty string instead of being passed to HttpUtility.
            return string.IsNullOrEmpty(content) ? string.Empty : HttpUtility.HtmlEncode(content);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Buffered output is flushed, then the writer and its file stream are closed; the
            // field is cleared so a second Dispose does nothing here.
            if (disposing && this.outfile != null)
            {
                this.outfile.Flush();
                this.outfile.Dispose();
                this.outfile = null;
            }
        }
    }
}
