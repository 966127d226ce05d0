/*
 * Replaces the color of a sibling TextMeshProUGUI with the bound value, if that value is a Color
 * or a Color32.
 */
using TMPro;
using UnityEngine;

namespace RentaFen
{
	public class TextMeshProColorBinding : PropertyBinding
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
			// Values of any other type, and null, leave the color unchanged, as does a missing
			// text component.
			if (val is Color && textComponent != null)
				textComponent.color = (Color)val;
			else if (val is Color32 && textComponent != null)
				textComponent.color = (Color32)val;
		}
	}
}
