// Stands in for the Unity engine: Component, Behaviour and MonoBehaviour, the parts a GameObject holds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        /// <summary>
        /// Every query and message goes on to the GameObject that holds the component, and
        /// MonoBehaviour hands its lifecycle, coroutines and Invoke calls to Engine. Unlike Unity,
        /// a destroyed component keeps its GameObjectRef, so gameObject, name and the lookups still
        /// answer instead of throwing MissingReferenceException.
        /// </summary>
        internal GameObject GameObjectRef;

        public GameObject gameObject
        {
            get { return GameObjectRef; }
        }

        public Transform transform
        {
            get { return GameObjectRef.transform; }
        }

        public override string name
        {
            get { return GameObjectRef.name; }
            set { GameObjectRef.name = value; }
        }

        public string tag
        {
            get { return GameObjectRef.tag; }
            set { GameObjectRef.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return GameObjectRef.CompareTag(tag);
        }

        public Component GetComponent(Type type)
        {
            return GameObjectRef.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return GameObjectRef.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return GameObjectRef.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return GameObjectRef.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GameObjectRef.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GameObjectRef.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GameObjectRef.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return GameObjectRef.GetComponentInParent<T>();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            return GameObjectRef.GetComponentsInParent<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            GameObjectRef.SendMessage(methodName, value, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            GameObjectRef.BroadcastMessage(methodName, parameter, options);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            GameObjectRef.BroadcastMessage(methodName, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            GameObjectRef.SendMessageUpwards(methodName, value, options);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            GameObjectRef.SendMessageUpwards(methodName, options);
        }

        internal override void DestroyNow()
        {
            if (this is Transform && !GameObjectRef.IsBeingDestroyed)
            {
                Debug.LogError("Can't destroy Transform component of '" + name + "'.");
                return;
            }
            if (this is MonoBehaviour behaviour)
            {
                Engine.Unregister(behaviour);
            }
            if (!(this is Transform))
            {
                GameObjectRef.Components.Remove(this);
            }
            IsDestroyed = true;
        }
    }

    public partial class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    if (this is MonoBehaviour behaviour)
                    {
                        Engine.UpdateEnabledState(behaviour);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && GameObjectRef.activeInHierarchy; }
        }
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;
        internal bool OnEnableCalled;
        internal bool IsBeingDestroyed;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!GameObjectRef.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(c => c.Owner == this && c.Routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(c => c.Owner == this && c == routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(c => c.Owner == this);
        }

        /// <summary>
        /// A method name that the script lacks is dropped silently when it falls due, where Unity
        /// logs that the method couldn't be called.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.ScheduleInvoke(this, methodName, time);
        }
    }
}
