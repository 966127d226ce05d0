/*
 * Shows a paged overlay of vanity items opened on one focus item. Each SetData overload
 * immediately shows a single starting cell and hides the scroll rect at zero alpha. Once the view
 * is active and no longer transitioning, HandleDeferredLoading fills in the full list, finds the
 * focus index, raises the overlay-opened event, snaps to that page, then reveals the scroll rect
 * and hides the cell. Data set while inactive waits in _pendingData until HandleSegueComplete. The
 * page buttons raise page-change events for the snap handler to act on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RentaFen;

using UnityEngine;
using Dice.Client;
using TorneVik.Client.Services;
using TorneVik.Common;

public class VanityOverlayViewModel : ViewModel
{
	private List<VanityItem> _itemDatasToShow;

	private VanityItem _startingFocusItem;
	private int _startingFocusItemIndex;

    /// <summary>
    /// Holds data that arrived while inactive; HandleSegueComplete consumes it and clears it.
    /// </summary>
    private VanityOverlayData _pendingData;

	[SerializeField]
	private HorizontalPageSnapScrollRect _scrollRect;
	private CanvasGroup _scrollRectCanvasGroup;

	[SerializeField]
	private VanityCollectionCellViewModel _startingCell;

    protected virtual void OnLoaded()
    {
        // Register this view model as the primary service of its kind
        CommonServiceFactory.Register(this);

		// SetData uses this canvas group, so OnLoaded must run before any SetData call.
		_scrollRectCanvasGroup = _scrollRect.GetComponent<CanvasGroup>();

		DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>((ScreenLayoutChangedEvent evt) => 
		{
			if (this.IsActiveAndOnTopOfViewStack())
			{
				// Blink switches this object off, and a coroutine on the object itself would stop
				// at that point, so it runs on the application instead.
				MojoApplication.StartApplicationCoroutine(Blink());
			}
		});
    }

	private IEnumerator Blink()
	{
		this.gameObject.SetActive(false);
		yield return null;
		this.gameObject.SetActive(true);
	}

	public override void SetData(object data)
	{
		base.SetData(data);

		VanityOverlayData castedData = (VanityOverlayData)data;

		_startingFocusItemIndex = 0;
		this.StartingFocusItem = castedData.startingFocusItem;
		// Until the deferred load runs, the list holds only the focus item, matching the starting
		// cell.
		this.OverlayData = new List<VanityItem> { castedData.startingFocusItem };

		_startingCell.SetData(this.StartingFocusItem);
		_startingCell.gameObject.SetActive(true);
		_scrollRect.gameObject.SetActive(false);
		_scrollRectCanvasGroup.alpha = 0f;

		if (this.isActiveAndEnabled)
		{
			StartCoroutine(HandleDeferredLoading(castedData));
		}
		else
		{
            _pendingData = castedData;
		}
	}

    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();

        if (_pendingData != null)
        {
			StartCoroutine(HandleDeferredLoading(_pendingData));
            _pendingData = null;
        }
    }

	private IEnumerator HandleDeferredLoading(VanityOverlayData castedData)
	{
		// Waits out the view transition before swapping in the full list.
		yield return new WaitWhile(() => IsTransitioning);

		_scrollRect.gameObject.SetActive(true);

		yield return null;

		this.StartingFocusItem = castedData.startingFocusItem;
		this.OverlayData = castedData.itemsToShow;

		yield return null;

		// IndexOf returns -1 when the item is absent; the list overload passes a null focus item,
		// giving -1 unless the list contains a null.
		_startingFocusItemIndex = this.OverlayData.IndexOf(this.StartingFocusItem);

		DomainEvents.Raise(new VanityDetailsOverlayOpenedEvent() { pageOpened = _startingFocusItemIndex });

		yield return null;

		yield return null;

		// The page is snapped before alpha returns to 1, so the list appears already at the focus
		// item.
		_scrollRect.InstantlySnapToPage(_startingFocusItemIndex, true, false);
		_scrollRectCanvasGroup.alpha = 1f;
		// Hidden last, so it stays on screen until the scroll rect is visible.
		_startingCell.gameObject.SetActive(false);
	}

    public void SetData(VanityOverlayData data)
    {
        base.SetData(data);

        VanityOverlayData castedData = data;

        _startingFocusItemIndex = 0;
        this.StartingFocusItem = castedData.startingFocusItem;
        this.OverlayData = new List<VanityItem> { castedData.startingFocusItem };

        _startingCell.SetData(this.StartingFocusItem);
        _startingCell.gameObject.SetActive(true);
        _scrollRect.gameObject.SetActive(false);
        _scrollRectCanvasGroup.alpha = 0f;

        if (this.isActiveAndEnabled)
        {
            StartCoroutine(HandleDeferredLoading(castedData));
        }
        else
        {
            _pendingData = castedData;
        }
    }

    public void SetData(List<VanityItem> data)
    {
        // No focus item is given here, so startingFocusItem stays null.
        VanityOverlayData overlayData = new VanityOverlayData(data);
        base.SetData(overlayData);

        _startingFocusItemIndex = 0;
        this.StartingFocusItem = overlayData.startingFocusItem;
        this.OverlayData = new List<VanityItem> { overlayData.startingFocusItem };

        _startingCell.SetData(this.StartingFocusItem);
        _startingCell.gameObject.SetActive(true);
        _scrollRect.gameObject.SetActive(false);
        _scrollRectCanvasGroup.alpha = 0f;

        if (this.isActiveAndEnabled)
        {
            StartCoroutine(HandleDeferredLoading(overlayData));
        }
        else
        {
            _pendingData = overlayData;
        }
    }

	public List<VanityItem> OverlayData
	{
		get 
		{
			return _itemDatasToShow;
		}
		// Setters are private; every change goes through a SetData overload or the deferred load
		// and raises its property.
		private set 
		{
			_itemDatasToShow = value;
			RaisePropertyChanged("OverlayData", this.OverlayData);
		}
	}

	public VanityItem StartingFocusItem
	{
		get 
		{
			return _startingFocusItem;
		}
		private set
		{
			_startingFocusItem = value;
			RaisePropertyChanged("StartingFocusItem", this.StartingFocusItem);
		}
	}

	public int StartingFocusItemIndex
	{
		get 
		{
			return _startingFocusItemIndex;
		}
	}

	public void CloseDetailedView(object messageValue)
	{
		RootViewStack rootViewStack = CommonServiceFactory.GetService<RootViewStack>();
		// Pops only when this overlay is on top, so a call while another view covers it does
		// nothing.
		if (rootViewStack != null && rootViewStack.Current == CommonServiceFactory.GetService<VanityOverlayViewModel>())
		{
			CommonServiceFactory.GetService<RootViewStack>().Pop();
		}
	}

    public void NextOverlayPage()
    {
        VanityDetailsPageChangeEvent eventToRaise = new VanityDetailsPageChangeEvent();
        // Handled by VanityDetailPageSnapHandler, which moves to the next page.
        eventToRaise.scrolledPrevious = false;
        DomainEvents.Raise(eventToRaise);
    }

    public void PreviousOverlayPage()
    {
        VanityDetailsPageChangeEvent eventToRaise = new VanityDetailsPageChangeEvent();
        // Handled by VanityDetailPageSnapHandler, which moves to the previous page.
        eventToRaise.scrolledPrevious = true;
        DomainEvents.Raise(eventToRaise);
    }
}

[Serializable]
public class VanityOverlayData
{
	/// <summary>
	/// Carries the item list and the item to open on; a null focus item is allowed.
	/// </summary>
	public VanityItem startingFocusItem;
	public List<VanityItem> itemsToShow;

	public VanityOverlayData(List<VanityItem> itemsToShow, VanityItem startingFocusItem = null)
	{
		this.itemsToShow = itemsToShow;
		this.startingFocusItem = startingFocusItem;
	}
}
