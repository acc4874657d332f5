using Obnevio.AuditAnalytics.ProfileManager.Models;
using System;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    /// <summary>
    /// Event data raised when an audit log file has been downloaded.
    /// </summary>
    internal sealed class AuditDownloadedEventArgs : EventArgs
    {
        /// <summary>
        /// The downloaded audit log file.
        /// </summary>
        public AuditLogFile LogInfo { get; set; }
    }
}
