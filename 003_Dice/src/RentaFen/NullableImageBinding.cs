using System;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
	/// <summary>
	/// Sets an image sprite (or texture) from a Sprite or Texture2D object bound
	/// to the viewmodel.
	/// </summary>
	[RequireComponent(typeof(Image))]
	public class NullableImageBinding : ImageBinding
	{
		protected override void ReceiveValue(System.Object val)
		{
			if (val == null)
			{
				// Clears the sprite outright instead of using the base class's transparent
				// placeholder.
				image.sprite = null;
			}
			else
			{
				base.ReceiveValue(val);
			}
		}
	}
}
