/*
 * A disposable contract that turns a profile into a sequence of audit log files, given an
 * IProfileManager as statusSaver, and raises Proceed events.
 */
using System;
using System.Collections.Generic;
using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ProfileManager.Models;

namespace Obnevio.AuditAnalytics.ImportService
{
    internal interface IAuditLogImportArranger : IDisposable
    {
        event EventHandler<AuditDownloadedEventArgs> Proceed;

        IEnumerable<AuditLogFile> Process(DataSourceProfile profile, IProfileManager statusSaver);
    }
}
