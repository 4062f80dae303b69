/*
 * Reads a JSON value as a bool that is true for anything non-zero, so 0 gives false and 2 or -1
 * true; Convert.ToInt64 also accepts numeric strings, turns null into 0, and writing throws.
 */
using System;
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models.JsonConverters
{
    /// <summary>
    /// 整数转换为布尔值的Json转换器，非零为true
    /// </summary>
    public class IntegerToBooleanConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(bool);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return Convert.ToInt64(reader.Value) != 0;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
