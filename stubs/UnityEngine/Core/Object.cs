// Stands in for the Unity engine: UnityEngine.Object, the base of everything the engine owns.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Object
    {
        private string _name = string.Empty;

        internal bool IsDestroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.IsDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            var aLive = (bool)a;
            var bLive = (bool)b;
            if (!aLive || !bLive)
            {
                return aLive == bLive;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.ScheduleDestroy(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        /// <summary>
        /// Here allowDestroyingAssets is ignored and every live object is destroyed, whereas Unity
        /// refuses to destroy assets unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (obj)
            {
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            IsDestroyed = true;
        }

        /// <summary>
        /// The body is empty here, so the target is not marked at all, whereas Unity keeps the
        /// object's root GameObject alive when a new scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.GameObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.Components).OfType<T>().ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Clone(original, parent, worldPositionStays);
        }

        private static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                ObjectCopier.CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var cloneGo = ObjectCopier.CloneHierarchy(sourceGo, parent, worldPositionStays);
            if (original is GameObject)
            {
                return cloneGo;
            }
            return cloneGo.Components[sourceGo.Components.IndexOf((Component)original)];
        }
    }
}
