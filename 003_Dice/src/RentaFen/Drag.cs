/*
 * Makes a UI element follow the pointer inside _dragContainer in world space. On release it either
 * reports its start and end x positions to parents through the DragDroppedRect message, or snaps
 * back to where the drag began. The first drag event records the start position and turns off
 * raycasts on the CanvasGroup, so pointer rays pass through the element. OnEndDrag and
 * ForceEndDrag turn raycasts back on. In swipe mode only x follows the pointer, measured from the
 * first pointer point inside the container. The element also tilts in proportion to its horizontal
 * offset from the container.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

namespace RentaFen
{
    [RequireComponent(typeof(CanvasGroup))]
    public class Drag : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Divisor that turns horizontal offset into degrees of tilt: an element 120 world units
        /// left of the container's position is tilted 2 degrees about the back axis.
        /// </summary>
        private const float SwipeCurveReductionDegree = 60f;
        [SerializeField]
        private RectTransform _dragContainer;
        [SerializeField]
        private bool _fixedYPosition;
        [SerializeField]
        private bool _rotationWhenSwiping;
        [SerializeField]
        private bool _sendDropRectUpward;
        [SerializeField]
        private bool _updateOccluder;
        private RectTransform _rectXform;
        private bool _isDragging;
        private Vector2 _beginDragPos;
        /// <summary>
        /// In swipe mode, the first pointer position that lands inside the container; later x
        /// movement is measured from it.
        /// </summary>
        private Vector2 _startingDragPoint;
        /// <summary>
        /// World position when the drag starts; swipe mode offsets from it, and DragDroppedRect
        /// reports its x as the start.
        /// </summary>
        private Vector3 _startingRectPosition;
        public const String StartingPositionXKey = "StartingPositionX";
        public const String EndPositionXKey = "EndPositionX";

        // Use this for initialization
        void Start()
        {
            _rectXform = GetComponent<RectTransform>();
        }

        /// <summary>
        /// Clears the drag flag and turns raycasts back on, without snapping back or sending any
        /// message, so the element stays where it was left.
        /// </summary>
        public void ForceEndDrag()
        {
            _isDragging = false;
            GetComponent<CanvasGroup>().blocksRaycasts = true;
        }

        #region IDragHandler implementation
        public void OnDrag(PointerEventData eventData)
        {
            Vector3 worldPoint;
            if (!_isDragging)
            {
                // In swipe mode _isDragging stays false until the pointer lands in the container,
                // so this setup block runs again on every event until then.
                if (!_rotationWhenSwiping) _isDragging = true;

                GetComponent<CanvasGroup>().blocksRaycasts = false;
                _beginDragPos = _rectXform.anchoredPosition;
                _startingRectPosition = _rectXform.position;

                if (_updateOccluder)
                {
                    SendMessageUpwards("AdjustOccluder");
                }
            }

            // Projects the screen point onto the container's plane; if the ray misses, the element
            // does not move for this event.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_dragContainer, eventData.position, eventData.pressEventCamera, out worldPoint))
            {
                if (!_isDragging && _rotationWhenSwiping)
                {
                    _startingDragPoint = worldPoint;
                    _isDragging = true;
                }
                if (_fixedYPosition)
                {
                    // Keeps the current height so only x follows the pointer.
                    worldPoint.y = _rectXform.position.y;
                }

                if (_rotationWhenSwiping)
                {
                    // The tilt is computed from the position before this event's move.
                    var dif = (_dragContainer.position.x - _rectXform.position.x) / SwipeCurveReductionDegree;
                    _rectXform.rotation = Quaternion.AngleAxis(Math.Abs(dif), dif > 0 ? Vector3.back : Vector3.forward);
                    // New x is the start x shifted by the pointer's x travel: with a start of 100,
                    // a first point of 50 and the pointer now at 80, x becomes 130; y and z are
                    // unchanged.
                    _rectXform.position = new Vector3(_startingRectPosition.x - (_startingDragPoint.x - worldPoint.x), _rectXform.position.y, _rectXform.position.z);
                }
                else
                {
                    _rectXform.position = worldPoint;
                }
            }
        }
        #endregion

        #region IEndDragHandler implementation

        public void OnEndDrag(PointerEventData eventData)
        {
            // Only raycasts come back if no drag actually began: in swipe mode OnDrag turns them
            // off before the pointer has landed in the container.
            if (_isDragging)
            {
                // Parents get a Dictionary keyed by StartingPositionXKey and EndPositionXKey; the
                // element is left where it was dropped, tilt included.
                if (_sendDropRectUpward)
                {
                    var dragDropUpArg = new Dictionary<String, float>();
                    dragDropUpArg.Add(StartingPositionXKey, _startingRectPosition.x);
                    dragDropUpArg.Add(EndPositionXKey, _rectXform.position.x);
                    SendMessageUpwards("DragDroppedRect", dragDropUpArg);
                }
                else
                {
                    if (_rotationWhenSwiping)
                    {
                        _rectXform.rotation = Quaternion.identity;
                    }
                    // Snaps back to the anchored position recorded on the first drag event.
                    _rectXform.anchoredPosition = _beginDragPos;


                    if (_updateOccluder)
                    {
                        SendMessageUpwards("ResetOccluder");
                    }
                }

                _isDragging = false;
            }

            GetComponent<CanvasGroup>().blocksRaycasts = true;
        }

        #endregion

        public bool IsDragging
        {
            get { return _isDragging; }
        }

        public RectTransform DragContainer
        {
            get { return _dragContainer; }
            set { _dragContainer = value; }
        }
    }
}
