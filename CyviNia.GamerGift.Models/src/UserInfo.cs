using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models
{
    /// <summary>
    /// 游客信息的对象
    /// </summary>
    [JsonObject]
    public class UserInfo
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        [JsonProperty("UserId")]
        public long Id { get; set; }

        /// <summary>
        /// 用户昵称
        /// </summary>
        [JsonProperty("Name")]
        public string Nickname { get; set; }

        /// <summary>
        /// 用户头像路径
        /// </summary>
        [JsonProperty("Avatar")]
        public string AvatarUrl { get; set; }

        /// <summary>
        /// 用户Cookie
        /// </summary>
        [JsonProperty("cookie_user")]
        public string Cookie { get; set; }
    }
}
