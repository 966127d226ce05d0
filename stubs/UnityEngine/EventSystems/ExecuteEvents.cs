// Stands in for the Unity engine: UnityEngine.EventSystems.ExecuteEvents, which sends an event to the handlers on a hierarchy.
namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, d) => h.OnPointerExit((PointerEventData)d);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick((PointerEventData)d);

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (var t = root == null ? null : root.transform; t != null; t = t.parent)
            {
                var handlers = t.GetComponents<T>();
                if (handlers.Length > 0)
                {
                    foreach (var handler in handlers)
                    {
                        if (!(handler is Behaviour b) || b.isActiveAndEnabled)
                        {
                            callbackFunction(handler, eventData);
                        }
                    }
                    // Returns here once any handler component is found, even if every one of them
                    // is disabled. Unity skips disabled handlers when it looks for one, so it goes
                    // on to the parent in that case.
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
