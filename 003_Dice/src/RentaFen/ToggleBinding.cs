/*
 * Two-way binding for a Toggle. The bound value sets isOn, and the toggle's state is sent back on
 * click, submit, deselect and commit.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RentaFen
{
	[RequireComponent(typeof(Toggle))]
	public class ToggleBinding : PropertyBinding, IPointerClickHandler, ISubmitHandler, IDeselectHandler
	{
		private Toggle toggle;

		public bool deselectOnTap = true;

		protected override void Start() {
			toggle = GetComponent<Toggle>();
			base.Start();
		}

		protected override void ReceiveValue(object val) {
			// Convert.ToBoolean maps a nonzero number to true and the string "True" to true. Null
			// counts as false.
			var modifiedVal = val == null ? false : Convert.ToBoolean(val);
			toggle.isOn = modifiedVal;
		}

		public override void CommitChanges()
		{
			base.CommitChanges();

			// Reuses the submit path. It ignores its event data, so null is fine.
			OnSubmit(null);
		}

		public void OnSubmit(BaseEventData eventData)
		{
			//Apply!
			SendValue(toggle.isOn);
		}

		public void OnDeselect(BaseEventData eventData)
		{
			//Apply!
			SendValue(toggle.isOn);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			// When deselectOnTap is false, a tap forces the toggle on, so tapping cannot switch it
			// off here.
			if (!deselectOnTap)
				toggle.isOn = true;

			SendValue(toggle.isOn);
		}
	}
}
