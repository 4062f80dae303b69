/*
 * Reads the server's time text into a DateTime by the exact pattern yyyy-MM-dd HH:mm:ss in the
 * invariant culture, giving a DateTime whose Kind is Unspecified; writing throws.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models.JsonConverters
{
    /// <summary>
    /// 服务器时间文本（yyyy-MM-dd HH:mm:ss）的Json转换器
    /// </summary>
    public class DateTimeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            string text = reader.Value as string;
            // Null, empty or non-string values give DateTime.MinValue instead of throwing; text in
            // any other layout, such as one with a T between date and time, makes ParseExact throw
            // FormatException.
            if (string.IsNullOrEmpty(text))
            {
                return default(DateTime);
            }
            return DateTime.ParseExact(text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
