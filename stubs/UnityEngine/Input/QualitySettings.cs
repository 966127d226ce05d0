// Stands in for the Unity engine: UnityEngine.QualitySettings, which holds what is set on it.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }
}
