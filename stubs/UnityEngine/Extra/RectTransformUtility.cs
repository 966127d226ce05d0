// Stands in for the Unity engine: UnityEngine.RectTransformUtility, with screen space taken as world space (no camera projection).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return worldPoint;
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // Keeps the screen x and y, takes only z from the rect, and always returns true. Unity
            // casts a ray against the rect's plane and returns false when it misses.
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var local);
            return rect.rect.Contains(local);
        }

        public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
        {
            var corners = new Vector3[4];
            var bounds = new Bounds(root.InverseTransformPoint(child.position), Vector3.zero);
            foreach (var rectTransform in child.GetComponentsInChildren<RectTransform>())
            {
                rectTransform.GetWorldCorners(corners);
                foreach (var corner in corners)
                {
                    bounds.Encapsulate(root.InverseTransformPoint(corner));
                }
            }
            return bounds;
        }
    }
}
