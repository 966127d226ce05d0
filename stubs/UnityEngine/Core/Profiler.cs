// Stands in for the Unity engine: Profiler, whose settings have no effect here.
namespace UnityEngine
{
    public static partial class Profiler
    {
        public static int maxNumberOfSamplesPerFrame { get; set; }
    }
}
