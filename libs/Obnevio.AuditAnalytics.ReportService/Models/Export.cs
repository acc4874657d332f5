using System;

namespace Obnevio.AuditAnalytics.ReportService.Models
{
    public sealed class ExportRequest
    {
        public RemotableOverallReportParams Params { get; set; }

        public string[] DataSources { get; set; }

        public string[] Headers { get; set; }

        public string ExportFile { get; set; }
    }

    /// <summary>
    /// States of the report site's exports (Landed to Succeed, then Downloading and Finished) and
    /// of the report service's raw exports (ExportInProgress to ExportFinished).
    /// </summary>
    public enum ExportState
    {
        Landed, Succeed, Failed, CANCELED, Downloading, Finished, ExportInProgress, ExportFinished, ExportFailed
    }

    [Serializable]
    public sealed class ExportStatus
    {
        public ExportState State { get; set; }

        /// <summary>
        /// Percentage done, 0 to 100.
        /// </summary>
        public float Completion { get; set; }

        public string FailMsg { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime LastUpdate { get; set; }

        public DateTime EndTime { get; set; }

        /// <summary>
        /// Time from start to end, or to now while the export runs.
        /// </summary>
        public TimeSpan Elapsed => (EndTime == default ? DateTime.Now : EndTime) - StartTime;
    }
}
