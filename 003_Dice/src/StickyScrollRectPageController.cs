using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(StickyScrollRect))]
public class StickyScrollRectPageController : MonoBehaviour {

		[SerializeField][Tooltip("Where the Page Indicator Prefabs will be spawned")]
		private RectTransform _pageIndicatorParent;
		[SerializeField][Tooltip("The prefab that will be spawned to represent a page and be a child of the Page Indicator Parent when instantiated")]
		private HorizontalPageIndicator _pageIndicatorPrefab;

		private StickyScrollRect _stickySnapScrollRect;
		private ScrollStickyElement _currentPageElement;
		private int _currentPageNumber = 0;
		private int _previousNumChildren;
		private bool _pageChanged;
		private List<HorizontalPageIndicator> _activeIndicators;
		private List<ScrollStickyElement> _pages = new List<ScrollStickyElement>();

		// Use this for initialization
		private void Start() {
				_stickySnapScrollRect = GetComponent<StickyScrollRect>();
				// Removing first keeps the listener from being registered twice.
				_stickySnapScrollRect.onStickyReached.RemoveListener(SetPage);
				_stickySnapScrollRect.onStickyReached.AddListener(SetPage);
				_activeIndicators = new List<HorizontalPageIndicator>();
		}

		// Update is called once per frame
		private void Update() {
				//Scale the current page indicator
				if (_pageChanged) {
						for (int i = 0; i < _activeIndicators.Count; i++) {
								_activeIndicators[i].IsPageActive = _currentPageNumber == i;
						}
						_pageChanged = false;
				}
				
				int numChildren = 0;
				// Rebuilt every frame in content order. SetPage maps a page to its index in this
				// list.
				_pages.Clear();
				// Defaults to the first child so the SetPage call after rebuilding the indicators
				// has an element to look for.
				if (_currentPageElement == null && _stickySnapScrollRect.content.childCount > 0) {
						_currentPageElement = _stickySnapScrollRect.content.GetChild(0).GetComponent<ScrollStickyElement>();
				}
				
				//For every child in the StrictScrollRect's content
				for (int childNum = 0; childNum < _stickySnapScrollRect.content.childCount; childNum++) {
						if (_stickySnapScrollRect.content.GetChild(childNum).gameObject.activeInHierarchy) {
								ScrollStickyElement scrollElement = _stickySnapScrollRect.content.GetChild(childNum).GetComponent<ScrollStickyElement>();
								if (scrollElement != null) {
										
										_pages.Add(_stickySnapScrollRect.content.GetChild(childNum).GetComponent<ScrollStickyElement>());
										numChildren++;
								}
						}
				}
				
				//If number of childen has changed
				if (numChildren != _previousNumChildren) {
						_previousNumChildren = 0;
						UpdateNumChildren();
				}
		}

		private void OnEnable() {
				// Resetting makes the next Update rebuild the indicators, unless no page is found.
				_previousNumChildren = 0;
		}

		//Destroy and respawn the page indicators and put them in the list of active indicators
		private void UpdateNumChildren() {
				// Recounted below as indicators are spawned, so Update compares against the number
				// actually handled.
				_previousNumChildren = 0;
				
				if (this._activeIndicators == null) {
						this._activeIndicators = new List<HorizontalPageIndicator>();
				}
				
				//Destroy all active indicators
				for (int i = 0; i < this._activeIndicators.Count; i++) {
						Destroy(this._activeIndicators[i].gameObject);
				}
				
				this._activeIndicators.Clear();
				
				if (this._pageIndicatorPrefab != null) {
						//Create _pageIndicators
						//Only create if more than 1 element in the scroll view
						if (_stickySnapScrollRect.content.childCount > 1) {
								for (int elementNum = 0; elementNum < _stickySnapScrollRect.content.childCount; elementNum++) {
										if (!_stickySnapScrollRect.content.GetChild(elementNum).gameObject.activeInHierarchy ||
												_stickySnapScrollRect.content.GetChild(elementNum).GetComponent<ScrollStickyElement>() == null) {
												continue;
										}
										
										_previousNumChildren++;
										GameObject newPageIndicator = Instantiate(_pageIndicatorPrefab.gameObject) as GameObject;
										newPageIndicator.transform.SetParent(_pageIndicatorParent, false);
										newPageIndicator.transform.localPosition = Vector3.zero;
										newPageIndicator.transform.localRotation = Quaternion.identity;
										newPageIndicator.transform.localScale = Vector3.one;
										
										HorizontalPageIndicator pageIndicator = newPageIndicator.GetComponent<HorizontalPageIndicator>();
										
										//Set active indicator to current page (content position)
										if (elementNum == Mathf.Abs(this._currentPageNumber)) {
												pageIndicator.IsPageActive = true;
										}
										
										if (pageIndicator != null) {
												this._activeIndicators.Add(pageIndicator);
										}
								}
						} else {
								//One child, no point in making an indicator
								_previousNumChildren = _stickySnapScrollRect.content.childCount;
						}

						// Reapplies the current page so the new indicators get their highlight on
						// the next Update.
						SetPage(_currentPageElement, _currentPageElement);
				}
		}

		/**
		 * Called as the delegate of StickyScrollRect's onStickyReached
		 */
		private void SetPage(ScrollStickyElement previous, ScrollStickyElement current) {
				// The match is by reference against _pages. An element that is not an active page
				// leaves the current page unchanged.
				if (this._activeIndicators != null) {
						for (int i = 0; i < this._pages.Count; i++) {
								if (current == _pages[i]) {
										this._currentPageNumber = i;
										//so indicator can be set in upcomming update and the proper element can be focused on when resizing
										this._currentPageElement = current;
										this._pageChanged = true;
										break;
								}
						}
				}
		}
}
