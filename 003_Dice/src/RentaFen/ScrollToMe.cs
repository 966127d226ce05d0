/*
 * Each enable scrolls the nearest parent ScrollRect vertically so this element comes into view.
 * Afterwards it can fire animator triggers, raise a ScrollToMeFinishedEvent and deactivate itself.
 * Scroll waits two frames, finds the ScrollRect, aborts the other ScrollToMe components it finds
 * there, and SmoothDamps the content's anchored y. The target puts the element's centre, or its
 * top with _setAnchorTop, at the viewport's pivot height. When _setScrollMovementType is set, the
 * movement type is Unrestricted while moving and is restored at the end, on Abort or on disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using TorneVik.Client.Services;
using TorneVik.Common;
using RentaFen;

namespace RentaFen
{
    public class ScrollToMe : MonoBehaviour
    {
        [SerializeField]
        protected float _secondsToArrive = 1;
        [SerializeField]
        protected bool _setScrollMovementType = true;
        [SerializeField]
        protected bool _scrollFromBottom;
        [SerializeField]
        private bool _disableAfterArrive;
        [SerializeField]
        private string _raiseEndAnimatorTrigger;
        [SerializeField]
        private string _domainTriggerRaise;
        [SerializeField]
        protected bool _snapToView;
        [SerializeField]
        protected bool _setAnchorTop;

        /// <summary>
        /// Set by Abort and checked every frame by the scroll loop; reset at the start of every
        /// Scroll.
        /// </summary>
        private bool _isAborted = false;

        /// <summary>
        /// Movement type saved when a scroll starts, and put back by Abort and at the end of the
        /// scroll.
        /// </summary>
        ScrollRect.MovementType _origMovementType;
        ScrollRect _scrollRect;

        protected virtual void OnEnable()
        {
            StartCoroutine(Scroll());
        }

        void OnDisable()
        {
            Abort();
        }

        /// <summary>
        /// Called from OnDisable and by another ScrollToMe starting on the same ScrollRect; the
        /// scroll loop stops at its next check.
        /// </summary>
        internal void Abort()
        {
            _isAborted = true;
            if (_setScrollMovementType && _scrollRect != null)
            {
                _scrollRect.movementType = _origMovementType;
            }
        }

        protected IEnumerator Scroll(Boolean forceTop=false)
        {
            _isAborted = false;

            // Two frames pass before any lookup or measurement.
            for (int i = 0; i < 2; i++) yield return null;

            // Polls once per frame; with no ScrollRect above it, this keeps looping as long as the
            // object stays enabled.
            while (_scrollRect == null)
            {
                _scrollRect = GetComponentInParent<ScrollRect>();
                yield return null;
            }

            // Abort any scrolling on this scroll rect in progress
            var others = _scrollRect.GetComponentsInChildren<ScrollToMe>();
            // The results include this component, so it is skipped.
            foreach (var other in others)
            {
                if (other != this)
                    other.Abort();
            }

            _origMovementType = _scrollRect.movementType;

            if (_setScrollMovementType)
            {
                _scrollRect.movementType = ScrollRect.MovementType.Unrestricted;
            }

            if (_scrollFromBottom)
            {
                _scrollRect.verticalNormalizedPosition = 0;
            }

            var scrollContentRectTransform = _scrollRect.content.GetComponent<RectTransform>();
            // Without the movement-type change, scrolling happens only when the content is taller
            // than the core canvas reported by RootCanvasInfoService; otherwise control goes
            // straight to the end-of-scroll actions.
            if (_setScrollMovementType || (scrollContentRectTransform.sizeDelta.y > CommonServiceFactory.GetService<RootCanvasInfoService>().CoreCanvasSizeDelta.y))
            {
                
                var viewportRectTransform = _scrollRect.GetComponent<RectTransform>();
                var myRectTransform = GetComponent<RectTransform>();
                // This element's bounds in the viewport's local space, so their y values are
                // offsets from the viewport pivot.
                var localBounds = RectTransformUtility.CalculateRelativeRectTransformBounds(viewportRectTransform, myRectTransform);

                var scrollContentPositionY = scrollContentRectTransform.anchoredPosition.y;
                float destPositionY;
                if (_setAnchorTop)
                {
                    // Example: with content y at 200 and the element's top 150 above the pivot,
                    // the destination is 50, which moves the content down 150 so the top sits at
                    // pivot height.
                    destPositionY = scrollContentPositionY - localBounds.max.y;
                }
                else
                {
                    destPositionY = scrollContentPositionY - localBounds.center.y;
                }
                if (forceTop)
                {
                    // offset to compensate that we are usually just correcting the position to the anchor, and not from it.
                    destPositionY += (1 - viewportRectTransform.pivot.y) * viewportRectTransform.sizeDelta.y;
                }

                // _snapToView is a flag used to determine if we should interrupt the movement if the boundaries of the scrollrect are reached.
                bool hasReachedLimit = false;
                float speed = 0;
                float startTime = Time.time;
                // Ends when aborted, within 0.001 of the target, at a limit, or after four times
                // _secondsToArrive; with the default of 1 s the cap is 4 s.
                while (!_isAborted && Mathf.Abs(destPositionY - scrollContentPositionY) > 0.001f && ((Time.time - startTime) < (_secondsToArrive * 4)) && !hasReachedLimit)
                {
                    // _secondsToArrive is SmoothDamp's smoothing time, and speed carries the
                    // velocity from frame to frame.
                    scrollContentPositionY = Mathf.SmoothDamp(scrollContentPositionY, destPositionY, ref speed, _secondsToArrive);
                    scrollContentRectTransform.anchoredPosition = new Vector2(scrollContentRectTransform.anchoredPosition.x, scrollContentPositionY);

                    // check if the scrollrect has reached any of its limits (top or bottom) when we want to snap the slider only (and continue the movement after it has reached the edges)
                    if (_snapToView &&
                        (_scrollRect.verticalNormalizedPosition <= 0f ||
                        _scrollRect.verticalNormalizedPosition >= 1f))
                    {
                        // Stops only when an edge is reached while still moving past it: the top
                        // (1) with negative speed, or the bottom (0) with positive speed.
                        if (_scrollRect.verticalNormalizedPosition >= 1f && speed < 0f ||
                            _scrollRect.verticalNormalizedPosition <= 0f && speed > 0f)
                        {
                            hasReachedLimit = true;
                        }
                    }

                    yield return null;
                }

                // Reached after arrival, the time cap, or an Abort from another ScrollToMe, and in
                // each of these cases the content is placed exactly at the target.
                if (!hasReachedLimit)
                {
                    scrollContentRectTransform.anchoredPosition = new Vector2(scrollContentRectTransform.anchoredPosition.x, destPositionY);
                }

                // need to nullify last speed to avoid scrollbar freeze.
                _scrollRect.velocity = Vector2.zero;
                if (_setScrollMovementType)
                {
                    _scrollRect.movementType = _origMovementType;
                }
            }

            // The trigger is set on every Animator under the ScrollRect, not only on this element.
            if (!String.IsNullOrEmpty(_raiseEndAnimatorTrigger))
            {
                foreach (var anim in _scrollRect.gameObject.GetComponentsInChildren<Animator>())
                    anim.SetTrigger(_raiseEndAnimatorTrigger);
            }

            if (!String.IsNullOrEmpty(_domainTriggerRaise))
            {
                DomainEvents.Raise<ScrollToMeFinishedEvent>(new ScrollToMeFinishedEvent { eventTriggerTag = _domainTriggerRaise });
            }


            // Because OnDisable calls Abort, deactivating here also restores the movement type.
            if (_disableAfterArrive)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
