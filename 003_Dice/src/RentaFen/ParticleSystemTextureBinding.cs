using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
	/// <summary>
	/// Sets on particle system renderer a texture prop from a Sprite or Texture2D object bound to the viewmodel.
	/// </summary>
	[RequireComponent(typeof(Renderer))]
	public class ParticleSystemTextureBinding : PropertyBinding
	{
		/// <summary>
		/// Replaced in Start with the Renderer on this same object.
		/// </summary>
		public Renderer _renderer;

		/// <summary>
		/// Hides renderer if no sprite for particle system
		/// </summary>
		Texture2D texture;

		protected override void Start()
		{
			_renderer = GetComponent<Renderer>();
			base.Start();
		}

		protected override void ReceiveValue(System.Object val)
		{
			// A Sprite contributes its whole texture, not just the sprite's rect within it.
			Sprite sprite = val as Sprite;
			if (sprite == null)
			{
				texture = val as Texture2D;

			}
			else
			{
				texture = sprite.texture;

			}

			if (texture != null)
			{
				_renderer.enabled = true;
				// Reading material gives this renderer its own material instance.
				_renderer.material.mainTexture = texture;
			}
			else
			{
				// Null, or any value that is not a Sprite or Texture2D, hides the renderer.
				_renderer.enabled = false;
			}
			
		}
	}
}
