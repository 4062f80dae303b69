/*
 * Writes a byte array to JSON as an array of numbers, one per byte, so new byte[] { 1, 255 } comes
 * out as [1,255] instead of the Base64 text Json.NET writes by default. A null array is written as
 * JSON null, and reading throws NotSupportedException.
 */
using System;
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models.JsonConverters
{
    /// <summary>
    /// 字节数组写为数字数组（0–255）的Json转换器
    /// </summary>
    public class ByteArrayConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(byte[]);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            writer.WriteStartArray();
            foreach (byte b in (byte[])value)
            {
                writer.WriteValue(b);
            }
            writer.WriteEndArray();
        }
    }
}
