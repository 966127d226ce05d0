/*
 * Sets only the alpha of a sibling TextMeshProUGUI's color from the bound value, keeping its red,
 * green and blue.
 */
using TMPro;
using UnityEngine;

namespace RentaFen
{
	public class TextMeshProAlphaBinding : PropertyBinding
	{
		private TextMeshProUGUI textComponent;

		protected override void Start()
		{
			textComponent = GetComponent<TextMeshProUGUI>();
			if (textComponent == null)
				Debug.LogWarning("Binding has no text mesh pro component to operate on - will be ignored", this);
			base.Start();
		}

		protected override void ReceiveValue(object val)
		{
			// Only a boxed float is used; an int, a double or a null is ignored, as is every value
			// when no text component was found.
			if (val is float && textComponent != null)
				textComponent.color = new Color(textComponent.color.r, textComponent.color.g, textComponent.color.b, (float)val);
		}
	}
}
