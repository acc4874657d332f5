/*
 * Takes an exclusive lock by opening a companion file, the target's full path plus ".lock", with
 * no sharing, and holding the stream until release. Lock tries once and throws on failure, while
 * TryLock reports failure as false. WaitThenLock and RetryThenLock retry TryLock with random
 * 200–599 ms pauses, bounded by time or by attempt count. LockReadyEvent signals whether the
 * latest attempt succeeded.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.IO;
using System.Threading;

namespace Obnevio.AuditAnalytics.Utility;

public class FileLocker : IDisposable
{
    public string LockFileFullname { get; }

    private FileStream lockFile;

    private ManualResetEvent LockReadyEvent;

    public FileLocker(string filename)
    {
        LockFileFullname = Path.GetFullPath(filename) + ".lock";
        LockReadyEvent = new ManualResetEvent(false);
    }

    /// <summary>
    /// Any stream this instance already holds is released first, so calling Lock again reopens the
    /// file, and FileMode.Create truncates it. The event is set only after the open succeeds.
    /// </summary>
    public void Lock()
    {
        LockReadyEvent.Reset();
        ReleaseLockFile();
        lockFile = File.Open(LockFileFullname, FileMode.Create, FileAccess.Write, FileShare.None);
        LockReadyEvent.Set();
    }

    public bool TryLock()
    {
        try
        {
            Lock();
            return true;
        }
        catch (Exception e)
        {
            LockReadyEvent.Reset();
            LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.WarnUtilityFailedToLockFile, e, LockFileFullname));
        }
        return false;
    }

    /// <summary>
    /// Wait until obtain the lock. Will throw error if overtime.
    /// </summary>
    /// <param name="milliseconds">Milliseconds to wait at max. 0 to lock without waiting.</param>
    public void WaitThenLock(int milliseconds)
    {
        if (milliseconds <= 0)
        {
            Lock();
            return;
        }

        // Retries until the lock is obtained or the timeout elapses; failures are logged by TryLock.
        var deadline = DateTime.UtcNow.AddMilliseconds(milliseconds);
        while (true)
        {
            if (TryLock())
            {
                return;
            }
            var remaining = deadline - DateTime.UtcNow;
            if (remaining <= TimeSpan.Zero)
            {
                break;
            }
            // The pause never runs far past the deadline. With 150 ms remaining and a random 400
            // ms, it sleeps 151 ms, then makes one more attempt before the deadline check.
            Thread.Sleep(Math.Min((int)remaining.TotalMilliseconds + 1, new Random().Next(200, 600)));
        }
        // This is reached only after a failed TryLock, which reset the event, so this check
        // throws.
        if (!LockReadyEvent.WaitOne(0))
        {
            throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException
                (ResourceWrapper.WarnUtilityFailedToLockFile, LockFileFullname));
        }
    }

    /// <summary>
    /// True to retry with timeout of 0.2 sec - 0.6 sec for a random duration.
    /// </summary>
    /// <param name="retryTimes">Number of times to retry.</param>
    public void RetryThenLock(int retryTimes)
    {
        if (retryTimes <= 0)
        {
            Lock();
            return;
        }

        // retryTimes 3 means at most three attempts, with a pause after each failure, including
        // the last.
        for (var t = 0; t < retryTimes; t++)
        {
            if (TryLock())
            {
                return;
            }
            Thread.Sleep(new Random().Next(200, 600));
        }
        if (!LockReadyEvent.WaitOne(0))
        {
            throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException
                (ResourceWrapper.WarnUtilityFailedToLockFile, LockFileFullname));
        }
    }

    public override string ToString()
    {
        return LockFileFullname;
    }

    private void ReleaseLockFile()
    {
        FrameworkHelper.SafeDispose(lockFile);
        lockFile = null;
    }

    public void Dispose()
    {
        FrameworkHelper.SafeDispose(LockReadyEvent);

        ReleaseLockFile();
    }
}
