// Stands in for the Unity engine: UnityEngine.UI.Graphic and MaskableGraphic, UI elements that hold a colour and draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        // Nothing is drawn, so there is no mesh to rebuild.
        public void SetVerticesDirty()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
