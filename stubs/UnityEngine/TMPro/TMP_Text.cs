// Stands in for the Unity engine's TextMesh Pro: the text components, which hold their text, colours and font material and draw nothing.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public string text { get; set; } = string.Empty;
        public Color32 faceColor { get; set; } = new Color32(255, 255, 255, 255);
        public Material fontMaterial { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
