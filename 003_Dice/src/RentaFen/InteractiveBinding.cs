/*
 * Sets interactable on this GameObject's Selectable from a bound bool, optionally inverted.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
	/// <summary>
	/// Enables or disables the Selectable this GameObject holds, based on the bound value.
	/// </summary>
	public class InteractiveBinding : PropertyBinding
	{
		[Tooltip("Should the boolean value of the bound property be reversed, such that false means active and true means inactive?")]
		public bool inverse;
		protected override void Start()
		{
			base.Start();
		}

		protected override void ReceiveValue(object val)
		{
			// Looked up on every value rather than cached, so a Selectable added later is still
			// found.
			Selectable selectable = GetComponent<Selectable>();

			if (selectable == null)
			{
				Debug.LogWarning("InteractiveBinding is attached to an object that does not have a Selectable component on it to bind with", this);
				return;
			}

			// The value must be a boxed bool; unboxing null or any other type throws.
			bool setValue = (bool)val;

			if (inverse)
			{
				setValue = !setValue;
			}

			selectable.interactable = setValue;
		}
	}
}
