/*
 * Describes one game server read from JSON: its numeric id, name, open date and address. The open
 * date is parsed by the same DateTimeConverter that GameInfo uses.
 */
using CyviNia.GamerGift.Models.JsonConverters;
using Newtonsoft.Json;
using System;

namespace CyviNia.GamerGift.Models
{
    [JsonObject]
    public class GameServerInfo
    {
        [JsonProperty(PropertyName = "ServerId")]
        public long Id { get; set; }
        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }
        /// <summary>
        /// The JSON key "ServerStartDate" maps onto OpenDate through the converter, not through
        /// default date parsing.
        /// </summary>
        [JsonProperty(PropertyName = "ServerStartDate"), JsonConverter(typeof(DateTimeConverter))]
        public DateTime OpenDate { get; set; }
        [JsonProperty(PropertyName = "ServerUrl")]
        public string Url { get; set; }
    }
}
