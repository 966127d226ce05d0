/*
 * Sets the RectTransform height to the bound value times scaleFactor plus fixedPadding, keeping
 * the width. For example, 40 with scale 2 and padding 10 gives 90.
 */
using System;
using UnityEngine;

namespace RentaFen
{
	/// <summary>
	/// Sets the height value from a ViewModel's bound property.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class HeightBinding : PropertyBinding
	{

		RectTransform xform;
		public float fixedPadding = 0;
		public float scaleFactor = 1;
		protected override void Start ()
		{
			xform = GetComponent<RectTransform>();
			base.Start();
		}

		protected override void ReceiveValue (System.Object val)
		{
			// Any convertible value works here, such as an int, a double or a numeric string.
			float setValue = Convert.ToSingle(val);

			xform.sizeDelta = new Vector2(xform.sizeDelta.x, ((setValue * scaleFactor) + fixedPadding));
		}
	}
}
