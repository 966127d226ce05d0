/*
 * Applies the portrait or landscape offsetMin and offsetMax pair to this RectTransform, chosen by
 * ScreenManager's orientation. It runs at Start and on every ScreenLayoutChangedEvent, and the
 * handler is unregistered on destroy.
 */
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;

namespace Dice.Client
{
	public class OrientationSizer : MonoBehaviour
	{
		[SerializeField]
		private Vector2 _offsetMinPortrait;
		[SerializeField]
		private Vector2 _offsetMaxPortrait;
		[SerializeField]
		private Vector2 _offsetMinLandscape;
		[SerializeField]
		private Vector2 _offsetMaxLandscape;
		private IDomainEventHandler<ScreenLayoutChangedEvent> _layoutChangedHandler;
		

		private void Start()
		{
			UpdateSizeDelta();
			_layoutChangedHandler = DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>(evt =>
			{
				UpdateSizeDelta();
			});
		}

		private void OnDestroy()
		{
			DomainEvents.UnregisterDomainEventHandler(_layoutChangedHandler);
		}

		/// <summary>
		/// Writes the offsets on every call, even when the orientation is unchanged, so repeated
		/// events reapply the same values.
		/// </summary>
		private void UpdateSizeDelta()
		{
			if(CommonServiceFactory.GetService<ScreenManager>().IsLandscape)
			{
				GetComponent<RectTransform>().offsetMin = _offsetMinLandscape;
				GetComponent<RectTransform>().offsetMax = _offsetMaxLandscape;
				
			}
			else
			{
				GetComponent<RectTransform>().offsetMin = _offsetMinPortrait;
				GetComponent<RectTransform>().offsetMax = _offsetMaxPortrait;
			}
		}
	}
}
