/*
 * Switches this RectTransform between the portrait anchors it starts with and serialized landscape
 * anchors whenever a ScreenLayoutChangedEvent arrives. It clears sizeDelta so the rect exactly
 * fills the anchored area, and the handler registered in Start is removed in OnDestroy.
 */
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
	public class Dock : MonoBehaviour
	{
		[SerializeField]
		Vector2 _anchorMinLandscape;
		[SerializeField]
		Vector2 _anchorMaxLandscape;

		Vector2 _anchorMinPortrait;
		Vector2 _anchorMaxPortrait;

		private RectTransform _rectTransform;
		private bool _isLandscape;
		private IDomainEventHandler<ScreenLayoutChangedEvent> _layoutChangedHandler;

		void Start()
		{
			_rectTransform = GetComponent<RectTransform>();
			_anchorMinPortrait = _rectTransform.anchorMin;
			_anchorMaxPortrait = _rectTransform.anchorMax;

			_layoutChangedHandler = DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>( ( evt ) =>
			{
				Layout( evt.IsLandscape );
			} );
		}

		void OnDestroy()
		{
			DomainEvents.UnregisterDomainEventHandler( _layoutChangedHandler );
		}

		void Layout( bool isLandscape )
		{
			// _isLandscape starts as false, so a portrait event at startup changes nothing and
			// only an orientation change applies new anchors.
			if( _isLandscape != isLandscape )
			{
				_rectTransform.anchorMin = ( isLandscape ) ? _anchorMinLandscape : _anchorMinPortrait;
				_rectTransform.anchorMax = ( isLandscape ) ? _anchorMaxLandscape : _anchorMaxPortrait;
				_rectTransform.sizeDelta = Vector2.zero;
				_isLandscape = isLandscape;
			}
		}
	}
}
