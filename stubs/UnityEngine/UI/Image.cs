// Stands in for the Unity engine: UnityEngine.UI.Image, RawImage and Text, which hold their sprite, texture or text and draw nothing.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public float fillAmount { get; set; } = 1f;

        // Sizes the rect to the sprite's pixels.
        public void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = sprite.rect.size;
            }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }

        // Sizes the rect to the texture's pixels.
        public void SetNativeSize()
        {
            if (texture != null)
            {
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
            }
        }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = string.Empty;
    }
}
