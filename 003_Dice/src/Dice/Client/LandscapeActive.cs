/*
 * Shows or hides its game object by screen orientation: on Start it reads the ScreenManager's
 * landscape flag, then follows each ScreenLayoutChangedEvent until OnDestroy unregisters the
 * handler.
 */
using UnityEngine;

namespace Dice.Client
{
	/// <summary>
	/// Activates this object only when in landscape mode.
	/// </summary>
	public class LandscapeActive : MonoBehaviour
	{
		#region Serialized Fields

		/// <summary>
		/// When true the object is active in landscape and inactive in portrait; when false the
		/// reverse.
		/// </summary>
		[SerializeField] private bool _isActiveInLandscape;

		#endregion

		#region Fields

		/// <summary>
		/// Null until the first call, so the first orientation always reaches SetActive.
		/// </summary>
		private bool? _isLandscape;
		private TorneVik.Common.IDomainEventHandler<ScreenLayoutChangedEvent> _layoutChangedHandler;

		#endregion

		#region MonoBehaviour Methods

		private void Start ()
		{
			ChangeActivation(TorneVik.Common.CommonServiceFactory.GetService<ScreenManager>().IsLandscape);

			_layoutChangedHandler = TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>(evt => ChangeActivation(evt.IsLandscape));
		}

		private void OnDestroy ()
		{
			TorneVik.Client.Services.DomainEvents.UnregisterDomainEventHandler(_layoutChangedHandler);
		}

		#endregion

		#region Helper Methods

		private void ChangeActivation (bool isLandscape)
		{
			if (_isLandscape == null || _isLandscape.Value != isLandscape)
			{
				gameObject.SetActive(isLandscape == _isActiveInLandscape);
				_isLandscape = isLandscape;
			}
		}

		#endregion
	}
}
