using System;
using System.Collections;
using UnityEngine;

namespace RentaFen
{
	/// <summary>
	/// Enables or disables the sorting order override of the Canvas this GameObject holds, based on the bound value.
	/// </summary>
	[RequireComponent(typeof(Canvas))]
	public class OverrideSortOrderBinding : PropertyBinding
	{
		[Tooltip("Should the boolean value of the bound property be reversed, such that false means active and true means inactive?")]
		[SerializeField]
		protected bool _inverse;

		[Tooltip("When the binding activates the overriding of sorting order, should a delay occur before the change?")]
		[SerializeField]
		private float _activateDelaySeconds;

		[Tooltip("When the binding deactivates the overriding of sorting order, should a delay occur before the change?")]
		[SerializeField]
		private float _deactivateDelaySeconds;

		protected ViewModel _targetViewModel;

		/// <summary>
		/// The previous activation state, used to avoid repetitive activations of the time-delayed coroutine when the value has ostensibly has not changed.
		/// </summary>
		protected bool? _previousValue;

		/// <summary>
		/// Converts the received value to a boolean value based on the type, and taking into account the inverse option.
		/// </summary>
		/// <param name="val"></param>
		protected virtual bool ConvertValue(System.Object val)
		{
			bool setValue = false;

			if (val != null)
			{
				if (val is bool || val is Boolean)
				{
					setValue = (bool) val;
				}
				else if (val is String) // Strings are technically enumerable, so have to do it first
				{
					setValue = !String.IsNullOrEmpty((string) val);
				}
				else if (val is IEnumerable)
				{
					foreach (var obj in (IEnumerable) val) // Doesn't enumerate through the collection, just tests if there is at least one item
					{
						setValue = true;
						break;
					}
				}
				else // Some object was given, so false is the wrong result
				{
					setValue = true;
				}
			}
			else // Null value given
			{
				setValue = false;
			}

			if (_inverse)
			{
				setValue = !setValue;
			}

			return setValue;
		}

		protected override void ReceiveValue(System.Object val)
		{
			DoOverrideSortOrderUpdate(ConvertValue(val));
		}

		private void DoOverrideSortOrderUpdate(bool newActiveState)
		{
			// Handle the potential scenario in which the value of activation toggles repeatedly quickly, incurring a delayed coroutine each time,
			// yet has an end state which has not actually changed.
			var pass = !_previousValue.HasValue || (_previousValue.HasValue && _previousValue.Value != newActiveState);
			// Records the requested state at request time, before any delay has elapsed.
			_previousValue = newActiveState;

			if (pass)
			{
				// First condition is used when ActivateDelaySeconds is setup, skips otherwise.
				// Second condition is used when DeactivateDelaySeconds is setup, skips otherwise.
				if (_activateDelaySeconds > 0.0f && newActiveState)
				{
					// Runs on MojoApplication.Instance, so the delay keeps going even if this
					// object is deactivated meanwhile.
					MojoApplication.Instance.StartCoroutine(ChangeOverrideSortOrderDeferred(newActiveState, _activateDelaySeconds));
				}
				else if (_deactivateDelaySeconds > 0.0f && !newActiveState)
				{
					MojoApplication.Instance.StartCoroutine(ChangeOverrideSortOrderDeferred(newActiveState, _deactivateDelaySeconds));
				}
				else // Change the override sort order now
				{
					ChangeOverrideSortOrder(newActiveState);
				}
			}
		}

		/// <summary>
		/// Deferred override sort order change with a time delay.
		/// </summary>
		/// <param name="newState"></param>
		/// <param name="seconds"></param>
		private IEnumerator ChangeOverrideSortOrderDeferred(bool newState, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (_previousValue == newState)
			{
				ChangeOverrideSortOrder(newState);
			}
		}

		private void ChangeOverrideSortOrder(bool newActiveState)
		{
			GetComponent<Canvas>().overrideSorting = newActiveState;
		}
	}
}
