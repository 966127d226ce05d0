/*
 * Swaps a LayoutElement's preferred height between a serialized landscape value and the height it
 * had at Start, applying the ScreenManager's current orientation first and then each
 * ScreenLayoutChangedEvent until the component is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dice.Client
{
	[RequireComponent(typeof(LayoutElement))]
	public class LandscapeLayoutHeight : MonoBehaviour
	{
		#region Serialized Fields

		[SerializeField] private float _landscapeHeight;

		#endregion

		#region Fields

		private float _origHeight;
		private bool _isLandscape;
		private LayoutElement _layoutElement;
		private TorneVik.Common.IDomainEventHandler<ScreenLayoutChangedEvent> _layoutChangedHandler;

		#endregion

		#region MonoBehaviour Methods

		private void Start ()
		{
			_layoutElement = GetComponent<LayoutElement>();
			// Captured before any change so portrait can restore the authored height.
			_origHeight = _layoutElement.preferredHeight;

			var sm = TorneVik.Common.CommonServiceFactory.GetService<ScreenManager>();
			ChangeHeight(sm.IsLandscape);

			_layoutChangedHandler = TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>(evt => ChangeHeight(evt.IsLandscape));
		}

		private void OnDestroy ()
		{
			TorneVik.Client.Services.DomainEvents.UnregisterDomainEventHandler(_layoutChangedHandler);
		}

		#endregion

		#region Helper Methods

		private void ChangeHeight (bool isLandscape)
		{
			// _isLandscape starts false, so an initial portrait state skips the assignment and
			// keeps the original height.
			if (_isLandscape != isLandscape)
			{
				_layoutElement.preferredHeight = isLandscape ? _landscapeHeight : _origHeight;
				_isLandscape = isLandscape;
			}
		}

		#endregion
	}
}
