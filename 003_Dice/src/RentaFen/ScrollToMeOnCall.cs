/*
 * A ScrollToMe that does nothing on enable. Callers can set the duration and anchoring, then call
 * BeginScroll, which starts Scroll only while the object is active in the hierarchy. Awake turns
 * on _snapToView, so scrolls stop once a scroll limit is passed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
    public class ScrollToMeOnCall : ScrollToMe
    {
        void Awake() {
            _snapToView = true;
        }

        protected override void OnEnable() { }

        public void SetScrollDuration(float duration)
        {
            _secondsToArrive = duration;
        }

        public void SetAnchorTop(bool setTop)
        {
            _setAnchorTop = setTop;
        }

        public void SetScrollRectAnchorTop(float topAnchorPos)
        {
            var scrollRect = GetComponentInParent<ScrollRect>();
            if (scrollRect != null)
            {
                // Moves the ScrollRect object's own RectTransform to the given y, not its content.
                var scrollContentRectTransform = scrollRect.GetComponent<RectTransform>();
                scrollContentRectTransform.anchoredPosition = new Vector2(scrollContentRectTransform.anchoredPosition.x, topAnchorPos);
            }
        }

        public void BeginScroll(bool forceTop = false)
        {
            if(gameObject.activeInHierarchy)
                StartCoroutine(Scroll(forceTop));
        }
    }
}
