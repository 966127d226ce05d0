/*
 * Shows a bound enumerable as a stack of prefab instances. Child 0 is the back of the stack and
 * the last child is the front. ReceiveValue rebuilds the stack from a new enumerator with
 * _stackSize visible elements plus one transparent element waiting at the back. PushElementAmount
 * fades that element in, Pop makes it opaque and removes the front element, and
 * FloatFrameBackToFront animates the front element back into place. Layout cascades positions from
 * the back child forward and allows dragging only on the front. AllowLayout can freeze layout,
 * pushing and popping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class FadeStack : RentaFen.PropertyBinding
{
    [SerializeField]
    private GameObject _newElementPrefab;

    [SerializeField]
    private float _elementOffset;

    [SerializeField]
    private RectTransform _dragContainer;

    [SerializeField]
    private int _stackSize;
    /// <summary>
    /// Fade-in progress of the waiting back element, clamped to the range 0 to 1.
    /// </summary>
    private float _pushElementAmount = 0;

    [SerializeField]
    private Vector2 _newElementPositionOffset;

    [SerializeField]
    private bool _shrinkChildrenViews = false;
    /// <summary>
    /// Scale lost per position behind the front. With 3 children, scales run 0.96, 0.98 and 1.0
    /// from back to front.
    /// </summary>
    private const float ChildShrinkRatio = .02f;

    [SerializeField]
    private bool _childrenCanRotate = false;

    [SerializeField]
    private bool _sendFloatFrameBackToFrontCompleted = false;

    /// <summary>
    /// Every element created from the prefab, kept so the whole batch can be destroyed when new
    /// data arrives.
    /// </summary>
    private HashSet<GameObject> _instantiatedElements = new HashSet<GameObject>();

    private RectTransform _newElement = null;
    private IEnumerator _values = null;

    private bool _preventAllEdits = false;
    /// <summary>
    /// Front element's anchored position, recorded by Layout while internal layout is allowed. The
    /// float animation starts from it.
    /// </summary>
    private Vector2 _latestDragPos = Vector2.zero;

    private bool _hasValuesRemaining;
    private bool _hasReceivedData;
    private bool _animatingFloatFrameBackToFront;
    private bool _floatLayoutRunning;
    private bool _floatMoveStarted;

    /// <summary>
    /// Cleared while a float animation runs. That freezes repositioning, disables drags and
    /// prevents a second float from starting.
    /// </summary>
    private bool _allowInternalLayout = true;
    private const float SwipeAfterEffectAnimationDuration = .2f;

    protected override void Start()
    {
        base.Start();

        // The checks are chained, so only the first missing setting is logged, and the stack is
        // still built afterwards.
        if (_newElementPrefab == null)
            Debug.LogError("FadeStack must have a new element prefab", this);
        else if (_elementOffset == 0)
            Debug.LogError("Element offset must be specified for FadeStack", this);
        else if (_stackSize == 0)
            Debug.LogError("Stack size must be specified for FadeStack", this);
    }

    protected override void ReceiveValue(object val)
    {
        // Any IEnumerable is accepted, including a string, which would enumerate its characters.
        // Null or non-enumerable values only mark that no values remain and leave the current
        // children untouched.
        if (val != null && val is IEnumerable)
        {
            HasValuesRemaining = true;
            _values = ((IEnumerable)val).GetEnumerator();

            if (_hasReceivedData)
            {
                foreach (GameObject go in _instantiatedElements)
                    DestroyImmediate(go);

                _instantiatedElements.Clear();
            }
            else
            {
                _hasReceivedData = true;
            }

            // Elements are added at the back, so the first enumerated value ends up at the front.
            // Once the enumerator runs out, these calls create nothing.
            for (int i = 0; i < _stackSize; i++)
            {
                InstantiateElementOrGetLast(1f);
            }

            // This last element starts at alpha 0 and is what PushElementAmount fades in. If
            // values ran out, it is the existing back child instead.
            _newElement = InstantiateElementOrGetLast(0f);

            Layout();
        }
        else
        {
            HasValuesRemaining = false;
        }
    }

    public void Pop()
    {
        if (_newElement != null)
        {
            CanvasGroup cg = _newElement.GetComponent<CanvasGroup>();

            // Makes the waiting element opaque before a new waiting element is taken from the
            // enumerator.
            if (cg != null) cg.alpha = 1;

            _pushElementAmount = 0;
            _newElement = InstantiateElementOrGetLast(0f);
            // The new element was inserted at index 0, so the last child is still the old front,
            // and that is the element removed.
            DestroyImmediate(transform.GetChild(transform.childCount - 1).gameObject);
        }

        // _newElement is null when Pop runs before any data arrives, and when the previous Pop set
        // it to the very element it then destroyed, which Unity reports as null.
        if (_newElement == null)
        {
            HasValuesRemaining = false;
        }

        Layout();
    }

    public void FloatFrameBackToFront()
    {
        if (_preventAllEdits)
            return;

        _pushElementAmount = 0f;
        // Set before the coroutine starts; the float's final layout or the move it starts clears
        // it, and clearing it sends the completion message.
        AnimatingFloatFrameBackToFront = true;
        StartCoroutine(FloatRoutine());
    }

    private IEnumerator FloatRoutine()
    {
        // A float that is already running blocks this one. The flag set in FloatFrameBackToFront
        // is left unchanged in that case.
        if (!_allowInternalLayout)
            yield break;

        _allowInternalLayout = false;

        RectTransform dragMe = transform.GetChild(transform.childCount - 1).GetComponent<RectTransform>();

        if (_childrenCanRotate)
        {
            // Rotating elements only get their rotation reset, with no position animation.
            dragMe.rotation = Quaternion.identity;
        }
        else
        {
            Vector2 start = _latestDragPos;
            Vector2 end = _newElementPositionOffset + (Vector2.down * _elementOffset * transform.childCount);

            float time = 0f;
            float MaxTime = .1f;
            while ((time += Time.deltaTime) < MaxTime)
            {
                // The square-root easing front-loads the motion. At half of the 0.1 s, the element
                // has covered about 71% of the way.
                dragMe.anchoredPosition = Vector2.Lerp(start, end, Mathf.Sqrt(time / MaxTime));
                yield return null;
            }

            // After the animation the element snaps to the back-of-stack offset, and the Layout
            // call below repositions the stack from there.
            dragMe.anchoredPosition = _newElementPositionOffset;
        }

        _allowInternalLayout = true;
        // This flag tells any MoveTransition started by the Layout below that it ends the float.
        // If none starts, the float completes here.
        _floatLayoutRunning = true;
        _floatMoveStarted = false;
        Layout();
        _floatLayoutRunning = false;

        if (!_floatMoveStarted)
            AnimatingFloatFrameBackToFront = false;
    }

    public float PushElementAmount
    {
        get
        {
            return _pushElementAmount;
        }
        set
        {
            if (_preventAllEdits)
                return;

            _pushElementAmount = Mathf.Clamp(value, 0f, 1f);

            // The fade only applies when there is a waiting element beyond the visible stack. For
            // example, a set value of 1.5 is clamped to 1 and makes that element fully opaque.
            if (_newElement != null && transform.childCount > _stackSize)
            {
                CanvasGroup cg = _newElement.GetComponent<CanvasGroup>();

                if (cg != null) cg.alpha = _pushElementAmount;
            }

            Layout();
        }
    }

    public RentaFen.ViewModel Current
    {
        get
        {
            // Returns the front element's ViewModel, or null when the stack is empty.
            return transform.childCount > 0 ? transform.GetChild(transform.childCount - 1).GetComponent<RentaFen.ViewModel>() : null;
        }
    }

    private void Layout()
    {
        if (_preventAllEdits)
            return;

        int childCount = transform.childCount;

        // Skipped during a float, so the recorded start position is not replaced by the element's
        // mid-animation position.
        if (childCount > 0 && _allowInternalLayout)
            _latestDragPos = transform.GetChild(childCount - 1).GetComponent<RectTransform>().anchoredPosition;

        // First, layout the stack positions
        for (int i = 1; i < childCount; i++) // Skip index 0 (back of stack)
        {
            RentaFen.Drag drag = transform.GetChild(i).GetComponent<RentaFen.Drag>();

            if (_allowInternalLayout)
            {
                // An element the user is dragging keeps its position. Each other element is placed
                // _elementOffset below the one behind it, so with an offset of 20 and the back
                // child at (0,0), three children sit at y = 0, -20 and -40.
                if (drag == null || !drag.IsDragging)
                {
                    // With shrinking enabled, the front element animates into place over 0.2 s
                    // instead of snapping there.
                    if (_shrinkChildrenViews && i == (childCount - 1))
                    {
                        Transform childTransform = transform.GetChild(i);
                        Vector2 endPosition = transform.GetChild(i - 1).GetComponent<RectTransform>().anchoredPosition + Vector2.down * _elementOffset;
                        RentaFen.MojoApplication.StartApplicationCoroutine(MoveTransition(childTransform, childTransform.GetComponent<RectTransform>().anchoredPosition, endPosition, SwipeAfterEffectAnimationDuration));
                    }
                    else
                    {
                        transform.GetChild(i).GetComponent<RectTransform>().anchoredPosition = transform.GetChild(i - 1).GetComponent<RectTransform>().anchoredPosition + Vector2.down * _elementOffset;
                    }
                }
            }
        }

        // Second, update the drag and scale
        for (int i = 0; i < childCount; i++)
        {
            // We only want to be able to drag the front of the stack
            RentaFen.Drag drag = transform.GetChild(i).GetComponent<RentaFen.Drag>();

            // Drags stay off for every element while a float runs.
            if (drag != null)
                drag.enabled = _allowInternalLayout && i == (childCount - 1);

            // We also want to shrink the items below the one being dragged until it gets back to the end of the stack
            if (_shrinkChildrenViews)
            {
                float amount = (childCount - i - 1) * ChildShrinkRatio;
              
                Transform childTransform = transform.GetChild(i);
                Vector3 endScale = new Vector3(1 - amount, 1 - amount, 1f);

                if (i == 0)
                {
                    // The back child snaps to its scale, while the others animate. Each Layout
                    // call starts new transitions without stopping ones already running.
                    childTransform.localScale = endScale;
                }
                else
                {
                    RentaFen.MojoApplication.StartApplicationCoroutine(ScaleTransition(childTransform, childTransform.localScale, endScale, SwipeAfterEffectAnimationDuration));
                }
            }
        }
    }

    /// <summary>
    /// Moves anchoredPosition over `value` seconds with a doubled SmoothStep ease-in-out. With
    /// value 0.2, rate is 5, so at 60 fps t rises about 0.083 per frame and the move takes about 12
    /// frames. The null check lets the move continue harmlessly if the element is destroyed
    /// mid-animation.
    /// </summary>
    public IEnumerator MoveTransition(Transform thisTransform, Vector3 startPosition, Vector3 endPosition, float value)
    {
        // Read at the coroutine's first step, which tells whether a float's final layout started
        // this move.
        bool endsFloat = _floatLayoutRunning;
        if (endsFloat)
            _floatMoveStarted = true;

        var rate = 1.0f / value;
        var t = 0f;

        while (t < 1.0)
        {
            t += Time.deltaTime * rate;
            if(thisTransform != null)
                thisTransform.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(startPosition, endPosition, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, t)));
            yield return null;
        }

        // The move started by a float's final layout reports the float as finished.
        if (endsFloat && AnimatingFloatFrameBackToFront)
            AnimatingFloatFrameBackToFront = false;
    }

    /// <summary>
    /// Scale counterpart of MoveTransition, using the same rate and easing. It does not take part
    /// in float completion.
    /// </summary>
    public IEnumerator ScaleTransition(Transform thisTransform, Vector3 startScale, Vector3 endScale, float value)
    {
        var rate = 1.0f / value;
        var t = 0f;

        while (t < 1.0)
        {
            t += Time.deltaTime * rate;
            if (thisTransform != null)
                thisTransform.localScale = Vector3.Lerp(startScale, endScale, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, t)));
            yield return null;
        }
    }

    /// <summary>
    /// Requires _values to have been set by ReceiveValue. A new element is created at the back only
    /// when the enumerator yields another value. Otherwise the existing back child is returned, or
    /// null with HasValuesRemaining cleared when the stack is empty.
    /// </summary>
    private RectTransform InstantiateElementOrGetLast(float initialAlpha)
    {
        RectTransform element = null;

        if (_values.MoveNext())
        {
            GameObject newObject = Instantiate(_newElementPrefab);
            _instantiatedElements.Add(newObject);

            // Passing false keeps the prefab's local layout instead of preserving its world
            // position under the new parent.
            newObject.transform.SetParent(transform, false);
            element = newObject.GetComponent<RectTransform>();

            // Position the element at the new element offset prior to layout
            element.anchoredPosition = _newElementPositionOffset;

            // Set the new element to the back of the stack
            newObject.transform.SetSiblingIndex(0);

            CanvasGroup cg = newObject.GetComponent<CanvasGroup>();

            if (cg != null) cg.alpha = initialAlpha;

            RentaFen.Drag drag = newObject.GetComponent<RentaFen.Drag>();

            if (drag != null) drag.DragContainer = _dragContainer;

            RentaFen.ViewModel vm = newObject.GetComponent<RentaFen.ViewModel>();

            // The view model receives the enumerator's current value as its data.
            if (vm != null) vm.SetData(_values.Current);
        }

        if (element == null)
        {
            if (transform.childCount > 0)
                element = transform.GetChild(0).gameObject.GetComponent<RectTransform>();
            else
                HasValuesRemaining = false;
        }

        return element;
    }

    public bool AnimatingFloatFrameBackToFront
    {
        get
        {
            return _animatingFloatFrameBackToFront;
        }
        set
        {
            _animatingFloatFrameBackToFront = value;

            // Every assignment of false sends the completion message to this object and its
            // ancestors, even when the flag was already false.
            if (!value)
                SendMessageUpwards("FloatFrameBackToFrontCompleted");
        }
    }

    public bool HasValuesRemaining
    {
        get
        {
            return _hasValuesRemaining;
        }
        private set
        {
            _hasValuesRemaining = value;
        }
    }

    public bool HasReceivedData { get { return _hasReceivedData; } }



    // If layout is not allowed, this will prevent any managed layouts, editing of layouts, pushing or popping of elements.
    // If layout is allowed after it's not, the stack will remain in its old state from before the allow layout call.
    public void AllowLayout(bool allow)
    {
        // Re-enabling does not turn drags back on. The next Layout call does that.
        _preventAllEdits = !allow;

        if (!allow)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                RentaFen.Drag drag = transform.GetChild(i).GetComponent<RentaFen.Drag>();

                if (drag != null)
                    drag.enabled = false;
            }
        }
    }
}
