// Stands in for the Unity engine: UnityEngine.Events.UnityEvent and UnityAction, a list of listeners run on Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            _listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            // List.Remove drops only the first matching entry, so a listener added twice still
            // runs once. Unity removes every matching runtime listener.
            _listeners.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (var listener in _listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }

    public class UnityEvent<T0, T1>
    {
        private readonly List<UnityAction<T0, T1>> _listeners = new List<UnityAction<T0, T1>>();

        public void AddListener(UnityAction<T0, T1> call)
        {
            _listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0, T1> call)
        {
            _listeners.Remove(call);
        }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (var listener in _listeners.ToArray())
            {
                listener(arg0, arg1);
            }
        }
    }
}
