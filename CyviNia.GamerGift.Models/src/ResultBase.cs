using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models
{
    /// <summary>
    /// 接口返回结果类型的基类型
    /// </summary>
    [JsonObject]
    public class ResultBase
    {
        /// <summary>
        /// 服务器返回的结果状态码
        /// </summary>
        [JsonProperty("response_Status")]
        public int StatusCode { get; set; }
    }
}
