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
		

		private void Start()
		{
			UpdateSizeDelta();
			DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>(evt =>
			{
				UpdateSizeDelta();
			});
		}

		/// <summary>
		/// Offsets are measured from the anchors. They are reapplied at Start and on every layout
		/// event, so offsets set elsewhere are overwritten.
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
