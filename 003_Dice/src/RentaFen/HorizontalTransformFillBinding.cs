/*
 * Shows a bound fraction as a fill by moving one horizontal anchor of the RectTransform; null
 * reads as 0 and values below minValue are raised to it.
 */
using UnityEngine;
using System;


namespace RentaFen
{
	[RequireComponent(typeof(RectTransform))]
	public class HorizontalTransformFillBinding : PropertyBinding {

		[SerializeField]
		private bool fillLeftToRight = true;
		[SerializeField]
		private float minValue;
		private RectTransform rectTransform;

		protected override void Start(){
			rectTransform = GetComponent<RectTransform>();
			base.Start ();
		}
		protected override void ReceiveValue(object val)
		{
			var howMuchFilled = val == null ? 0f : Convert.ToSingle(val);
			if (howMuchFilled < minValue) {
				howMuchFilled = minValue;
			}

			if (fillLeftToRight) {
				rectTransform.anchorMax = new Vector2(howMuchFilled, rectTransform.anchorMax.y);
			}
			else{
				// Right-to-left fill moves the left anchor instead; for example 0.3 sets
				// anchorMin.x to 0.7.
				rectTransform.anchorMin = new Vector2(1 - howMuchFilled, rectTransform.anchorMin.y);
			}
		}
	}
}
