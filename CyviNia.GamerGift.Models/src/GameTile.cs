/*
 * Holds the short form of a game used in listings: heat, icon, id, name and recommendation text.
 */
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models
{
    [JsonObject]
    public class GameTile
    {
        [JsonProperty(PropertyName = "Heat")]
        public int Heat { get; set; }
        [JsonProperty(PropertyName = "icon")]
        public string Icon { get; set; }
        /// <summary>
        /// The JSON key is spelled "GgameId" with two g's, and it must match exactly for Id to
        /// bind.
        /// </summary>
        [JsonProperty(PropertyName = "GgameId")]
        public int Id { get; set; }
        [JsonProperty(PropertyName = "GameName")]
        public string Name { get; set; }
        [JsonProperty(PropertyName = "EditorChoice")]
        public string Recommendation { get; set; }
    }
}
