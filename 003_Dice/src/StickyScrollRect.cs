using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A scroll view whose ScrollStickyElement children snap to the sticky object: when a drag ends,
/// the nearest reachable element is scrolled onto it, and onStickyReached reports the previous
/// and the new element.
/// </summary>
public class StickyScrollRect : ScrollRect
{
    public class StickyReachedEvent : UnityEvent<ScrollStickyElement, ScrollStickyElement>
    {
    }

    public RectTransform stickyObject;

    public StickyReachedEvent onStickyReached = new StickyReachedEvent();

    private readonly List<ScrollStickyElement> _stickyElements = new List<ScrollStickyElement>();
    private ScrollStickyElement _current;

    public void AddStickyElement(ScrollStickyElement element)
    {
        if (!_stickyElements.Contains(element))
        {
            _stickyElements.Add(element);
        }
    }

    public void DelStickyElement(ScrollStickyElement element)
    {
        _stickyElements.Remove(element);
    }

    /// <summary>
    /// Moves the content so the element sits on the sticky object.
    /// </summary>
    public void GotoStickyElement(ScrollStickyElement element)
    {
        StopMovement();
        content.anchoredPosition -= element.StickyPoint();
        var previous = _current;
        _current = element;
        onStickyReached.Invoke(previous, element);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        ScrollStickyElement nearest = null;
        foreach (var element in _stickyElements)
        {
            if (element.Reachable() && (nearest == null || element.StickyPoint().sqrMagnitude < nearest.StickyPoint().sqrMagnitude))
            {
                nearest = element;
            }
        }
        if (nearest != null)
        {
            GotoStickyElement(nearest);
        }
    }
}
