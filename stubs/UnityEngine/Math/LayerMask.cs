// Stands in for the Unity engine: UnityEngine.LayerMask, a bit set of layers.
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
    }
}
