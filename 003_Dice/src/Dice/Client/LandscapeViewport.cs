/*
 * Switches the attached camera's viewport between the inspector landscape rect and the rect it had
 * at Start, following ScreenManager at Start and each ScreenLayoutChangedEvent.
 */
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
	[RequireComponent(typeof(Camera))]
	public class LandscapeViewport : MonoBehaviour
	{
		[SerializeField]
		private Rect _landscapeRect;

		private Rect _origRect;
		private Camera _camera;

		private bool _isLandscape = false;

		private void Start()
		{
			_camera = GetComponent<Camera>();
			_origRect = _camera.rect;

			ScreenManager screenManager = CommonServiceFactory.GetService<ScreenManager>();
			Layout(screenManager.IsLandscape);

			DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>(evt =>
			{
				Layout(evt.IsLandscape);
			});
		}

		private void Layout(bool isLandscape)
		{
			// _isLandscape starts false and _origRect is the current rect, so a portrait start
			// needs no write.
			if (_isLandscape != isLandscape)
			{
				_isLandscape = isLandscape;
				_camera.rect = isLandscape ? _landscapeRect : _origRect;
			}
		}
	}
}
