using WebAuditReport.Models;
using System;
using System.Collections.Generic;
using WebAuditReport.Utilities;
using Obnevio.AuditAnalytics.Utility;

namespace WebAuditReport.ExportReport
{
    /// <summary>
    /// Disposable, so the builder's resources are released once the file is written.
    /// </summary>
    internal interface IExportFileBuilder : IDisposable
    {
        /// <summary>
        /// The exported file path
        /// </summary>
        string ExportFile { get; }

        /// <summary>
        /// Returns a percentage number representing the export progress.
        /// </summary>
        double Percentage { get; }

        /// <summary>
        /// total is the row count expected from dt, which Percentage measures progress against.
        /// </summary>
        void Build(IEnumerable<IDictionary<string, object>> dt, int total);
    }
}
