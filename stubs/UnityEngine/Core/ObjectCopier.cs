// Stands in for the Unity engine: the copy that Object.Instantiate makes of an object and its hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class ObjectCopier
    {
        private static readonly object KeepDefault = new object();

        private static readonly HashSet<Type> CoreTypes = new HashSet<Type>
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject)
        };

        internal static GameObject CloneHierarchy(GameObject source, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CloneStructure(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            clone.transform.SetParent(parent, worldPositionStays);
            clone.SetActive(source.activeSelf);
            return clone;
        }

        private static GameObject CloneStructure(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name);
            clone.SetActive(false);
            clone.tag = source.tag;
            clone.layer = source.layer;
            map[source] = clone;
            foreach (var component in source.Components)
            {
                var copy = component is Transform ? clone.ReplaceTransform(component.GetType()) : clone.AddComponentWithoutRequirements(component.GetType());
                map[component] = copy;
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)copy).enabled = behaviour.enabled;
                }
            }
            var sourceTransform = source.transform;
            var cloneTransform = clone.transform;
            cloneTransform.localPosition = sourceTransform.localPosition;
            cloneTransform.localRotation = sourceTransform.localRotation;
            cloneTransform.localScale = sourceTransform.localScale;
            foreach (Transform child in sourceTransform)
            {
                var childClone = CloneStructure(child.gameObject, map);
                childClone.transform.SetParent(cloneTransform, false);
                childClone.SetActive(child.gameObject.activeSelf);
            }
            return clone;
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != null && type != typeof(object) && !CoreTypes.Contains(type); type = type.BaseType)
            {
                var engineType = type.Assembly == typeof(Object).Assembly;
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly ||
                        !(engineType || field.IsPublic || field.IsDefined(typeof(SerializeField), true)))
                    {
                        continue;
                    }
                    var value = Convert(field.GetValue(source), map);
                    if (value != KeepDefault)
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        private static object Convert(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out var mapped) ? mapped : obj;
            }
            // Non-engine values are copied by their runtime type, so a field typed as an
            // interface, object or base class gets its actual class copied, whereas Unity's
            // serializer, without [SerializeReference], skips interface and object fields and
            // keeps only the declared type.
            var type = value.GetType();
            // Nested arrays and lists are copied level by level here, whereas Unity does not
            // serialize nested containers such as int[][] or List<List<int>> and leaves them
            // uncopied.
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++)
                {
                    var element = Convert(array.GetValue(i), map);
                    copy.SetValue(element == KeepDefault ? null : element, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    var element = Convert(item, map);
                    list.Add(element == KeepDefault ? null : element);
                }
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate))
            {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return KeepDefault;
        }
    }
}
