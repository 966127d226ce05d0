/*
 * Scales the transform uniformly in X and Y by a serialized factor in landscape and restores the
 * scale captured at Start in portrait, following the ScreenManager's initial orientation and later
 * ScreenLayoutChangedEvents.
 */
using UnityEngine;

namespace Dice.Client
{
	public class LandscapeScale : MonoBehaviour
	{
		#region Serialized Fields

		[SerializeField] private float _landscapeScale;

		#endregion

		#region Fields

		private Vector3 _origScale;

		private bool _isLandscape;
		private TorneVik.Common.IDomainEventHandler<ScreenLayoutChangedEvent> _layoutChangedHandler;

		#endregion

		#region MonoBehaviour Methods

		private void Start ()
		{
			_origScale = transform.localScale;

			var sm = TorneVik.Common.CommonServiceFactory.GetService<ScreenManager>();
			ChangeScale(sm.IsLandscape);

			_layoutChangedHandler = TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>(evt => ChangeScale(evt.IsLandscape));
		}

		private void OnDestroy ()
		{
			TorneVik.Client.Services.DomainEvents.UnregisterDomainEventHandler(_layoutChangedHandler);
		}

		#endregion

		#region Helper Methods

		private void ChangeScale (bool isLandscape)
		{
			if (_isLandscape != isLandscape)
			{
				// Z is fixed at 1 in landscape; for example a factor of 0.8 gives (0.8, 0.8, 1)
				// whatever the original scale was.
				transform.localScale = isLandscape ? new Vector3(_landscapeScale, _landscapeScale, 1) : _origScale;
				_isLandscape = isLandscape;
			}
		}

		#endregion
	}
}
