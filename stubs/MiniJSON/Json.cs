// Stand-in for MiniJSON (the single-file MiniJSON.Json parser shipped as Unity script source):
// same calls, with the parsing and writing handed to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Gives back Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or
        /// null; null also for text that is not JSON.
        /// </summary>
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try
            {
                using (var document = JsonDocument.Parse(json))
                {
                    return ToObject(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj);
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dictionary = new Dictionary<string, object>();
                    foreach (var property in element.EnumerateObject())
                        dictionary[property.Name] = ToObject(property.Value);
                    return dictionary;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in element.EnumerateArray())
                        list.Add(ToObject(item));
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long integer;
                    if (element.TryGetInt64(out integer))
                        return integer;
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
