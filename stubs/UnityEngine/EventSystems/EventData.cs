// Stands in for the Unity engine: UnityEngine.EventSystems.BaseEventData and PointerEventData, the data an input event carries.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        // No input module here reads whether a handler used the event.
        public void Use()
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public Camera pressEventCamera { get; set; }
        public GameObject pointerDrag { get; set; }
    }
}
