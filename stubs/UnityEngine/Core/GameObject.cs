// Stands in for the Unity engine: GameObject, the holder of components in the scene hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        /// <summary>
        /// Each object keeps its components in a list whose first entry is always its Transform,
        /// and every new object is registered with Engine for Find and the tag searches. The child,
        /// parent and message lookups walk the Transform tree.
        /// </summary>
        internal readonly List<Component> Components = new List<Component>();

        private bool _activeSelf = true;

        internal bool IsBeingDestroyed;

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tag = "Untagged";
            var transform = new Transform();
            transform.GameObjectRef = this;
            Components.Add(transform);
            Engine.GameObjects.Add(this);
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform
        {
            get { return (Transform)Components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is accepted, where Unity throws for a tag that is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; }

        /// <summary>
        /// Any int is stored, where Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf || IsDestroyed)
                {
                    return false;
                }
                var parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // A destroyed object ignores the call, where Unity throws a MissingReferenceException.
            if (_activeSelf == value || IsDestroyed)
            {
                return;
            }
            var wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                Engine.ActivationChanged(this, !wasActive);
            }
        }

        /// <summary>
        /// This is plain string equality, so an undefined tag just gives false, where Unity also
        /// logs an error for it.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// DisallowMultipleComponent is not checked, so a second copy is added where Unity logs an
        /// error and adds nothing.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && !required.IsAbstract && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return ReplaceTransform(componentType);
            }
            return AddComponentWithoutRequirements(componentType);
        }

        internal Component AddComponentWithoutRequirements(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.GameObjectRef = this;
            Components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Register(behaviour);
                if (activeInHierarchy)
                {
                    Engine.Awaken(behaviour);
                }
            }
            return component;
        }

        // A RectTransform takes the place of the plain Transform, as in the engine.
        internal Transform ReplaceTransform(Type transformType)
        {
            var old = transform;
            if (old.GetType() == transformType || transformType.IsAssignableFrom(old.GetType()))
            {
                return old;
            }
            var replacement = (Transform)Activator.CreateInstance(transformType, true);
            replacement.GameObjectRef = this;
            replacement.TakeOver(old);
            Components[0] = replacement;
            old.IsDestroyed = true;
            return replacement;
        }

        public Component GetComponent(Type type)
        {
            return Components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            return Components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return SelfAndDescendants(includeInactive).SelectMany(go => go.Components).OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return SelfAndDescendants(includeInactive).SelectMany(go => go.Components).OfType<T>().ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return SelfAndAncestors(false).SelectMany(go => go.Components).OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            return SelfAndAncestors(includeInactive).SelectMany(go => go.Components).OfType<T>().ToArray();
        }

        internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (var child in transform.ChildList.ToArray())
            {
                foreach (var go in child.gameObject.SelfAndDescendants(includeInactive))
                {
                    yield return go;
                }
            }
        }

        private IEnumerable<GameObject> SelfAndAncestors(bool includeInactive)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    yield return t.gameObject;
                }
            }
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Deliver(activeInHierarchy ? new[] { this } : new GameObject[0], methodName, value, options);
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Deliver(SelfAndDescendants(false), methodName, parameter, options);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Deliver(SelfAndAncestors(false), methodName, value, options);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            SendMessageUpwards(methodName, null, options);
        }

        private void Deliver(IEnumerable<GameObject> targets, string methodName, object value, SendMessageOptions options)
        {
            var received = false;
            foreach (var behaviour in targets.ToArray().SelectMany(go => go.Components.OfType<MonoBehaviour>().ToArray()))
            {
                received |= Engine.SendMessage(behaviour, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var first = name.TrimStart('/').Split('/')[0];
                return Engine.GameObjects.Where(go => go.transform.parent == null && go.name == first && go.activeInHierarchy)
                    .Select(go => go.transform.Find(name.TrimStart('/').Substring(first.Length).TrimStart('/')))
                    .FirstOrDefault(t => t != null && t.gameObject.activeInHierarchy)?.gameObject;
            }
            return Engine.GameObjects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, where Unity throws.
            return Engine.GameObjects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        internal override void DestroyNow()
        {
            if (IsDestroyed)
            {
                return;
            }
            foreach (var go in SelfAndDescendants(true).ToArray())
            {
                go.IsBeingDestroyed = true;
                foreach (var component in go.Components.ToArray())
                {
                    component.DestroyNow();
                }
                go.IsDestroyed = true;
                Engine.GameObjects.Remove(go);
            }
            transform.DetachFromParent();
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
