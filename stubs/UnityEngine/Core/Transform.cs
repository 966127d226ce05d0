// Stands in for the Unity engine: Transform, a GameObject's place in the hierarchy and in space.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        private Transform _parent;
        internal readonly List<Transform> ChildList = new List<Transform>();

        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == _parent || (parent != null && parent.IsChildOf(this)))
            {
                return;
            }
            var wasActive = gameObject.activeInHierarchy;
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            DetachFromParent();
            _parent = parent;
            if (parent != null)
            {
                parent.ChildList.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                var parentScale = parent == null ? Vector3.one : parent.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                Engine.ActivationChanged(gameObject, !wasActive);
            }
        }

        private static float Divide(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        internal void DetachFromParent()
        {
            if (_parent != null)
            {
                _parent.ChildList.Remove(this);
                _parent = null;
            }
        }

        internal void TakeOver(Transform old)
        {
            _parent = old._parent;
            if (_parent != null)
            {
                _parent.ChildList[_parent.ChildList.IndexOf(old)] = this;
            }
            ChildList.AddRange(old.ChildList);
            foreach (var child in ChildList)
            {
                child._parent = this;
            }
            _localPosition = old._localPosition;
            _localRotation = old._localRotation;
            _localScale = old._localScale;
        }

        public int childCount
        {
            get { return ChildList.Count; }
        }

        public Transform GetChild(int index)
        {
            return ChildList[index];
        }

        public bool IsChildOf(Transform parent)
        {
            for (var t = this; t != null; t = t._parent)
            {
                if (t == parent)
                {
                    return true;
                }
            }
            return false;
        }

        public Transform Find(string name)
        {
            var current = this;
            foreach (var part in name.Split('/'))
            {
                current = current.ChildList.FirstOrDefault(c => c.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        private List<Transform> Siblings
        {
            get { return _parent != null ? _parent.ChildList : null; }
        }

        public int GetSiblingIndex()
        {
            return Siblings != null ? Siblings.IndexOf(this) : Engine.GameObjects.Where(go => go.transform._parent == null).ToList().IndexOf(gameObject);
        }

        public void SetSiblingIndex(int index)
        {
            var siblings = Siblings;
            // Root transforms are left in place here, whereas Unity also reorders root objects
            // within their scene.
            if (siblings == null)
            {
                return;
            }
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        /// <summary>
        /// Iterates a copy of the child list taken at the start, so reparenting or destroying
        /// children inside a foreach does not change the loop, whereas Unity's enumerator reads the
        /// live children by index.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return ChildList.ToList().GetEnumerator();
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        /// <summary>
        /// A per-axis product of local scales that ignores rotation, whereas Unity derives
        /// lossyScale from the world matrix, so the two differ under rotated, non-uniformly scaled
        /// parents.
        /// </summary>
        public Vector3 lossyScale
        {
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var local = Quaternion.Inverse(rotation) * (point - position);
            var scale = lossyScale;
            return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
        }

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            var translation = new Vector3(x, y, z);
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }
    }

    public enum Space
    {
        World,
        Self
    }
}
