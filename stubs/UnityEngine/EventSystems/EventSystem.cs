// Stands in for the Unity engine: UnityEngine.EventSystems.EventSystem; the last one enabled is the current one.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }

        public int pixelDragThreshold { get; set; } = 10;

        protected override void OnEnable()
        {
            current = this;
        }

        protected override void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }
}
