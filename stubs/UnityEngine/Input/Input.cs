// Stands in for the Unity engine: UnityEngine.Input, a device with no mouse buttons and no keys down, and no touches
// but those that the player's device lines make.
namespace UnityEngine
{
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;

        // The fingers on the screen: none, but while the player's device lines hold one down.
        public static Touch[] touches { get; set; } = new Touch[0];

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool mousePresent { get { return false; } }

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Portrait; } }
    }

    public struct Touch
    {
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        FaceUp,
        FaceDown
    }
}
