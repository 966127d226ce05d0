/*
 * Keeps a list of listeners and calls every one of them, in binding order, with each event name
 * and its data.
 */
using System;
using System.Collections.Generic;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Hands every event that arrives on a channel to the listeners bound to it.
    /// </summary>
    class EventEmitter
    {
        protected const string ClientEventPrefix = "client-";

        private readonly List<Action<string, object>> _listeners = new List<Action<string, object>>();

        public void BindAll(Action<string, object> listener)
        {
            lock (_listeners)
            {
                _listeners.Add(listener);
            }
        }

        internal void EmitEvent(string eventName, object data)
        {
            Action<string, object>[] listeners;
            lock (_listeners)
            {
                // Copying under the lock lets listeners bind while an event is being dispatched. A
                // listener that throws stops the ones after it.
                listeners = _listeners.ToArray();
            }
            foreach (var listener in listeners)
            {
                listener(eventName, data);
            }
        }
    }
}
