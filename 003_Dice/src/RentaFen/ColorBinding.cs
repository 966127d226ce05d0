using System;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
	/// <summary>
	/// Sets the color on an image (or other Graphic) from a bound Color.
	/// </summary>
	public class ColorBinding : PropertyBinding
	{
		Graphic graphic;

		protected override void Start()
		{
			// Looked up before base.Start, so it is already set if a first value arrives during
			// base.Start.
			graphic = GetComponent<Graphic>();
			if (graphic == null) Debug.LogWarning("Binding has no Graphic component to operate on - will be ignored", this);

			base.Start();
		}

		protected override void ReceiveValue (System.Object val)
		{
			// Values that are not a Color are ignored without a warning.
			if (val is Color && graphic != null)
			{
				graphic.color = (Color) val;
			}
		}
	}
}
