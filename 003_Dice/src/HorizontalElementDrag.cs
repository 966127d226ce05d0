/*
 * Lets a list cell be swiped sideways between a resting position (defaultX) and an open position
 * (slideX), while vertical drags are passed on to the enclosing ScrollRect. The first drag event
 * of each gesture decides whether the gesture is vertical or horizontal. Horizontal drags move
 * toScroll directly, and when the gesture ends a coroutine snaps it to whichever of the two
 * positions is nearer. While the cell is away from defaultX it listens to the ScrollRect's value
 * changes, so scrolling the list closes it again.
 */
using UnityEngine;
using System.Collections;
using RentaFen;

public class HorizontalElementDrag : PropertyBinding, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IEndDragHandler , UnityEngine.EventSystems.IBeginDragHandler
{    
	public RectTransform toScroll;
	public float slideX;
	public float defaultX;
	public bool resetOnEnable;
	
	private Coroutine _dragReturn;
    UnityEngine.UI.ScrollRect _scrollRect;
    /// <summary>
    /// Set on the first drag event of a gesture and reset to None in OnEndDrag; ScrollMoved uses
    /// None to tell a list scroll apart from this cell's own drag.
    /// </summary>
    ScrollMode _scrollMode;
    /// <summary>
    /// When true, ScrollMoved leaves an open cell where it is; only derived classes can set it.
    /// </summary>
    protected bool _lockScroll = false;
    bool _isSubscribedToScrollRect;

    private enum ScrollMode
    {
        None,
        Vertical,
        Hor
    }

    /// <summary>
    /// A bound bool enables or disables this component; values of any other type are ignored.
    /// </summary>
    protected override void ReceiveValue(object val)
    {
        if (val is bool)
        {
            enabled = (bool)val;
        }
    }

