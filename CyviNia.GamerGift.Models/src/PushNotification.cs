/*
 * Carries one push notification read from JSON, with each property bound to a short server field
 * name such as Pid or Gid. It holds data only.
 */
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models
{
    /// <summary>
    /// 推送通知的对象
    /// </summary>
    [JsonObject]
    public class PushNotification
    {
        [JsonProperty("Pid")]
        public int Id { get; set; }

        [JsonProperty("Gid")]
        public int GameId { get; set; }

        [JsonProperty("IcoUrl")]
        public string Icon { get; set; }

        [JsonProperty("GName")]
        public string GameName { get; set; }

        [JsonProperty("PushContent")]
        public string Content { get; set; }
    }
}
