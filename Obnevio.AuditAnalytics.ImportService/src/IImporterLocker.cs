using System;

namespace Obnevio.AuditAnalytics.ImportService
{
    /// <summary>
    /// Release and Acquire return whether they succeeded. Validate is checked while the lock is
    /// held.
    /// </summary>
    public interface IImporterLocker : IDisposable
    {
        bool Acquire();

        void Validate();

        bool Release();

        /// <summary>
        /// Clear all locks.
        /// </summary>
        /// <returns>The count of cleared locks.</returns>
        int ClearAll();
    }
}
