using System;
using System.Collections;
using UnityEngine;

namespace RentaFen
{
	/// <summary>
	/// Activates or deactivates its GameObject from the bound property. Where the object is a
	/// ViewModel with a Segue, it transitions in and out instead, unless segues are disabled.
	/// </summary>
	public class ActiveBinding : PropertyBinding
	{
		[Tooltip("Should the boolean value of the bound property be reversed, such that false means active and true means inactive?")]
		[SerializeField]
		protected bool _inverse;

		private bool _useSegues = true;

		/// <summary>
		/// True for true, a non-empty string or collection, or any other object; false for false,
		/// null or empty. _inverse flips the result.
		/// </summary>
		protected virtual bool ConvertValue(System.Object val)
		{
			bool setValue = false;

			if (val is bool)
			{
				setValue = (bool) val;
			}
			else if (val is String) // Strings are enumerable too, so they are tested first
			{
				setValue = !String.IsNullOrEmpty((string) val);
			}
			else if (val is IEnumerable)
			{
				setValue = ((IEnumerable) val).GetEnumerator().MoveNext();
			}
			else
			{
				setValue = val != null;
			}

			return _inverse ? !setValue : setValue;
		}

		protected override void ReceiveValue(System.Object val)
		{
			SetActiveState(ConvertValue(val));
		}

		/// <summary>
		/// Applies the bound property's current value again.
		/// </summary>
		public void ForceUpdate()
		{
			ReceiveValue(GetValue());
		}

		public void EnableSegues()
		{
			_useSegues = true;
		}

		public void DisableSegues()
		{
			_useSegues = false;
		}

		private void SetActiveState(bool active)
		{
			if (gameObject.activeSelf == active)
			{
				return;
			}

			var vm = GetComponent<ViewModel>();
			var segue = GetComponent<Segue>();
			// Segues run only where the object can be seen moving, i.e. under an active parent.
			if (_useSegues && vm != null && segue != null && (transform.parent == null || transform.parent.gameObject.activeInHierarchy))
			{
				if (active)
				{
					vm.Transition(segue);
				}
				else
				{
					vm.TransitionOut();
				}
			}
			else
			{
				gameObject.SetActive(active);
			}
		}
	}
}
