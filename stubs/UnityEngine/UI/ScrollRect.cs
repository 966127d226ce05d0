// Stands in for the Unity engine: UnityEngine.UI.ScrollRect, which moves its content inside its view and reports the position.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }

        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;

        public ScrollRectEvent onValueChanged { get; } = new ScrollRectEvent();

        public Vector2 velocity { get; set; }

        private RectTransform ViewRect
        {
            get { return viewport != null ? viewport : (RectTransform)transform; }
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalized(0), GetNormalized(1)); }
            set
            {
                SetNormalized(value.x, 0);
                SetNormalized(value.y, 1);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalized(0); }
            set { SetNormalized(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalized(1); }
            set { SetNormalized(value, 1); }
        }

        // The content's lower edge on the axis, in the view's space.
        private float ContentMin(int axis)
        {
            return content.localPosition[axis] + content.rect.min[axis];
        }

        private float GetNormalized(int axis)
        {
            if (content == null)
            {
                return 0f;
            }
            var hidden = content.rect.size[axis] - ViewRect.rect.size[axis];
            if (hidden <= 0f)
            {
                return ViewRect.rect.min[axis] > ContentMin(axis) ? 1f : 0f;
            }
            return (ViewRect.rect.min[axis] - ContentMin(axis)) / hidden;
        }

        private void SetNormalized(float value, int axis)
        {
            if (content == null)
            {
                return;
            }
            var hidden = content.rect.size[axis] - ViewRect.rect.size[axis];
            var position = content.localPosition;
            position[axis] += ViewRect.rect.min[axis] - value * hidden - ContentMin(axis);
            if (position != content.localPosition)
            {
                content.localPosition = position;
                onValueChanged.Invoke(normalizedPosition);
            }
        }

        public virtual void StopMovement()
        {
            velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content == null)
            {
                return;
            }
            var delta = eventData.delta;
            // This stub moves content by the raw screen delta, with no clamping or elasticity
            // whatever movementType says. Unity converts the drag into the view's space and
            // applies the movement type.
            content.anchoredPosition += new Vector2(horizontal ? delta.x : 0f, vertical ? delta.y : 0f);
            onValueChanged.Invoke(normalizedPosition);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }

        public virtual void OnScroll(PointerEventData data)
        {
        }

        /// <summary>
        /// LateUpdate does nothing here, so velocity never moves content and there is no inertia;
        /// in Unity it drives inertia and the elastic return.
        /// </summary>
        protected virtual void LateUpdate()
        {
        }
    }
}