    /// <summary>
    /// Binding is only attempted when a property name is set, matching Bind, which returns null
    /// without one.
    /// </summary>
    protected override void Start()
    {
        if (!string.IsNullOrEmpty(propertyName))
        {
            base.Start();
        }
        _scrollRect = gameObject.GetComponentInParent<UnityEngine.UI.ScrollRect>();
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_isSubscribedToScrollRect)
        {
            _scrollRect.onValueChanged.RemoveListener(ScrollMoved);
        }
    }

    public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (_scrollRect) { _scrollRect.OnBeginDrag(eventData); }
    }

	public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
	{
        if (_scrollMode == ScrollMode.None)
        {
            // Example: a first delta of (3, 4) normalizes to (0.6, 0.8), and 0.6 < 0.75 picks
            // Vertical; (4, 3) gives 0.8 and picks Hor. A zero delta normalizes to zero and counts
            // as vertical.
            var x = Mathf.Abs(eventData.delta.normalized.x) < 0.75f;
            _scrollMode = x ? ScrollMode.Vertical : ScrollMode.Hor;

            // A vertical gesture that starts on an open cell also sends that cell back to
            // defaultX.
            if (_scrollMode == ScrollMode.Vertical && IsDragged)
            {
                if(_dragReturn != null)
                {
                    StopCoroutine(_dragReturn);
                }
                _dragReturn = StartCoroutine(DragReturnRoutine(defaultX));
            }
        }

		if(_scrollMode == ScrollMode.Vertical && _scrollRect)
		{
			eventData.delta = Vector2.zero;
			_scrollRect.OnDrag(eventData);
		}
        else if(_scrollMode == ScrollMode.Hor)
        {
            
            // Clamp uses slideX as the lower bound and defaultX as the upper, so the cell only
            // travels between them and slideX is expected to be the smaller value; a manual drag
            // also cancels any running return animation.
            toScroll.anchoredPosition = new Vector2(Mathf.Clamp(toScroll.anchoredPosition.x + eventData.delta.x,slideX,defaultX), toScroll.anchoredPosition.y);

            if(_dragReturn != null)
            {
                StopCoroutine(_dragReturn);
                _dragReturn = null;
            }
        }
        UpdateScrollRectMonitor();
	}

	public void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
	{
        ReturnCellToDefault();

        if (_scrollRect) { _scrollRect.OnEndDrag(eventData); }
        
        // Cleared so that the next gesture decides its direction afresh.
        _scrollMode = ScrollMode.None;
	}

    public bool IsDragged { get { return !IsAtPos(defaultX); } }
    /// <summary>
    /// Positions within 0.1 units count as arrived; the return coroutine stops on this same test.
    /// </summary>
    public bool IsAtPos(float pos) { return Mathf.Abs(toScroll.anchoredPosition.x - pos) < 0.1f; }

    IEnumerator DragReturnRoutine(float goalX)
    {
        var goalPos = new Vector2(goalX, toScroll.anchoredPosition.y);
        while(!IsAtPos(goalX))
        {
            yield return null;
            // Each frame covers deltaTime * 4 of the remaining distance, so the motion eases out;
            // once deltaTime reaches 0.25, Lerp clamps to 1 and the cell lands in a single step.
            toScroll.anchoredPosition = Vector2.Lerp(toScroll.anchoredPosition, goalPos, Time.deltaTime * 4);
        }
        UpdateScrollRectMonitor();
    }

    /// <summary>
    /// Subscribes to the ScrollRect only while the cell is off defaultX and unsubscribes once it is
    /// back; the flag keeps AddListener from running twice.
    /// </summary>
    void UpdateScrollRectMonitor()
    {
        if (IsDragged && _scrollRect && !_isSubscribedToScrollRect)
        {
            _scrollRect.onValueChanged.AddListener(ScrollMoved);
            _isSubscribedToScrollRect = true;
        }
        else if(!IsDragged && _isSubscribedToScrollRect)
        {
            _scrollRect.onValueChanged.RemoveListener(ScrollMoved);
            _isSubscribedToScrollRect = false;
        }
    }
    
    void ScrollMoved(Vector2 newPos)
    {
        if (!this.gameObject.activeInHierarchy || _lockScroll) { return; }

        // Only list movement outside this cell's own gesture (mode None) closes an open cell.
        if(_scrollMode == ScrollMode.None && IsDragged)
        {
            if (_dragReturn != null) { StopCoroutine(_dragReturn); }
            _dragReturn = StartCoroutine(DragReturnRoutine(defaultX)); 
        }
    }

    public override RentaFen.ViewModel Bind(bool seekOnly = false)
    {
        if(string.IsNullOrEmpty(propertyName))
        {
            return null;
        }

        return base.Bind(seekOnly);
    }

    /// <summary>
    /// true animates to defaultX and false to slideX. Any running animation is stopped first, and
    /// no new one starts when the object is inactive or already at the goal.
    /// </summary>
    protected void SetDragged(bool setToStart)
    {
        var goal = setToStart ? defaultX : slideX;
        if (_dragReturn != null) { StopCoroutine(_dragReturn); }
        if (this.gameObject.activeInHierarchy && !IsAtPos(goal))
        {
            _dragReturn = StartCoroutine(DragReturnRoutine(goal));
        }

    }

    protected void ReturnCellToDefault()
    {
        // Example: with slideX -200, defaultX 0 and x at -120, the distances are 80 and 120, so
        // the cell snaps open to -200; a tie goes to defaultX because the test is strict.
        var closestX = Mathf.Abs(toScroll.anchoredPosition.x - slideX) < Mathf.Abs(toScroll.anchoredPosition.x - defaultX) ? slideX : defaultX;
        if (!IsAtPos(closestX))
        {
            if (_dragReturn != null) { StopCoroutine(_dragReturn); }
            _dragReturn = StartCoroutine(DragReturnRoutine(closestX));
        }
    }

    protected virtual void OnEnable()
    {
        if(resetOnEnable) { ReturnCellToDefault(); }
    }
}
