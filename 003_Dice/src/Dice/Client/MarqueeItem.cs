/*
 * Makes each marquee entry draggable: on Start it registers with the nearest parent Marquee,
 * forwards drag deltas and drag ends to it, and unregisters on destroy. Click bindings on the same
 * object are switched off from drag start to drag end.
 */
using UnityEngine;
using UnityEngine.UI; // trigger message pipeline requires this namespace for using the EventSystem
using UnityEngine.EventSystems;
using RentaFen;

namespace Dice.Client
{
	public class MarqueeItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		private Marquee _marquee;
		private ClickBinding[] _siblingClickBindings;
		/// <summary>
		/// Filled on first use of RectTransform and reused afterwards.
		/// </summary>
		private RectTransform _rectTransform; // cached reference RectTransform

		private void Start()
		{
			_siblingClickBindings = GetComponents<ClickBinding>();
			_marquee = GetComponentInParent<Marquee>();
			_marquee.Add(this);
		}

		public RectTransform RectTransform
		{
			get
			{
				if (_rectTransform == null)
				{
					_rectTransform = GetComponent<RectTransform>();
				}

				return _rectTransform;
			}
		}

		public int MarqueeIndex { get; set; }

		// intercept drags/swipes, stop click binding so click binding doesn't fire adding at end of drag
		public void OnBeginDrag(PointerEventData eventData)
		{
			// Marks the event used so other handlers treat it as consumed.
			eventData.Use();

			for (int i = 0; i < _siblingClickBindings.Length; i++)
			{
				_siblingClickBindings[i].enabled = false;
			}
		}

		public void OnDrag(PointerEventData eventData)
		{
			_marquee.HandleDrag(this, eventData.delta);
			eventData.Use();
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			_marquee.HandleEndDrag(this);
			eventData.Use();

			for (int i = 0; i < _siblingClickBindings.Length; i++)
			{
				_siblingClickBindings[i].enabled = true;
			}
		}

		private void OnDestroy()
		{
			// If Start never ran there is no Marquee to tell.
			if (_marquee != null)
			{
				_marquee.Remove(this);
			}
		}
	}
}
