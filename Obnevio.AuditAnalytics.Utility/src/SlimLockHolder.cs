/*
 * Wraps ReaderWriterLockSlim so a using block releases the lock: each factory enters the lock and
 * returns a holder whose Dispose exits the same mode.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Threading;

namespace Obnevio.AuditAnalytics.Utility
{
    public class SlimLockHolder : IDisposable
    {
        public static SlimLockHolder EnterReadLock(ReaderWriterLockSlim locker)
        {
            locker.EnterReadLock();
            return new SlimLockHolder(() => locker.ExitReadLock(), locker);
        }

        public static SlimLockHolder EnterWriteLock(ReaderWriterLockSlim locker)
        {
            locker.EnterWriteLock();
            return new SlimLockHolder(() => locker.ExitWriteLock(), locker);
        }

        private Action onDispose;
        private ReaderWriterLockSlim locker;

        private SlimLockHolder(Action onDispose, ReaderWriterLockSlim locker)
        {
            this.onDispose = onDispose;
            this.locker = locker;
        }
        public void Dispose()
        {
            // Clearing locker after the first call makes repeated Dispose a no-op, so the lock is
            // exited at most once per holder.
            if (locker == null)
            {
                return;
            }

            try
            {
                onDispose?.Invoke();
            }
            catch (Exception exception)
            {
                // An exit failure, such as ReaderWriterLockSlim throwing when this thread does not
                // hold the lock, is logged rather than thrown.
                LogHelper.Log(exception);
            }

            locker = null;
        }
    }
}
