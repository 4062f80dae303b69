/*
 * Holds per-request header fields, serialized under the JsonProperty keys: client identity,
 * versions, command, game and server ids, language, OEM key and signature.
 */
namespace CyviNia.GamerGift.Models.Request
{
    using Newtonsoft.Json;

    [JsonObject]
    public class RequestHeaderBase
    {
        /// <summary>
        /// ClientIdentity, Language, OemKey and Sign are virtual, so a derived header can supply
        /// its own values while keeping these JSON keys.
        /// </summary>
        [JsonProperty("Device")]
        public virtual string ClientIdentity { get; set; }

        [JsonProperty("client_version")]
        public string ClientVersion { get; set; }

        [JsonProperty("gameEngine_version")]
        public string GameEngineVersion { get; set; }

        [JsonProperty("cmd")]
        public string Command { get; set; }

        [JsonProperty("GameId")]
        public string GameId { get; set; }
        
        [JsonProperty("Language")]
        public virtual string Language { get; set; }

        [JsonProperty("OemSecretId")]
        public virtual string OemKey { get; set; }

        [JsonProperty("ServerId")]
        public long ServerId { get; set; }

        [JsonProperty("Sign")]
        public virtual string Sign { get; set; }
    }
}
