using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models
{
    /// <summary>
    /// 声明游客卡是否可用的接口的结果对象
    /// </summary>
    [JsonObject]
    public class GetGuestLoginUseableResult : ResultBase
    {
        /// <summary>
        /// 游客卡是否可用
        /// </summary>
        [JsonProperty("GuestSignStatus")]
        public int GuestLoginUseable { get; set; }
    }
}
