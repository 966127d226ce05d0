/*
 * Scrolls the required ScrollRect back to the top whenever the bound property delivers a value,
 * then passes the value on to the base binding.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dice.Client
{
	[RequireComponent (typeof(ScrollRect))]
	public class ResetScrollOnPropertyChange : RentaFen.PropertyBinding
	{
		private ScrollRect _scrollRect;

		protected override void ReceiveValue(object val)
		{
			ResetScroll();
			base.ReceiveValue (val);
		}

		void ResetScroll()
		{
			if (_scrollRect == null)_scrollRect = GetComponent<ScrollRect>();
			if (_scrollRect.verticalNormalizedPosition < 0.99f || _scrollRect.verticalNormalizedPosition > 1.01f)
			{
				_scrollRect.verticalNormalizedPosition = 1;
			}
		}
	}
}
