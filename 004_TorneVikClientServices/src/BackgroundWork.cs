/*
 * Lets main-thread code hand slow work to one worker thread and get a callback back on the main
 * thread. ScheduleBackgroundWork puts a work/completion pair on _work and pulses the worker.
 * RunWork takes the pairs strictly in order, runs the work, and moves the completion onto
 * _completions. Update drains that queue each frame and runs the completions there. Each queue has
 * its own lock, and because completions only run in Update, they wait while the component is
 * disabled.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TorneVik.Common;
using UnityEngine;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Runs work items one after another, in the order scheduled, on a worker thread, and then
    /// runs each item's completion on the main thread in this component's Update.
    /// </summary>
    public class BackgroundWork : MonoBehaviour
    {
        private static readonly ILogger Logger = LogManager.Instance.GetLogger();

        private readonly Queue<KeyValuePair<Action, Action>> _work = new Queue<KeyValuePair<Action, Action>>();
        private readonly Queue<Action> _completions = new Queue<Action>();
        private Thread _worker;
        /// <summary>
        /// Incremented on scheduling and decremented in Update after the completion, so queued,
        /// running and finished-but-not-completed items all count.
        /// </summary>
        private int _remaining;

        /// <summary>
        /// True from scheduling until the item's completion has run.
        /// </summary>
        public bool HasWorkRemaining
        {
            get { return Volatile.Read(ref _remaining) > 0; }
        }

        public void ScheduleBackgroundWork(Action work, Action onComplete)
        {
            lock (_work)
            {
                Interlocked.Increment(ref _remaining);
                _work.Enqueue(new KeyValuePair<Action, Action>(work, onComplete));
                if (_worker == null)
                {
                    // The thread loops forever and is never replaced, so one worker serves the
                    // component. IsBackground keeps it from holding the process open.
                    _worker = new Thread(RunWork) { IsBackground = true, Name = "BackgroundWork" };
                    _worker.Start();
                }
                // Enqueue and Pulse happen under the same lock as the worker's Count check, so a
                // pulse cannot slip in between that check and Wait.
                Monitor.Pulse(_work);
            }
        }

        private void RunWork()
        {
            while (true)
            {
                KeyValuePair<Action, Action> item;
                lock (_work)
                {
                    while (_work.Count == 0)
                    {
                        Monitor.Wait(_work);
                    }
                    item = _work.Dequeue();
                }

                // A throwing work item is only logged. Its completion is still queued, so the
                // count still drops, and the caller cannot tell that the work failed.
                try
                {
                    if (item.Key != null)
                        item.Key();
                }
                catch (Exception e)
                {
                    Logger.ErrorException("Background work failed", e);
                }

                lock (_completions)
                {
                    _completions.Enqueue(item.Value);
                }
            }
        }

        private void Update()
        {
            Action[] completions;
            lock (_completions)
            {
                // Snapshot and clear under the lock, then run the completions outside it, so a
                // completion can schedule more work without blocking the worker.
                completions = _completions.ToArray();
                _completions.Clear();
            }

            foreach (var completion in completions)
            {
                try
                {
                    if (completion != null)
                        completion();
                }
                catch (Exception e)
                {
                    Logger.ErrorException("Background work completion failed", e);
                }
                // Decremented even when the completion was null or threw.
                Interlocked.Decrement(ref _remaining);
            }
        }
    }
}
