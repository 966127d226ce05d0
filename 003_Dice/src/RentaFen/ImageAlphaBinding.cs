/*
 * Sets only the alpha of the Image color on this GameObject from a bound value, leaving red, green
 * and blue unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
	public class ImageAlphaBinding : PropertyBinding
    {
        Image imageComponent;

		protected override void Start()
		{
            imageComponent = GetComponent<Image>();
            if ( imageComponent == null ) Debug.LogWarning ("Binding has no text mesh pro component to operate on - will be ignored", this);

            base.Start();
		}

		protected override void ReceiveValue (System.Object val)
		{
            // Only a boxed float is applied; ints and doubles fail the type check and are ignored.
            if (val is float && imageComponent != null)
			{
                imageComponent.color = new Color(imageComponent.color.r, imageComponent.color.g, imageComponent.color.b, (float)val);
			}
		}
    }
}
