// Stands in for the Unity engine: Screen, the size of a phone screen in portrait.
namespace UnityEngine
{
    public static partial class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }

        public static float dpi
        {
            get { return 440f; }
        }

        public static bool fullScreen { get; set; } = true;
    }
}
