using Obnevio.AuditAnalytics.AuditLogConverter.Models;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using System;

namespace Obnevio.AuditAnalytics.ImportService
{
    /// <summary>
    /// The Saved event signals added audits. Commit finalizes one log file after its events have
    /// been added.
    /// </summary>
    internal interface IAuditStorage
    {
        event EventHandler<AuditAddedEventArgs> Saved;
        void Commit(AuditLogFile logFile);

        /// <summary>
        /// Adds an event to the storage.
        /// </summary>
        /// <param name="auditEvent">The audit event.</param>
        /// <param name="convertToUnified">If set to true converts AgentProperty and Operation to unified Agent and Event codes from legacy format.</param>
        void Add(AuditEvent auditEvent, bool convertToUnified);

        void Add(AuditLogFile logFile);
    }
}
