/*
 * Extends ScrollRect into a horizontal pager where signed page p sits at content X = p * pageWidth
 * + pageWidth / 2, and LateUpdate snaps to the nearest page once a drag or fling slows below
 * minSpeed. Update keeps the active page count and page widths in step with the content and turns
 * input off at one page or fewer. SnapToPage animates through a coroutine, InstantlySnapToPage
 * jumps using the negated formula, and an optional marquee coroutine advances pages on a timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Dice.Client;
using TorneVik.Common;

public class HorizontalPageSnapScrollRect : ScrollRect {
	/// <summary>
	/// Width of one page in content units; overwritten from _scaleWidthToRect when
	/// _fullComponentWidthScrolling is on.
	/// </summary>
	public float pageWidth;
	/// <summary>
	/// Speed of the content's X, in units per second, at or below which a released drag snaps to a
	/// page.
	/// </summary>
	public float minSpeed;
	/// <summary>
	/// Seconds a SnapToPage animation takes; for example 0.25 at 60 frames per second covers about
	/// 15 frames.
	/// </summary>
	public float snapTransitionDuration;
	[SerializeField]
	private bool _resetPageOnDisable, _absoluteValuePageChange = true;
	public bool resetPageOnEnable;
	public float resetOnEnableDelay;
	[SerializeField]
	private bool _fullComponentWidthScrolling;
	[SerializeField]
	private RectTransform _scaleWidthToRect;
	[SerializeField]
	private bool _hardSetContentPositionOnEnable;
	[SerializeField]
	private bool _disableScrollRect;
	[SerializeField]
	private bool _updateIndicatorsEarly;
	[SerializeField]
	private bool _scalePagesOnEnableDelay;
	[SerializeField]
	private bool _enableMarqueeAutoScroll;
	[SerializeField]
	private int _marqueeAutoScrollStartPage;
	[SerializeField]
	private int _marqueeAutoScrollEndPage;
	[SerializeField]
	private float _marqueeAutoScrollInterval = 10f;
	[SerializeField]
	private bool _marqueeAutoScrollInverse;
	[SerializeField]
	private bool _marqueeAllowChildControl;
	[SerializeField]
	private bool _overrideDefaultStartPage;
	[SerializeField]
	private int _defaultStartPage;
	[SerializeField]
	private bool _simpleNextAndPreviousPage;
	[SerializeField]
	private bool _inverseNextAndPreviousPage;


	/// <summary>
	/// Cached count of active children of content; zero forces Update to recount, and the value
	/// bounds page numbers in the snaps.
	/// </summary>
	int _previousNumChildren = 0;
	float _contentMovementSpeed;
	float _previousContentPosition;
	float _currentDistance;
	/// <summary>
	/// Starts false and is cleared by OnEndDrag and OnScroll; LateUpdate sets it after snapping, so
	/// each release produces one snap.
	/// </summary>
	bool _hasSnappedPosition;
	bool _isSnapping;
	int _snapToPage;
	int _currentPage;
	Coroutine snapRoutine;
	Coroutine _marqueeScrollRoutine;
	bool _hasFinishedInitialization;

	public int CurrentPage{
		get{
			return _currentPage;
		}
	}

	#region Delegate Events

	public delegate void OnPageChangeAction (int page);

	/// <summary>
	/// Raised with Mathf.Abs of the page when _absoluteValuePageChange is true, otherwise with the
	/// signed page.
	/// </summary>
	public event OnPageChangeAction OnPageChange;

	public delegate void OnBeginDragAction (PointerEventData eventData);

	public event OnBeginDragAction OnBeginDragEvent;

	public delegate void OnDragAction (PointerEventData eventData);

	public event OnDragAction OnDragEvent;

	public delegate void OnEndDragAction (PointerEventData eventData);

	public event OnEndDragAction OnEndDragEvent;

	public delegate void OnScrollAction (PointerEventData eventData);

	public event OnScrollAction OnScrollEvent;

	#endregion


	/// <summary>
	/// Called on the first frame the object is active, forcing the page bindings and the previous contentposition to update.
	/// </summary>
	protected override void Start(){ 
		base.Start();
		if (!Application.isPlaying) return;
		if (!_hasFinishedInitialization){
			_hasFinishedInitialization = true;
		}
		if (content != null) {
			// Seeds the previous X so the first LateUpdate speed is measured against the real
			// starting position.
			_previousContentPosition = content.anchoredPosition.x;
		}
		if (_fullComponentWidthScrolling && _scaleWidthToRect != null){
			pageWidth = _scaleWidthToRect.rect.width;
		}
	}

	IEnumerator DelayToPageSnap(int page, float delay){
		yield return new WaitForSeconds(delay);
		SnapToPage(page);
	}

	/// <summary>
	/// Gets components to be used, refreshes old UI, and in the event of page resets or event refreshes, will invoke functionality.
	/// </summary>
	protected override void OnEnable(){
		base.OnEnable();
		if (!Application.isPlaying) return;
		// Zeroing the count makes Update recount pages and reapply page widths on the next frame.
		_previousNumChildren = 0;

		if (_scalePagesOnEnableDelay){
			if (resetOnEnableDelay > 0){
				// Invoked by name so the width is read after the delay rather than during enable.
				Invoke("ReassertParameters", resetOnEnableDelay);
			}
			else {
				ReassertParameters();
			}
		}

		if (resetPageOnEnable){
			if (_overrideDefaultStartPage){
				// StartCoroutine needs an active object, so an inactive one snaps at once instead.
				if (resetOnEnableDelay > 0 && gameObject.activeInHierarchy){
					StartCoroutine(DelayToPageSnap(_defaultStartPage, resetOnEnableDelay));
				}
				else{
					SnapToPage(_defaultStartPage);
				}
			}
			else{
				if (resetOnEnableDelay > 0){
					// The delayed path goes through FirstPage, an instant jump, while the
					// immediate path animates with SnapToPage.
					Invoke("FirstPage", resetOnEnableDelay);
				}
				else{
					SnapToPage(0);
				}
			}
		}

		if (_hardSetContentPositionOnEnable){
			content.anchoredPosition = new Vector2(-pageWidth * 0.5f, 0);
		}

		if (_enableMarqueeAutoScroll){
			this.StartOrRestartCoroutine(ref _marqueeScrollRoutine, MarqueeAutoScroll());
		}
	}

	protected override void OnDisable(){
		base.OnDisable();
		// Deactivation halts any snap coroutine, so its state is cleared here.
		_isSnapping = false;
		snapRoutine = null;
		if (_resetPageOnDisable){
			// Restores the default start page's position with the SnapToPage formula; for example
			// default 0 and width 100 give X 50.
			content.anchoredPosition = new Vector2(_defaultStartPage * pageWidth + pageWidth * 0.5f, content.anchoredPosition.y);
			_currentPage = _defaultStartPage;
		}
	}

	protected IEnumerator MarqueeAutoScroll(){
		while (true){
			var autoScrollInterval = _marqueeAutoScrollInterval;
			if (_marqueeAllowChildControl){
				// Marquee view models are indexed by page distance from
				// _marqueeAutoScrollStartPage; for example start 0 and current page -2 select
				// element 2.
				var marqueeComponents = GetComponentsInChildren<MarqueeViewModel>();
				if (marqueeComponents != null && marqueeComponents.Length > 0){
					//decrement page number to give appropriate index offset
					int selectedMarquee = Mathf.Abs(_currentPage) - Mathf.Abs(_marqueeAutoScrollStartPage);
					if (selectedMarquee >= 0 && selectedMarquee < marqueeComponents.Length && marqueeComponents[selectedMarquee] != null){
						// A child's duration replaces the serialized interval; zero or negative
						// falls back to it.
						autoScrollInterval = marqueeComponents[selectedMarquee].DurationSeconds;
						if (autoScrollInterval <= 0){
							autoScrollInterval = _marqueeAutoScrollInterval;
						}
					}
				}
				yield return new WaitForSeconds(autoScrollInterval);
				if (gameObject.activeInHierarchy){
					// Steps one page further negative while the current page is at or above
					// -(count - 1), otherwise returns to the start page.
					if (_currentPage >= -1*(_previousNumChildren-1)){
						SnapToPage(-1 * (Mathf.Abs(_currentPage) + 1));    // remember, mod abs and negation like we have to when using SnapToPage() because we're using 
																		   // SnapToPage, not InstantlySnapToPage
					}
					else{
						SnapToPage(_marqueeAutoScrollStartPage);
					}
				}
			}
			else{
				yield return new WaitForSeconds(autoScrollInterval);
				if (gameObject.activeInHierarchy){
					// Without child control the interval is fixed, the step direction comes from
					// _marqueeAutoScrollInverse, and reaching the end page wraps to the start
					// page.
					if (_currentPage == _marqueeAutoScrollEndPage){
						SnapToPage(_marqueeAutoScrollStartPage);
					}
					else if (_marqueeAutoScrollInverse){
						SnapToPage(_currentPage - 1);
					}
					else{
						SnapToPage(_currentPage + 1);
					}
				}
			}
		}
	}

	protected void ReassertParameters(){
		if (_fullComponentWidthScrolling && _scaleWidthToRect != null){
			pageWidth = _scaleWidthToRect.rect.width;
		}
	}

	void Update(){
		if (!Application.isPlaying) return;
		//If fullscrolling is true, the width of a page will be the width of the scroll rect component.
		if (_fullComponentWidthScrolling){
			if (!Mathf.Approximately(pageWidth, _scaleWidthToRect.rect.width)){
				pageWidth = _scaleWidthToRect.rect.width;
			}
		}
		
		//Return only Active children in the page
		var activeChildren = TransformExtensions.ActiveChildCount(content);
		//NOTE: This updates every frame while the numChildren is not equal to previousNumChildren! Use this method to update the page count.
		if (content != null && activeChildren != _previousNumChildren){
			_previousNumChildren = TransformExtensions.ActiveChildCount(content);
			// One page or fewer disables dragging, scrolling and the snapping in LateUpdate.
			_disableScrollRect = _previousNumChildren <= 1;
			var pages = content.gameObject.GetComponentsInChildren<LayoutElement>();
			foreach (var t in pages){
				// Only direct children of content count as pages and get the page width as their
				// minimum width.
				if (t.gameObject.transform.parent == content.transform){
					t.minWidth = pageWidth;
				}
			}
		}
	}

	#region IBeginDragHandler implementation

	public override void OnBeginDrag (PointerEventData eventData){
		if (!_disableScrollRect) {
			base.OnBeginDrag(eventData);
			if (OnBeginDragEvent != null){
				OnBeginDragEvent(eventData);
			}
		}
	}
	#endregion

	#region IDragHandler implementation

	public override void OnDrag (PointerEventData eventData){
		if (!_disableScrollRect) {
			base.OnDrag(eventData);
			if (OnDragEvent != null){
				OnDragEvent(eventData);
			}
		}
	}
	#endregion

	#region IEndDragHandler implementation
	public override void OnEndDrag (PointerEventData eventData){
		if (_disableScrollRect){
			return;
		}
		base.OnEndDrag(eventData);
		// Re-arms the snap so LateUpdate picks a page once the released content slows.
		_hasSnappedPosition = false;
		if (OnEndDragEvent != null){
			OnEndDragEvent(eventData);
		}
	}
	#endregion

	public override void OnScroll(PointerEventData data){
		if (_disableScrollRect){
			return;
		}
		base.OnScroll(data);
		_hasSnappedPosition = false;
		if (OnScrollEvent != null){
			OnScrollEvent(data);
		}
	}

	protected override void LateUpdate(){
		// Returning before base.LateUpdate also skips the ScrollRect's own inertia and elasticity
		// handling.
		if (_disableScrollRect) {
			return;
		}
		base.LateUpdate();
		if (!Application.isPlaying) return;
		
		if (content != null) {
			_contentMovementSpeed = (content.anchoredPosition.x - _previousContentPosition) / Time.deltaTime;
			if (!_isSnapping) {
				if (!_hasSnappedPosition){
					if (Mathf.Abs(_contentMovementSpeed) <= minSpeed) {					
						// Nearest page under the snap formula; for example width 100 and X -240
						// give round(-2.9) = -3, whose target X is -250.
						var page = Mathf.RoundToInt((content.anchoredPosition.x-pageWidth*0.5f) / pageWidth);
						_previousNumChildren = TransformExtensions.ActiveChildCount(content);
						_disableScrollRect = _previousNumChildren <= 1;
						SnapToPage(page);
						_hasSnappedPosition = true;
						StopMovement();
						_currentDistance = 0;
					}
				}
				// While still moving fast, stops inertia once the content has travelled a full
				// page width since the last snap, so a fling covers about one page.
				if (Mathf.Abs(_contentMovementSpeed) > minSpeed) {
					_currentDistance += content.anchoredPosition.x - _previousContentPosition;
					if (Mathf.Abs(_currentDistance) >= pageWidth) {
						StopMovement();
					}
				}
			}
			_previousContentPosition = content.anchoredPosition.x;

		}
	}
	
	/// <summary>
	/// Active objects animate through SnapPageLerp; inactive ones clamp to [-count, count] and move
	/// at once. _currentPage takes the page as passed, so an animated snap may hold an unclamped
	/// value until the coroutine ends.
	/// </summary>
	public virtual void SnapToPage(int page, bool fireEvent = true) {
		// A snap already running is stopped so two lerps never fight over the content position.
		if (_isSnapping && snapRoutine != null){
			StopCoroutine(snapRoutine);
			snapRoutine = null;
		}
		
		_isSnapping = true;
		if (gameObject.activeInHierarchy){
			snapRoutine = StartCoroutine( SnapPageLerp(page, fireEvent) );
		}
		else{
			var _numChildren = _previousNumChildren;
			if (page > _numChildren) {
				page = _numChildren;
			}
			if (page < -_numChildren) {
				page = -_numChildren;
			}
			content.anchoredPosition = new Vector2(page * pageWidth + pageWidth * 0.5f, content.anchoredPosition.y);
			StopMovement();
			_isSnapping = false;
		}
		_currentPage = page;

		if (_currentPage >= System.Int32.MaxValue || _currentPage <= System.Int32.MinValue){
			_currentPage = 0;
		}
		if (fireEvent && OnPageChange != null) {
			if (_absoluteValuePageChange){
				OnPageChange(Mathf.Abs(_currentPage));
			}
			else{
				OnPageChange(_currentPage);
			}
		}
	}

	/// <summary>
	/// Instant jump to the default or zeroth page, used by OnEnable's delayed reset.
	/// </summary>
	public void FirstPage(){
		if (_overrideDefaultStartPage){
			InstantlySnapToPage(_defaultStartPage, true, false);
		}
		else{
			InstantlySnapToPage(0, true, false);
		}
	}

	public void NextPage(){
		if (_simpleNextAndPreviousPage){
			if (_inverseNextAndPreviousPage){
				SnapToPage(_currentPage - 1);
			}
			else{
				SnapToPage(_currentPage + 1);
			}
			return;
		}
		// Moves one page further in the negative direction by magnitude, so both 2 and -2 lead to
		// -3.
		if (_currentPage >= -1*(_previousNumChildren+1)){
			SnapToPage(-1 * (Mathf.Abs(_currentPage) + 1));    // remember, mod abs and negation like we have to when using SnapToPage() because we're using 
														       // SnapToPage, not InstantlySnapToPage
		}
	}
	public void PreviousPage(){
		if (_simpleNextAndPreviousPage){
			if (_inverseNextAndPreviousPage) {
				SnapToPage(_currentPage + 1);
			} else {
				SnapToPage(_currentPage - 1);
			}
			return;
		}
		// Shrinks the magnitude by one and negates; for example -3 becomes -2.
		SnapToPage(-1 * (Mathf.Abs(_currentPage) - 1));   // remember, mod abs and negation like we have to when using SnapToPage() because we're using 
														  // SnapToPage, not InstantlySnapToPage
	}

	/// <summary>
	/// Clamps to [-count, count], for example -5 with three pages becomes -3, then lerps;
	/// Vector2.Lerp clamps t, so the last frame lands on the target, and OnPageChange is raised
	/// again at the end whatever fireEvent was.
	/// </summary>
	IEnumerator SnapPageLerp(int page, bool fireEvent = true) {
		var _numChildren = _previousNumChildren;
		if (page > _numChildren) {
			page = _numChildren;
		}
		if (page < -_numChildren) {
			page = -_numChildren;
		}
		var targetPosition = new Vector2(page * pageWidth + pageWidth * 0.5f, content.anchoredPosition.y);
		var originalPosition = content.anchoredPosition;
		
		if (_updateIndicatorsEarly && fireEvent && OnPageChange != null) {
			if (_absoluteValuePageChange){
				OnPageChange(Mathf.Abs(page));
			}
			else{
				OnPageChange(page);
			}
		}
		float transitionTimer = 0f;
		while (transitionTimer <= 1f) {
			transitionTimer += Time.deltaTime / snapTransitionDuration;
			content.anchoredPosition = Vector2.Lerp(originalPosition, targetPosition, transitionTimer);
			yield return new WaitForEndOfFrame();
		}
		StopMovement();
		_isSnapping = false;
		_currentPage = page;

		if (OnPageChange != null) {
			if (_absoluteValuePageChange){
				OnPageChange(Mathf.Abs(_currentPage));
			}
			else{
				OnPageChange(_currentPage);
			}
		}
		snapRoutine = null;
	}

	#region for loading bug"fixes"

	protected void ReassertPageSnapAfterLoad(){
		InstantlySnapToPage(_snapToPage);	// can't pass in extra bool because we can't invoke with params
	}

	#endregion


	/// <summary>
	/// Call this when page count changes, e.g. banner views, if you need to properly page to a particular 
	/// page
	/// </summary>
	public virtual void InstantlySnapToPage(int page, bool fireEvent = true, bool ignoreChildNumbers = false){
		// With width 100, page 2 puts X at -250, the position SnapToPage(-3) targets, and
		// _currentPage becomes 3.
		_snapToPage = page;
		_currentPage = page+1; // to force the view model refresh.
		
		
		if (!_hasFinishedInitialization){
			// Before Start has run, the move is deferred by one second and replayed through
			// ReassertPageSnapAfterLoad with default arguments.
			Invoke("ReassertPageSnapAfterLoad", 1f);
			return;
		}
		
		if (_isSnapping){
			StopMovement();
			_isSnapping = false;
		}
		
		_isSnapping = true;
		var _numChildren = _previousNumChildren;
		if (!ignoreChildNumbers && page > _numChildren) {
			page = _numChildren;
		}
		if (!ignoreChildNumbers && page < -_numChildren) {
			page = -_numChildren;
		}	
		
		_contentMovementSpeed = 0f;  // reset to 0f to not mess up the next and prev page things
		_currentDistance = 0f;
		// Marks the position as snapped and zeroes the travel so LateUpdate does not snap again
		// next frame.
		_hasSnappedPosition = true;
		
		content.anchoredPosition = new Vector2(-(page * pageWidth + pageWidth * 0.5f), content.anchoredPosition.y);
		// Resetting the previous X keeps the next LateUpdate speed at zero rather than a
		// jump-sized value.
		_previousContentPosition = content.anchoredPosition.x;
		StopMovement();
		_isSnapping = false;
		
		if (fireEvent && OnPageChange != null) {
			if (_absoluteValuePageChange){
				OnPageChange(Mathf.Abs(_currentPage));
			}
			else{
				OnPageChange(_currentPage);
			}
		}
	}
}
