// Stands in for the Unity engine: namespaces that the game's files name in a using without calling anything in them.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
