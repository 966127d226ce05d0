// Stands in for the Unity engine: UnityEngine.Canvas, CanvasGroup and CanvasRenderer, which draw nothing.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }

        /// <summary>
        /// Does nothing here. In Unity it runs pending canvas layout and geometry updates.
        /// </summary>
        public static void ForceUpdateCanvases()
        {
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class CanvasRenderer : Component
    {
    }
}
