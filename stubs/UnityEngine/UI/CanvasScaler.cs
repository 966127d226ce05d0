// Stands in for the Unity engine: UnityEngine.UI.CanvasScaler, which holds how the canvas would scale to the screen.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public enum ScreenMatchMode
        {
            MatchWidthOrHeight,
            Expand,
            Shrink
        }

        public ScreenMatchMode screenMatchMode;
        public Vector2 referenceResolution = new Vector2(800f, 600f);
        public float matchWidthOrHeight;
    }
}
