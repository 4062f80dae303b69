/*
 * Describes one label attached to a game, read from JSON as an id and name pair.
 */
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models
{
    [JsonObject]
    public class GameTag
    {
        [JsonProperty(PropertyName = "LabelId")]
        public string Id { get; set; }
        [JsonProperty(PropertyName = "LabelName")]
        public string Name { get; set; }
    }
}
