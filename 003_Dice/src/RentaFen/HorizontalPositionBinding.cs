/*
 * Sets the transform's local X from the bound value converted to float, with null as 0, keeping Y
 * and Z.
 */
using System;
using UnityEngine;
namespace RentaFen
{
	public class HorizontalPositionBinding : PropertyBinding {

		protected override void ReceiveValue(object val)
		{
			var pos = val == null ? 0f : Convert.ToSingle(val);
			
			transform.localPosition = new Vector3(pos, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
