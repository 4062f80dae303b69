/*
 * Serializes a GameLanguageFilter value as a JSON array of integer language ids for outgoing
 * requests, and throws if asked to read one back. Only the Chinese flag is checked.
 */
namespace CyviNia.GamerGift.Models.JsonConverters
{
    using CyviNia.GamerGift.Models.Request;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    public class GameLanguageFilterConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(GameLanguageFilter);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            GameLanguageFilter filter = (GameLanguageFilter)value;
            List<int> gameLanguageIds = new List<int>();
            // Chinese maps to id 0, so the array is either [0] or, without that flag, [].
            if (filter.HasFlag(GameLanguageFilter.Chinese))
            {
                gameLanguageIds.Add(0);
            }
            serializer.Serialize(writer, gameLanguageIds);
        }
    }
}
