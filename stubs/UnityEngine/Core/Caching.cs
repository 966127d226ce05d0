// Stands in for the Unity engine: Caching, the download cache, always ready.
namespace UnityEngine
{
    public static partial class Caching
    {
        public static bool ready
        {
            get { return true; }
        }
    }
}
