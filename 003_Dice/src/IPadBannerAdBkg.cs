/*
 * Deactivates its game object on Start and again on every AdsAvailabilityChangedEvent, through a
 * handler registered once in Start.
 */
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class IpadBannerAdBkg:MonoBehaviour
{
	#region Unity

	void Start ()
	{
		DomainEvents.RegisterDomainEventHandler<Dice.Client.AdsAvailabilityChangedEvent>(e=>UpdateActivation());
		// Called right after registering so the state is set without waiting for the first event.
		UpdateActivation();
	}

	#endregion

	#region Private Methods

	private void UpdateActivation ()
	{
		var actv = false;
		gameObject.SetActive(actv);
		if(actv){
			var rt = GetComponent<RectTransform>();
			var tmp = rt.sizeDelta;
			var canvas = CommonServiceFactory.GetService<RootCanvasInfoService>().RootCanvas;
			var scale = GetComponentInParent<Canvas>().GetComponent<RectTransform>().rect.height / canvas.GetComponent<RectTransform>().rect.height;
			tmp.y = 120f * scale;
			rt.sizeDelta = tmp;
		}
	}

	#endregion
}
