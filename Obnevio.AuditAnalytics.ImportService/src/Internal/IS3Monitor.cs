/*
 * Takes a concurrent map of RepoStatus values keyed by string and returns a TimeSpan.
 */
using Obnevio.AuditAnalytics.ImportService.Models;
using System;
using System.Collections.Concurrent;

namespace Obnevio.AuditAnalytics.ImportService.Internal
{
    internal interface IS3Monitor
    {
        TimeSpan GetMessage(ConcurrentDictionary<string, RepoStatus> repoStatuses);
    }
}
