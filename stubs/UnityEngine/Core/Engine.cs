// Stands in for the Unity engine: the player loop. Engine.RunFrame() runs one frame: Start, Update,
// Invoke calls, coroutines, LateUpdate, end-of-frame coroutines and the destruction of destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Experimental.Networking;

namespace UnityEngine
{
    /// <summary>
    /// Every script, coroutine, pending Invoke and pending destroy is kept in static lists, and
    /// RunFrame drives them in place of Unity's native player loop. Script messages are found by
    /// reflection, by name and parameter count, and cached per type. A message or coroutine that
    /// throws is logged and dropped while the frame goes on. Unlike Unity's loop, there is no
    /// FixedUpdate, physics or rendering step, so nothing waits on fixed time steps.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> GameObjects = new List<GameObject>();

        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<Object> PendingDestroys = new List<Object>();
        private static readonly List<Tuple<MonoBehaviour, string, float>> PendingInvokes = new List<Tuple<MonoBehaviour, string, float>>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> MessageMethods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        private static readonly List<Action> NextFrameWork = new List<Action>();

        public static void RunFrame()
        {
            Time.Advance();
            UnityWebRequest.DeliverFinished();
            foreach (var work in NextFrameWork.ToArray())
            {
                NextFrameWork.Remove(work);
                work();
            }

            foreach (var behaviour in Behaviours.ToArray())
            {
                if (!behaviour.Started && behaviour.OnEnableCalled)
                {
                    behaviour.Started = true;
                    if (Call(behaviour, "Start") is IEnumerator routine)
                    {
                        StartCoroutine(behaviour, routine);
                    }
                }
            }
            CallOnLive("Update");

            foreach (var invoke in PendingInvokes.Where(i => i.Item3 <= Time.time).ToArray())
            {
                PendingInvokes.Remove(invoke);
                if (invoke.Item1)
                {
                    Call(invoke.Item1, invoke.Item2);
                }
            }

            ResumeCoroutines(c => c.Wait == Coroutine.WaitKind.NextFrame ? c.YieldFrame < Time.frameCount
                : c.Wait == Coroutine.WaitKind.Seconds ? c.ResumeTime <= Time.time
                : c.Wait == Coroutine.WaitKind.Operation && c.Operation.isDone);
            CallOnLive("LateUpdate");
            ResumeCoroutines(c => c.Wait == Coroutine.WaitKind.EndOfFrame);

            var destroyed = PendingDestroys.ToArray();
            PendingDestroys.Clear();
            foreach (var obj in destroyed)
            {
                if (obj)
                {
                    obj.DestroyNow();
                }
            }
        }

        // Work that the engine does at the start of the next frame, such as an asynchronous scene load.
        internal static void NextFrame(Action work)
        {
            NextFrameWork.Add(work);
        }

        // What the player sends to every live script, as the OS's pause and resume (OnApplicationPause) or a native
        // plugin's callback to a script (UnitySendMessage) reach it.
        public static void SendToAll(string message, object value)
        {
            foreach (var behaviour in Behaviours.ToArray())
            {
                if (behaviour.Awoken && behaviour.gameObject.activeInHierarchy)
                {
                    SendMessage(behaviour, message, value);
                }
            }
        }

        private static void CallOnLive(string message)
        {
            foreach (var behaviour in Behaviours.ToArray())
            {
                if (behaviour.Started && behaviour.OnEnableCalled)
                {
                    Call(behaviour, message);
                }
            }
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            Behaviours.Add(behaviour);
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            if (behaviour.Awoken)
            {
                return;
            }
            behaviour.Awoken = true;
            Call(behaviour, "Awake");
            UpdateEnabledState(behaviour);
        }

        internal static void Unregister(MonoBehaviour behaviour)
        {
            behaviour.IsBeingDestroyed = true;
            UpdateEnabledState(behaviour);
            if (behaviour.Awoken)
            {
                Call(behaviour, "OnDestroy");
            }
            StopCoroutines(c => c.Owner == behaviour);
            Behaviours.Remove(behaviour);
        }

