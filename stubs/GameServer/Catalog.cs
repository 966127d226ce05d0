// Stands in for the game's server: its catalog, what an operator sets on a real server (commodities, tournaments,
// towers, store listings, events, settings ...). It is one plain data file, catalog.json: a part for each area of the
// game, in it a section for each kind, its entries in the shape of the project's DTOs. A time is written relative to now ("now", "now+2d", "now-3h",
// "now+30m"), so that what runs, runs whenever the server starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GameServer
{
    internal class Catalog
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter(), new RelativeTime() }
        };

        private readonly JsonElement _sections;

        private Catalog(JsonElement sections)
        {
            _sections = sections;
        }

        public static Catalog Load()
        {
            return new Catalog(JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "catalog.json"))).RootElement);
        }

        // A section ("store.commodities") read afresh as the DTOs it holds, so that what a route changes in it stays in
        // that route's answer.
        public T Get<T>(string section) where T : new()
        {
            var element = _sections;
            foreach (var name in section.Split('.'))
            {
                if (element.ValueKind != JsonValueKind.Object || !element.TryGetProperty(name, out element))
                {
                    return new T();
                }
            }
            return element.Deserialize<T>(Options);
        }

        private class RelativeTime : JsonConverter<DateTime>
        {
            public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                var text = reader.GetString();
                if (!text.StartsWith("now"))
                {
                    return DateTime.Parse(text).ToUniversalTime();
                }
                var offset = text.Substring(3);
                if (offset.Length == 0)
                {
                    return DateTime.UtcNow;
                }
                var amount = double.Parse(offset.Substring(0, offset.Length - 1));
                switch (offset[offset.Length - 1])
                {
                    case 'd': return DateTime.UtcNow.AddDays(amount);
                    case 'h': return DateTime.UtcNow.AddHours(amount);
                    case 'm': return DateTime.UtcNow.AddMinutes(amount);
                    default: return DateTime.UtcNow.AddSeconds(amount);
                }
            }

            public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
            {
                writer.WriteStringValue(value);
            }
        }
    }
}
