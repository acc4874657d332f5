using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;

using System;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Obnevio.AuditAnalytics.ImportService;

/// <summary>
/// Locking is a no-op: every acquire and release succeeds and nothing is held, so callers get no
/// mutual exclusion.
/// </summary>
internal sealed class DefaultImporterLocker : IImporterLocker, IDisposable
{
    private string LockKey { get; }

    public DefaultImporterLocker() { }
    public DefaultImporterLocker(string key) { this.LockKey = key; }

    public bool Acquire() { return true; }
    public bool Release() { return true; }
    public int ClearAll() { return 0; }
    public void Dispose() { }
    public void Validate() { }
}
