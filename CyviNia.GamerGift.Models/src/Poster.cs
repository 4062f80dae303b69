using System;
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models
{
    /// <summary>
    /// Homer动态广告信息实体
    /// </summary>
    [JsonObject]
    public class Poster
    {
        /// <summary>
        /// 游戏Id
        /// </summary>
        [JsonProperty("GgameId")]
        public int GameId { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        [JsonProperty("ShowId")]
        public int ShowId { get; set; }

        /// <summary>
        /// 游戏名称
        /// </summary>
        [JsonProperty("GameName")]
        public string GameName { get; set; }

        /// <summary>
        /// 广告文字
        /// </summary>
        [JsonProperty("GamePosterText")]
        public string Text { get; set; }

        /// <summary>
        /// 广告图片Url
        /// </summary>
        [JsonProperty("ShowPic")]
        public string ImageUrl { get; set; }

        /// <summary>
        /// 广告类型
        /// </summary>
        [JsonProperty("PosterType")]
        public PosterType Type { get; set; }
    }
}
