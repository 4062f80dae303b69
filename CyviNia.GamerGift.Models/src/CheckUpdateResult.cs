/*
 * Holds the answer to an update check, read from JSON: update links for the client and game
 * engine, their versions on the server, and release notes. HasUpdate compares the server's client
 * version with the running program's version and is left out of JSON output.
 */
using Newtonsoft.Json;
using System;
using System.Reflection;

namespace CyviNia.GamerGift.Models
{
    [JsonObject]
    public class CheckUpdateResult : ResultBase
    {
        [JsonProperty(PropertyName = "UpdateLink")]
        public string ClientUpdateLink { get; set; }
        [JsonProperty(PropertyName = "server_Version")]
        public Version ServerClientVersion { get; set; }
        [JsonProperty(PropertyName = "GameEngine_Version")]
        public Version ServerGameEngineVersion { get; set; }
        [JsonProperty(PropertyName = "GameEngineLink")]
        public string GameEngineUpdateLink { get; set; }
        [JsonProperty(PropertyName = "UpdateContent")]
        public string UpdateContent { get; set; }
        [JsonIgnore]
        public bool HasUpdate
        {
            get
            {
                Version targetAssemblyVersion = Assembly.GetEntryAssembly()?.GetName().Version;
                return targetAssemblyVersion != null && ServerClientVersion > targetAssemblyVersion;
            }
        }
    }
}
