/*
 * Reads a size in megabytes, sent as text or number, into a byte count: the invariant-culture text
 * is parsed as a double, multiplied by 1024 twice and cut toward zero, so "512.5" gives 537395200;
 * null or empty gives 0, and writing throws.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models.JsonConverters
{
    /// <summary>
    /// 以MB为单位的大小文本转换为字节数的Json转换器
    /// </summary>
    public class MbStringToBytesLengthConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(long);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            string text = Convert.ToString(reader.Value, CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(text))
            {
                return 0L;
            }
            return (long)(double.Parse(text, CultureInfo.InvariantCulture) * 1024 * 1024);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
