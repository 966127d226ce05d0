/*
 * Keeps the overlay's horizontal page-snap scroll rect in step with domain events. An
 * overlay-opened event jumps to the opened page, and a page-change event moves one page back or
 * forward. Each time the object is enabled, it also snaps to the overlay's StartingFocusItemIndex
 * after two frames.
 */
using System.Collections;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class VanityDetailPageSnapHandler : MonoBehaviour 
{
	[SerializeField]
	private HorizontalPageSnapScrollRect _pageSnapScrollRect;

	void Awake () 
	{
		// Falls back to a scroll rect on the same object when none is assigned; every handler
		// below skips its work if both are missing.
		if (_pageSnapScrollRect == null)
		{
			_pageSnapScrollRect = this.gameObject.GetComponent<HorizontalPageSnapScrollRect>();
		}

		DomainEvents.RegisterDomainEventHandler<VanityDetailsOverlayOpenedEvent>((VanityDetailsOverlayOpenedEvent evt) => 
		{
			if (_pageSnapScrollRect != null)
			{
				_pageSnapScrollRect.InstantlySnapToPage(evt.pageOpened, true, true);
			}
		});
		DomainEvents.RegisterDomainEventHandler<VanityDetailsPageChangeEvent>((VanityDetailsPageChangeEvent evt) => 
          {
			if (_pageSnapScrollRect != null)
			{
				// scrolledPrevious is true for the overlay's previous-page action and false for
				// next-page.
				if (evt.scrolledPrevious)
				{
					_pageSnapScrollRect.PreviousPage();
				}
				else
				{
					_pageSnapScrollRect.NextPage();
				}
			}
          });
	}

	void OnEnable()
	{
		StartCoroutine(SnapToStartPageDeferred());
	}

	private IEnumerator SnapToStartPageDeferred()
	{
		// The index is read only after two frames have ended, not during OnEnable itself.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		// ServiceExists is checked first so nothing is requested while no overlay is registered.
		if (CommonServiceFactory.ServiceExists<VanityOverlayViewModel>())
		{
			VanityOverlayViewModel overlayVM = CommonServiceFactory.GetService<VanityOverlayViewModel>();
			if (_pageSnapScrollRect != null && overlayVM != null)
			{
				_pageSnapScrollRect.InstantlySnapToPage(overlayVM.StartingFocusItemIndex, true, false);
			}
		}
	}
}
