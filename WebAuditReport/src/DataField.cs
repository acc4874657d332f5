/*
 * Declares the contracts for showing and exporting report fields. Enums name the field kinds and
 * the display-filter kinds. IDataExporter produces the export header and rows of ExportedCell
 * values from a row dictionary keyed by field. IDisplayFilter formats one value against an
 * OverallReportParams, with an optional field id, for the report grid, a chart or CSV.
 */
using ClosedXML.Excel;
using Obnevio.AuditAnalytics.ReportService;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Dynamic;
using WebAuditReport.Utilities;
using Obnevio.AuditAnalytics.I18n.Properties;

namespace WebAuditReport
{
    public enum DataFieldType
    { NUMERIC, DATETIME, STRING, BINFLAGS, TRUSTEE, BOOLEAN, BINARY, NULL, TAG, ARRAY, OBJECT, ENUM, SID, VIRTUAL, DYNAMIC, CHANGES, UUID }

    public enum DisplayFilterType
    {
        LEGACY_EVENT_TYPE, EVENT_TYPE, EVENT_SOURCE, HEX, STRING, LSFO_ERROR, SID, SECDESC, BIN, SEC_MASK, NULL, PATH, ANNOTATION_TYPE, FIELD_TYPE, DATE, CUSTOM_DATA, AUTH_EVENT_SUBTYPE, PAGE_PART, BIG_INT, DIRECTION,
        ACCESS_TYPE, WATERMARK, BOOLEAN, DECIMAL, TAG, Array, ENUM, ERROR_CODE, DYNAMIC, UNKNOWN
    }

    public interface IDataExporter
    {
        IEnumerable<DataField> GetExpanededColumns();

        string GetColumnDisplayName(string fieldName);

        IEnumerable<DataField> ExpandColumn(DataField column);

        IEnumerable<string> GetExportHeader();

        IEnumerable<ExportedCell> GetExportRow(IDictionary<string, object> source);

        /// <summary>
        /// This overload takes the columns to emit explicitly, instead of the exporter's own column
        /// set.
        /// </summary>
        IEnumerable<ExportedCell> GetExportRow(IEnumerable<DataField> columns, IDictionary<string, object> source);

        DataField[] SelectedColumns { get; }

        Obnevio.AuditAnalytics.ProfileManager.Models.AuditEventType[] SelectedEvents { get; }
    }

    /// <summary>
    /// Cell info for exporting reports in HTML, Excel or CSV
    /// </summary>
    public struct ExportedCell
    {
        public string CellId;
        public DataFieldType CellType;
        public object CellValue;
    }

    public interface IDisplayFilter
    {
        DisplayFilterType type { get; }

        Type DisplayType { get; }

        object FormatForReport(OverallReportParams param, object data, string fieldId = null);

        object FormatForChart(OverallReportParams param, object data, string fieldId = null);

        /// <summary>
        /// CSV formatting returns a string, while report and chart formatting return object.
        /// </summary>
        string FormatForCSV(OverallReportParams param, object data, string fieldId = null);
    }
}
