/*
 * A disposable contract that exposes a customers array and an enumerable of data sources to
 * process.
 */
using System;
using System.Collections.Generic;
using Obnevio.AuditAnalytics.ProfileManager.Models;

namespace Obnevio.AuditAnalytics.ImportService.Internal
{
    internal interface ICustomerInitializeScheduler : IDisposable
    {
        string[] Customers { get; }

        IEnumerable<ADataSource> GetDataSourcesToProcess();
    }
}
