// Stands in for the Unity engine: the UnityEngine.UI layout components, which hold their settings; no layout pass runs.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth { get; set; } = -1f;
        public float preferredHeight { get; set; } = -1f;
        public float minWidth { get; set; } = -1f;
        public float minHeight { get; set; } = -1f;
        public bool ignoreLayout { get; set; }

        public virtual void CalculateLayoutInputVertical()
        {
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
        public float spacing;

        // The children's preferred heights stacked with the spacing between them.
        public float preferredHeight
        {
            get
            {
                float height = 0f;
                var count = 0;
                foreach (Transform child in transform)
                {
                    if (child.gameObject.activeSelf && child is RectTransform rect)
                    {
                        height += LayoutUtility.GetPreferredSize(rect, 1);
                        count++;
                    }
                }
                return height + spacing * Mathf.Max(0, count - 1);
            }
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible,
            FixedColumnCount,
            FixedRowCount
        }

        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount = 2;
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public virtual void SetLayoutHorizontal()
        {
        }

        public virtual void SetLayoutVertical()
        {
        }
    }

    public static class LayoutUtility
    {
        // A LayoutElement's preferred size on the axis (0 horizontal, 1 vertical) when it sets one, else the rect's size.
        public static float GetPreferredSize(RectTransform rect, int axis)
        {
            var element = rect.GetComponent<LayoutElement>();
            var preferred = element == null ? -1f : axis == 0 ? element.preferredWidth : element.preferredHeight;
            return preferred >= 0f ? preferred : rect.rect.size[axis];
        }
    }
}
