/*
 * Returns two server lists from one JSON reply: all servers, and the servers the player has played
 * on.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CyviNia.GamerGift.Models
{
    [JsonObject]
    public class GetGameServersResult : ResultBase
    {
        [JsonProperty(PropertyName = "ServerList")]
        public IReadOnlyList<GameServerInfo> AllServers { get; set; }
        [JsonProperty(PropertyName = "MyServerList")]
        public IReadOnlyList<GameServerInfo> PlayedServers { get; set; }
    }
}
