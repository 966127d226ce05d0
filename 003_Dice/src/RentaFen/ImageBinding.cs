using System;
using Dice.Client;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
	/// <summary>
	/// Sets an image sprite (or texture) from a Sprite or Texture2D object bound in the viewmodel.
	/// </summary>
	[RequireComponent(typeof(Image))]
	public class ImageBinding : PropertyBinding
	{
		protected Image image;

		[Tooltip("When the image is updated, set it to native size.")]
		public bool setToNativeSize = false;

        public Vector4 slicedBorders = Vector4.zero;

		protected override void Start()
		{
			image = GetComponent<Image>();
			base.Start();
		}

        /// <summary>
        /// Built lazily on the first null value, then reused by this binding.
        /// </summary>
        private Sprite nullSprite; // Will use this as a small clear 8x8 sprite in case image is null - allows us to do something as simple as set an image to null and have it disappear

        protected override void ReceiveValue(System.Object val)
        {
            if (val == null)
            {
                if (nullSprite == null)
                {
                    // Create a new texture without mipmaps because mipmapping slows down small surface areas
                    Texture2D texture = new Texture2D(8, 8, TextureFormat.ARGB32, false, true);
                    Color[] clearPixels = new Color[8 * 8];
                    // White with zero alpha, so the image draws nothing while keeping a sprite.
                    for (int i = 0; i < clearPixels.Length; i++) clearPixels[i] = new Color(1f, 1f, 1f, 0f);
                    texture.SetPixels(clearPixels);
                    texture.Apply();
                    nullSprite = TextureManager.BuildSprite(texture, Vector4.zero);
                }

                // Null then goes through the same path as any sprite, including slicing and native
                // size.
                val = nullSprite;
            }

            Sprite sprite = val as Sprite;
            
            if (sprite != null)
            {
                // Rebuilds the sprite over the whole texture with the borders, pivot at the centre
                // and 100 pixels per unit. The incoming sprite object is destroyed.
                if (slicedBorders != Vector4.zero)
                {
                    Rect rect = new Rect(0f, 0f, sprite.texture.width, sprite.texture.height);
                    Sprite slicedSprite = Sprite.Create(sprite.texture, rect, new Vector2(0.5f, 0.5f), 100, 0, SpriteMeshType.FullRect, slicedBorders);
                    GameObject.Destroy(sprite);
                    sprite = slicedSprite;
                    image.sprite = sprite;
                }
                else
                {
                    image.sprite = sprite;
                }
            }
            else
            {
                // Values that are neither a Sprite nor a Texture2D leave the current sprite
                // unchanged.
                Texture2D texture = val as Texture2D;
                if (texture != null)
                {
                    // slicedBorders is passed even when zero, which means no border.
                    sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f, 0, SpriteMeshType.FullRect, slicedBorders);
                    image.sprite = sprite;
                }
            }

            if (slicedBorders != Vector4.zero) // Can't do this until after it has been assigned, because if it's null then the change to the image Type will have no affect - its sprite will be discarded and replaced with "null"
            {
                image.type = Image.Type.Sliced;
            }

            // Runs after the sprite is assigned, because native size comes from the sprite.
            if (setToNativeSize)
			{
				image.SetNativeSize();
			}
		}
	}
}
