using Obnevio.FTSClient;
using System;
using System.Collections.Generic;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    /// <summary>
    /// Event data raised before records are committed to the index.
    /// </summary>
    internal sealed class AuditBeforeCommitEventArgs : EventArgs
    {
        /// <summary>
        /// The records about to be committed.
        /// </summary>
        public List<PropertyRecord> Records { get; set; }
    }
}
