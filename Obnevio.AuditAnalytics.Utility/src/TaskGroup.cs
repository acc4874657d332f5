/*
 * Collects tasks, starts them together and waits for all of them. Add and AddRange only queue
 * unstarted tasks. Start moves the queue into the Tasks array and starts each task; it throws
 * while that array is set, so it runs once per instance until Dispose clears the array. WaitAll
 * blocks on the array and logs and rethrows any AggregateException. AddRange can carry the
 * caller's WCF OperationContext into each task.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.Utility
{
    public class TaskGroup : IDisposable
    {
        private Queue<Task> NewTasks { get; } = new Queue<Task>();

        private Task[] Tasks { get; set; }

        public void Dispose()
        {
            NewTasks.Clear();

            if (Tasks == null)
            {
                return;
            }

            foreach (Task task in Tasks)
            {
                FrameworkHelper.SafeDispose(task);
            }

            // Clearing the array lets Start be called again.
            Tasks = null;
        }

        public void AddRange<T>(IEnumerable<T> sources, Action<T> action, bool supportContext)
        {
            foreach (var source in sources)
            {
                if (supportContext)
                {
                    // The caller's current context is captured now as the task state, made current
                    // inside the task for the action, and the worker's previous value is restored
                    // afterwards.
                    Add(new Task((context) =>
                    {
                        OperationContext oldContext = OperationContext.Current;
                        try
                        {
                            OperationContext.Current = (OperationContext)context;
                            action(source);
                        }
                        finally
                        {
                            OperationContext.Current = oldContext;
                        }

                    }, OperationContext.Current));
                }
                else
                {
                    Add(new Task(() =>
                    {
                        action(source);
                    }));
                }
            }
        }

        public void Add(Task task)
        {
            NewTasks.Enqueue(task);
        }

        public void Start()
        {
            if (Tasks != null)
            {
                throw new InvalidOperationException(nameof(Tasks));
            }

            Tasks = NewTasks.ToArray();
            NewTasks.Clear();

            foreach (var task in Tasks)
            {
                // Each task must still be unstarted, because Task.Start throws on a task that has
                // already been started.
                task.Start();
            }
        }

        public void WaitAll()
        {
            try
            {
                // Start must have run first; otherwise Tasks is null and Task.WaitAll throws
                // ArgumentNullException.
                Task.WaitAll(Tasks);
            }
            catch (AggregateException ae)
            {
                LogHelper.Log(ae);
                throw;
            }
        }
    }
}
