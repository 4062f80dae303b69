/*
 * Reads a comma-separated JSON string into a string array and drops empty entries, so
 * "zh-CN,,en-US," gives zh-CN and en-US; entries are not trimmed, a null or non-string value gives
 * null, and writing throws.
 */
using System;
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models.JsonConverters
{
    /// <summary>
    /// 以逗号分隔的文本转换为字符串数组的Json转换器
    /// </summary>
    public class DeserializeStringSplitConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string[]);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return (reader.Value as string)?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
