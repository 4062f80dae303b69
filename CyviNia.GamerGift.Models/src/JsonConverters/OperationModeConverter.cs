/*
 * Turns a JSON string into OperationMode flags by looking for keywords in it and OR-ing one flag
 * per keyword found. Only reading is supported: writing throws.
 */
using System;
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models.JsonConverters
{
    /// <summary>
    /// 操作方式的Json转换器
    /// </summary>
    public class OperationModeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Tokens that are not strings, such as numbers or JSON null, give null here and so
            // yield None.
            string targetString = reader.Value as string;
            OperationMode result = OperationMode.None;

            if (targetString == null)
            {
                return result;
            }

            // "Key" inside "VirtualKey" is not counted, so only virtual keys leave MouseKey unset.
            if (targetString.Replace("VirtualKey", string.Empty).Contains("Key"))
            {
                result |= OperationMode.MouseKey;
            }
            if (targetString.Contains("Touch"))
            {
                result |= OperationMode.Touch;
            }
            if (targetString.Contains("Virtual"))
            {
                result |= OperationMode.VirtualKey;
            }
            if (targetString.Contains("Gravity"))
            {
                result |= OperationMode.GravitySensor;
            }

            // A string with no keyword at all returns None.
            return result;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

    }
}
