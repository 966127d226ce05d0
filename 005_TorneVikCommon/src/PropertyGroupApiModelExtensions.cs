using System.Collections.Generic;
using System.Text.Json;

namespace TorneVik.Common
{
    public static class PropertyGroupApiModelExtensions
    {
        /// <summary>
        /// The properties in PropertiesJson by name: a JSON string as the string itself, any other
        /// value as its JSON text. Empty when there is no JSON.
        /// </summary>
        public static Dictionary<string, object> Deserialize(this PropertyGroupApiModel model)
        {
            var properties = new Dictionary<string, object>();
            if (string.IsNullOrEmpty(model.PropertiesJson))
                return properties;
            using (var document = JsonDocument.Parse(model.PropertiesJson))
            {
                foreach (var property in document.RootElement.EnumerateObject())
                    properties[property.Name] = ValueOf(property.Value);
            }
            return properties;
        }

        /// <summary>
        /// A map, or the JSON text of an object, as string-to-string pairs; values that are not
        /// strings keep their JSON text.
        /// </summary>
        public static Dictionary<string, string> CoerceMap(this object value)
        {
            var map = value as IDictionary<string, string>;
            if (map != null)
                return new Dictionary<string, string>(map);
            var result = new Dictionary<string, string>();
            using (var document = JsonDocument.Parse(value.ToString()))
            {
                foreach (var property in document.RootElement.EnumerateObject())
                    result[property.Name] = ValueOf(property.Value);
            }
            return result;
        }

        private static string ValueOf(JsonElement element)
        {
            return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
        }
    }
}
