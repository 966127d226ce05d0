using System.Collections.Generic;
using UnityEngine;
using Dice.Client;
using TorneVik.Common;

/// <summary>
/// Builds one indicator per active child of the sibling snap scroll rect's content and lights the
/// one that matches the current page.
/// </summary>
[RequireComponent(typeof (HorizontalPageSnapScrollRect))]
public class HorizontalPageIndicatorController : MonoBehaviour {


	/// <summary>
	/// Where the Page Indicator Prefabs will be spawned.
	/// </summary>
	[SerializeField]
	[Tooltip("Where the Page Indicator Prefabs will be spawned")]
	private RectTransform _pageIndicatorParent;

	/// <summary>
	/// The prefab that will be spawned to represent a page and be a child of the Page Indicator Parent when instantiated.
	/// This object needs to have a HorizontalPaginationIndcator component on there to properly register.
	/// </summary>
	[SerializeField]
	[Tooltip("The prefab that will be spawned to represent a page and be a child of the Page Indicator Parent when instantiated")]
	private HorizontalPageIndicator _pageIndicatorPrefab;

	/// <summary>
	/// This is added to the indicator index before it is compared with the page. With the default
	/// of 1, indicator 0 lights for page 1.
	/// </summary>
	[SerializeField]
	private int pageIndicatorOffset = 1;

	/// <summary>
	/// When set, indicators are lit from the end of the list instead of the start.
	/// </summary>
	[SerializeField]
	private bool inverse;

	private HorizontalPageSnapScrollRect _pageSnapScrollRect;
	private int _previousNumChildren;
	private List<HorizontalPageIndicator> _activeIndicators;

	#region Unity

	/// <summary>
	/// Sets up initial references.
	/// </summary>
	void Start () {
		_pageSnapScrollRect = GetComponent<HorizontalPageSnapScrollRect>();
		// Unsubscribing first means SetPage is registered at most once from here.
		_pageSnapScrollRect.OnPageChange -= SetPage;
		_pageSnapScrollRect.OnPageChange += SetPage;
		_activeIndicators = new List<HorizontalPageIndicator>();
	}

	/// <summary>
	/// Per frame, checks if the number of children has changed. If so it updates the number of children accordingly.
	/// </summary>
	void Update () {
		// Only active children count, so hidden pages get no indicator. Any change in the count
		// rebuilds every indicator.
		int activeCount = 0;
		for(int i = 0; i < _pageSnapScrollRect.content.childCount; i++){
			if (_pageSnapScrollRect.content.GetChild(i).gameObject.activeInHierarchy){
				activeCount++;
			}
		}
		if (activeCount != _previousNumChildren) {
			_previousNumChildren = 0;
			UpdateNumChildren();
		}
	}

	/// <summary>
	/// Resets previous num children to 0 to register a number of children change. This needs to be called OnEnable of the controller to refresh the pagination indicators.
	/// </summary>
	void OnEnable () {
		// Zero makes the next Update see a change and rebuild, unless no child is active.
		_previousNumChildren = 0;
	}

	#endregion

	#region Pages

	/// <summary>
	/// Updates the pagebindings when the pageSnapController fires off its event. Keeps the relationship between the page and the bindings it has.
	/// Destroys old indicators and clears the active indicator list, then repopulates it based on the number of active objects. 
	/// </summary>
	private void UpdateNumChildren () {
		_previousNumChildren = 0;
		
		if(_activeIndicators == null) _activeIndicators = new List<HorizontalPageIndicator>();
		
		// Every old indicator is destroyed before rebuilding, so stale dots never stay in the
		// list.
		for (int i = 0; i < _activeIndicators.Count; i++){
			Destroy(_activeIndicators[i].gameObject);
		}
		_activeIndicators.Clear();
		if (_pageIndicatorPrefab != null) {
			//Do not generate an indicator if it would just be for one page.
			if (_pageSnapScrollRect.content.childCount > 1)
			{
				for (int i = 0; i < _pageSnapScrollRect.content.childCount; i++) {
					if (!_pageSnapScrollRect.content.GetChild(i).gameObject.activeInHierarchy){
						continue;
					}
					_previousNumChildren++;
					var newIndicator = Instantiate(_pageIndicatorPrefab.gameObject) as GameObject;
					newIndicator.transform.SetParent(_pageIndicatorParent, false);
					newIndicator.transform.localPosition = Vector3.zero;
					newIndicator.transform.localRotation = Quaternion.identity;
					newIndicator.transform.localScale = Vector3.one;
					
					HorizontalPageIndicator pageIndicator = newIndicator.GetComponent<HorizontalPageIndicator>();
					
					// Pages can be reported as negative numbers, so the absolute value plus the
					// offset is matched against the child index.
					if (i == Mathf.Abs(_pageSnapScrollRect.CurrentPage) + pageIndicatorOffset){
						pageIndicator.IsPageActive = true;
					}
					if (pageIndicator != null) {
						_activeIndicators.Add(pageIndicator);
					}
				}
			}
			else
			{
				// With at most one child, storing the count lets Update see no change on later
				// frames while all children are active, so no dots are built.
				_previousNumChildren = _pageSnapScrollRect.content.childCount;
			}
			// Reapplies the current page so the highlight matches the new set of indicators.
			SetPage(_pageSnapScrollRect.CurrentPage);
		}
	}

	/// <summary>
	/// Sets the pages indicator to be active if it's page matches the parameter given.
	/// </summary>
	/// <param name="page">Page to be set as the current active page</param>
	private void SetPage (int page) {
		if (_activeIndicators != null) {
			for (int i = 0; i < _activeIndicators.Count; i++) {
				if(inverse){
					if(page == i + pageIndicatorOffset){
						// In inverse mode the mirrored slot Count - 1 - i is lit. With 4
						// indicators and offset 1, page 1 lights the last one.
						_activeIndicators[_activeIndicators.Count - 1 - i].IsPageActive = true;
					} else {
						_activeIndicators[_activeIndicators.Count - 1 - i].IsPageActive = false;
					}
				} else {
					_activeIndicators[i].IsPageActive = page == i + pageIndicatorOffset;
				}
			}
		}
	}
	#endregion
}
