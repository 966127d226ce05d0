/*
 * Listens for scroll-to-page events and snaps the required page-snapping scroll rect to the
 * matching page, shifted by pageOffset.
 */
using UnityEngine;
using TorneVik.Client.Services;

[RequireComponent(typeof(HorizontalPageSnapScrollRect))]
public class FTUESlidePageHandler : MonoBehaviour 
{
	[SerializeField] private int pageOffset;
	private HorizontalPageSnapScrollRect _pageSnapScrollRect;

	void Start()
	{
		_pageSnapScrollRect = GetComponent<HorizontalPageSnapScrollRect>();
		DomainEvents.RegisterDomainEventHandler<FTUEScrollToPageEvent>(ScrollToPage);
	}

	public void ScrollToPage(FTUEScrollToPageEvent scrollPageChangeEvent)
	{
		if (scrollPageChangeEvent != null)
		{
			// The page is offset and then negated. For example, pageScrolledTo 3 with pageOffset 1
			// snaps to page -2.
			_pageSnapScrollRect.SnapToPage((-1 * (scrollPageChangeEvent.pageScrolledTo - pageOffset)), true);
		}
	}
}
