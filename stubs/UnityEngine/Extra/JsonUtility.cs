// Stands in for the Unity engine: UnityEngine.JsonUtility, JSON to an object's public fields and properties.
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
