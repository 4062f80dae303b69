/*
 * Serializes a GameTypeFilter flags value as a JSON array of integer game-type ids for outgoing
 * requests, and throws if asked to read one back. Each set flag appends its id in a fixed order,
 * so the ids come out ascending.
 */
namespace CyviNia.GamerGift.Models.JsonConverters
{
    using CyviNia.GamerGift.Models.Request;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    public class GameTypeFilterConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(GameTypeFilter);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            GameTypeFilter filter = (GameTypeFilter)value;
            List<int> gameTypes = new List<int>();
            // HasFlag tests each flag on its own, so a value combining WebGame and HololensGame
            // writes [1, 3], and a value with none of the four flags writes [].
            if (filter.HasFlag(GameTypeFilter.WebGame))
            {
                gameTypes.Add(1);
            }
            if (filter.HasFlag(GameTypeFilter.ClientGame))
            {
                gameTypes.Add(2);
            }
            if (filter.HasFlag(GameTypeFilter.HololensGame))
            {
                gameTypes.Add(3);
            }
            if (filter.HasFlag(GameTypeFilter.VirtualRealityGame))
            {
                gameTypes.Add(4);
            }
            serializer.Serialize(writer, gameTypes);
        }
    }
}
