// Stands in for the Unity engine: UnityEngine.RectTransform, a Transform laid out as a rectangle inside its parent's.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        private Rect ParentRect
        {
            get { return parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f); }
        }

        public Rect rect
        {
            get
            {
                var size = Vector2.Scale(ParentRect.size, anchorMax - anchorMin) + sizeDelta;
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        // The point of the parent's rect that anchoredPosition is measured from.
        private Vector2 AnchorReference
        {
            get
            {
                var parentRect = ParentRect;
                return parentRect.position + Vector2.Scale(parentRect.size, anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot));
            }
        }

        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorReference; }
            set
            {
                var reference = AnchorReference;
                localPosition = new Vector3(value.x + reference.x, value.y + reference.y, localPosition.z);
            }
        }

        // The lower-left corner's offset from its anchor.
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                var offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
            }
        }

        // The upper-right corner's offset from its anchor.
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                var offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var i = (int)axis;
            var delta = sizeDelta;
            delta[i] = size - ParentRect.size[i] * (anchorMax[i] - anchorMin[i]);
            sizeDelta = delta;
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            // The array is not checked, so a null array or one shorter than four throws. Unity
            // logs an error and returns instead.
            var r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            // Throws on a null or short array, as GetLocalCorners does. Unity logs an error
            // instead.
            GetLocalCorners(fourCornersArray);
            for (var i = 0; i < 4; i++)
            {
                fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
            }
        }
    }
}
