using System;
using System.Collections;
using UnityEngine;

namespace RentaFen
{
	/// <summary>
	/// Sets the height value from a ViewModel's bound property.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class LerpRectTransformHeightExpansionBinding : PropertyBinding
	{
		public float contractedHeight;
		public float expandedHeight;
		/// <summary>
		/// Seconds for a full transition. Zero makes the change happen in one frame, because timer
		/// goes to infinity and Lerp clamps it.
		/// </summary>
		public float sequeTime;

		private RectTransform _rectTransform;
		/// <summary>
		/// The last received state, kept even while inactive so that Start and OnDisable can snap
		/// to it.
		/// </summary>
		private bool _isExpanded;
		private bool _isTransitioning;

		protected override void Start()
		{
			_rectTransform = GetComponent<RectTransform>();

			// Handles the initial start of the scene correctly, in the event the the state is "closed" (contracted)
			if (_isExpanded)
			{
				// Required in case the gameObject is enabled at start and if the value is the expanded state
				_rectTransform.sizeDelta = new Vector2(_rectTransform.sizeDelta.x, expandedHeight);
			}
			else
			{
				// Required in case the gameObject is disabled at start or if the value is the contracted state
				_rectTransform.sizeDelta = new Vector2(_rectTransform.sizeDelta.x, contractedHeight);
			}

			base.Start();
		}

		protected override void ReceiveValue(System.Object val)
		{
			bool isExpanded = Convert.ToBoolean(val);

			// Tracking of the state this binding should be in,
			// used in the situation in which the binding is disabled
			// and will be received on re-enabling the gameObject
			_isExpanded = isExpanded;

			// This allows instant interrupting of a previous Lerp (if still running) in which the toggling from expanded/contracted is fired multiple times in quick succession.
			// This can be a scenario in which the contracting of the height is held back with a delay, but the new expanded state gets there first.
			// If the state is not accounted for, then a component stuck in the middle will result.
			if (_isTransitioning)
			{
				// Stops every coroutine on this component, not just the lerp.
				StopAllCoroutines();
				_isTransitioning = false;
			}

			// Do not lerp if the binding receives a value before the gameObject has been enabled
			if (!_isTransitioning && gameObject.activeInHierarchy)
			{
				StartCoroutine(LerpHeight());
			}
		}

		/// <summary>
		/// Lerps the height of the rectTransform to the specified height state forward in expanded or backwards in contracted.
		/// </summary>
		protected IEnumerator LerpHeight()
		{
			_isTransitioning = true;

			float timer = 0.0f;
			// Timer runs from 0 to 1 across sequeTime. With 0.5 seconds at 60 fps, that is about
			// 30 frames.
			while (timer < 1.0f)
			{
				timer += Time.deltaTime / sequeTime;

				if (_isExpanded)
				{
					// Mathf.Lerp clamps t, so the last step lands exactly on the target height
					// even if timer passes 1.
					_rectTransform.sizeDelta = new Vector2(_rectTransform.sizeDelta.x, Mathf.Lerp(contractedHeight, expandedHeight, timer));
				}
				else
				{
					_rectTransform.sizeDelta = new Vector2(_rectTransform.sizeDelta.x, Mathf.Lerp(expandedHeight, contractedHeight, timer));
				}

				yield return null;
			}

			// Reached only when the lerp completes. StopAllCoroutines or deactivation skips it, so
			// those paths reset the flag themselves.
			_isTransitioning = false;
		}

		/// <summary>
		/// This is required to handle edge cases in which the ViewModel in which the binding resides
		/// is disabled, and the binding receives a value, but the complete state is never achieved because the Coroutine that is running gets cancelled.
		/// </summary>
		protected void OnDisable()
		{
			// Null if the object is disabled before Start has run.
			if (_rectTransform != null)
			{
				if (_isExpanded)
				{
					_rectTransform.sizeDelta = new Vector2(_rectTransform.sizeDelta.x, expandedHeight);
				}
				else
				{
					_rectTransform.sizeDelta = new Vector2(_rectTransform.sizeDelta.x, contractedHeight);
				}
			}
		}
	}
}
