using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models
{
    /// <summary>
    /// 带有泛型结果类型的接口返回结果类型的基类型
    /// </summary>
    /// <typeparam name="T">结果类型</typeparam>
    [JsonObject]
    public class ResultBase<T> : ResultBase
    {
        /// <summary>
        /// 返回结果
        /// </summary>
        [JsonIgnore]
        public T Result { get; set; }
    }
}
