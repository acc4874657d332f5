/*
 * Keeps a bounded, lock-protected queue of recent formatted status messages from import work,
 * counts rounds, and runs a periodic timer. AddStatus never throws to its caller: lock timeouts
 * and other errors are logged instead.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.Utility.Helper;

using Obnevio.AuditAnalytics.I18n.Properties;

namespace Obnevio.AuditAnalytics.ImportService
{
    internal class ImportStatusReporter : IImportStatusReporter, IDisposable
    {
        /// <summary>
        /// statusQueue also serves as the lock object for every queue access.
        /// </summary>
        private Queue<string> statusQueue; // queue cannot modify after the object is created.
        private TimeSpan reportInterval;
        private readonly int capacity;
        private int roundCount;
        private Timer timer;
        private static IDictionary<string, object> GetLogAttributes()
        {
            var dict = LogHelper.BuildAttributes("module_name", "Service Status Reporter");
            return dict;
        }

        public ImportStatusReporter(Configuration config)
        {
            this.capacity = config.ImportStatusReportCapacity;
            this.statusQueue = new Queue<string>(this.capacity);
            this.reportInterval = TimeSpan.FromMinutes(config.ImportStatusReportInterval);
            // The timer first fires after reportInterval, and Report resets it each time. With an
            // interval of 10 minutes it fires every 10 minutes instead of every 5 seconds.
            this.timer = new Timer(this.Report, null, (int)reportInterval.TotalMilliseconds, 5 * 1000);
        }

        public async Task AddStatus(DateTime time, string dataSource, string status)
        {
            // Using Monitor other than C# lock for timeout behavior when try to acquire the lock.
            try
            {
                var newStatus = FormatStatusMessage(Thread.CurrentThread.ManagedThreadId, time, dataSource, status);
                bool lockTaken = false;
                try
                {
                    // Waits up to 5 seconds for the lock; on timeout the message is logged as a
                    // warning and dropped.
                    Monitor.TryEnter(statusQueue, 5 * 1000, ref lockTaken);
                    if (lockTaken)
                    {
                        // Dropping the oldest message at capacity keeps the queue at most capacity
                        // long. With capacity 0, Dequeue runs on an empty queue and throws, and
                        // the outer catch logs it.
                        if (this.statusQueue.Count >= this.capacity)
                        {
                            this.statusQueue.Dequeue();
                        }
                        this.statusQueue.Enqueue(newStatus);
                    }
                    else
                    {
                        // Failed to acquire the lock.
                        LogHelper.Log(ResourceWrapper.WarnFailedToAcquireImportReporterLock, GetLogAttributes(), newStatus);
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(statusQueue);
                    }
                }
            }
            catch (Exception er)
            {
                LogHelper.Log(er);
            }

            await Task.CompletedTask.ConfigureAwait(false);
        }


        public async Task AddStatus(string dataSource, string status)
        {
            await AddStatus(DateTime.UtcNow, dataSource, status).ConfigureAwait(false);
        }

        public async Task IncRoundCount()
        {
            // Interlocked keeps the increment atomic when several threads call this.
            Interlocked.Increment(ref this.roundCount);
            await Task.CompletedTask.ConfigureAwait(false);
        }

        private static string FormatStatusMessage(int threadId, DateTime time, string dataSource, string status)
        {
            // Example: thread 7 gives [7][time as yyyy-MM-ddTHH:mm:ss.fff]repoA:done. The time is
            // formatted as passed, with no UTC conversion.
            return $"[{threadId}][{time.ToString("yyyy-MM-ddTHH:mm:ss.fff")}]{dataSource}:{status}";
        }

        private void Report(object state)
        {
            timer.Change((int)reportInterval.TotalMilliseconds, 5 * 1000);
        }

        public void Dispose()
        {
            // Releasing the timer here stops further Report callbacks from being scheduled.
            FrameworkHelper.SafeDispose(timer);
        }
    }
}
