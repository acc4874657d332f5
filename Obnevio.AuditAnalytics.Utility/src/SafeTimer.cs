/*
 * Wraps System.Timers.Timer so that a periodic action can be started and stopped, with runs
 * serialized and skipped once a stop is requested. Each elapsed callback holds ActionLock for the
 * whole action and returns early while Stopping is set. The Stopping and Stopped flags are guarded
 * by FlagLock, and DisposingLock keeps Start from restarting the timer once Dispose has begun. The
 * timer starts in the stopped state: Start is allowed only when stopped, Stop halts ticks, Join
 * also waits for a running action, and Dispose stops and then disposes the timer.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using System.Timers;

namespace Obnevio.AuditAnalytics.Utility
{
    public class SafeTimer : IDisposable
    {
        private object FlagLock = new object();
        private object DisposingLock = new object();
        private object ActionLock = new object();
        private bool Stopped;
        private bool Stopping;
        private Timer Timer;
        private bool disposed = false;
        private bool disposing = false;

        public SafeTimer(double interval, Action action, bool autoReset = false)
        {
            Timer = new Timer(interval);
            Timer.Elapsed += (e, f) =>
            {
                lock (ActionLock)
                {
                    lock (FlagLock)
                    {
                        if (Stopping)
                        {
                            return;
                        }
                    }

                    action();
                }
            };
            Timer.AutoReset = autoReset;
            // The timer is enabled here, but ticks before Start do nothing, because Stopping is
            // also set below and the callback checks it.
            Timer.Enabled = true;
            Stopped = true;
            Stopping = true;
        }

        public void Start()
        {
            lock (FlagLock)
            {
                if (Stopped)
                {
                    Stopping = false;
                    Stopped = false;

                    lock (DisposingLock)
                    {
                        if (!disposing)
                        {
                            Timer.Start();
                        }
                    }
                }
                else
                {
                    // Calling Start while running logs and throws rather than starting a second
                    // time.
                    throw new Exception("Stopped").LogWhenThrow();
                }
            }
        }

        public void Join()
        {
            // Setting Stopping first makes any later tick return without running. Taking
            // ActionLock then waits for an action already in progress before the timer is stopped.
            Stopping = true;

            lock (ActionLock)
            {
                Stop();
            }
        }

        public void Stop()
        {
            Stopping = true;

            lock (FlagLock)
            {
                if (!Stopped)
                {
                    Stopped = true;

                    // Timer is null once Dispose has run.
                    if (Timer != null
                        && Timer.Enabled)
                    {
                        Timer.Stop();
                    }
                }
            }
        }

        public void Dispose()
        {
            lock (DisposingLock)
            {
                // Because disposing is set under DisposingLock, a concurrent Start either started
                // the timer before this point or will skip Timer.Start.
                disposing = true;
            }

            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        // No need for a finalizer
        public void Dispose(Boolean disposing)
        {
            // Repeated calls return at once; the disposing argument is not otherwise read.
            if (disposed)
                return;

            // Stop errors are logged so that the timer is still disposed.
            try
            {
                Stop();
            }
            catch (Exception e)
            {
                e.Log();
            }

            FrameworkHelper.SafeDispose(Timer);

            Timer = null;
            disposed = true;
        }
    }
}