        internal static void UpdateEnabledState(MonoBehaviour behaviour)
        {
            var enabled = behaviour.Awoken && behaviour.enabled && !behaviour.IsBeingDestroyed && behaviour.gameObject.activeInHierarchy;
            if (enabled != behaviour.OnEnableCalled)
            {
                behaviour.OnEnableCalled = enabled;
                Call(behaviour, enabled ? "OnEnable" : "OnDisable");
            }
        }

        internal static void ActivationChanged(GameObject gameObject, bool active)
        {
            foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>().ToArray())
            {
                if (active != gameObject.activeInHierarchy)
                {
                    return;
                }
                if (active)
                {
                    Awaken(behaviour);
                    UpdateEnabledState(behaviour);
                }
                else
                {
                    UpdateEnabledState(behaviour);
                    StopCoroutines(c => c.Owner == behaviour);
                }
            }
            foreach (var child in gameObject.transform.ChildList.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            PendingDestroys.Add(obj);
        }

        internal static void ScheduleInvoke(MonoBehaviour behaviour, string methodName, float delay)
        {
            PendingInvokes.Add(Tuple.Create(behaviour, methodName, Time.time + delay));
        }

        private static MethodInfo FindMethod(Type type, string name, Type[] parameters)
        {
            var key = Tuple.Create(type, name + parameters.Length);
            if (!MessageMethods.TryGetValue(key, out var method))
            {
                for (var t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters.Length);
                }
                MessageMethods[key] = method;
            }
            return method;
        }

        private static object Call(MonoBehaviour behaviour, string message)
        {
            var method = FindMethod(behaviour.GetType(), message, Type.EmptyTypes);
            return method == null ? null : Invoke(behaviour, method, new object[0]);
        }

        internal static bool SendMessage(MonoBehaviour behaviour, string message, object value)
        {
            var method = FindMethod(behaviour.GetType(), message, new Type[1]) ?? FindMethod(behaviour.GetType(), message, Type.EmptyTypes);
            if (method == null)
            {
                return false;
            }
            Invoke(behaviour, method, method.GetParameters().Length == 0 ? new object[0] : new[] { value });
            return true;
        }

        private static object Invoke(MonoBehaviour behaviour, MethodInfo method, object[] arguments)
        {
            try
            {
                return method.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            Coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var coroutine in Coroutines.Where(which).ToArray())
            {
                coroutine.Finished = true;
                Coroutines.Remove(coroutine);
            }
        }

        private static void ResumeCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (var coroutine in Coroutines.Where(c => !c.Finished && ready(c)).ToArray())
            {
                if (!coroutine.Finished)
                {
                    Step(coroutine);
                }
            }
        }

        private static void Step(Coroutine coroutine)
        {
            while (true)
            {
                bool moved;
                try
                {
                    moved = coroutine.Routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    moved = false;
                }
                if (coroutine.Finished)
                {
                    return;
                }
                if (!moved)
                {
                    coroutine.Finished = true;
                    Coroutines.Remove(coroutine);
                    foreach (var waiting in Coroutines.Where(c => c.WaitingOn == coroutine).ToArray())
                    {
                        waiting.WaitingOn = null;
                        Step(waiting);
                    }
                    return;
                }
                var current = coroutine.Routine.Current;
                coroutine.Wait = Coroutine.WaitKind.NextFrame;
                coroutine.YieldFrame = Time.frameCount;
                if (current is WaitForSeconds seconds)
                {
                    coroutine.Wait = Coroutine.WaitKind.Seconds;
                    coroutine.ResumeTime = Time.time + seconds.Seconds;
                }
                else if (current is WaitForEndOfFrame)
                {
                    coroutine.Wait = Coroutine.WaitKind.EndOfFrame;
                }
                else if (current is AsyncOperation operation)
                {
                    if (operation.isDone)
                    {
                        continue;
                    }
                    coroutine.Wait = Coroutine.WaitKind.Operation;
                    coroutine.Operation = operation;
                }
                else if (current is Coroutine || current is IEnumerator)
                {
                    var inner = current as Coroutine ?? StartCoroutine(coroutine.Owner, (IEnumerator)current);
                    if (inner.Finished)
                    {
                        continue;
                    }
                    coroutine.Wait = Coroutine.WaitKind.Child;
                    coroutine.WaitingOn = inner;
                }
                return;
            }
        }
    }
}
