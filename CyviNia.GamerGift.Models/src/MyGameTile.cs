/*
 * Holds one game entry read from JSON by Newtonsoft.Json, binding server field names to
 * properties. LastPlayTime and RequiredAdminPermission are read through custom converters.
 * SuitableSize turns a "0" value into null as it is set.
 */
using System;
using CyviNia.GamerGift.Models.JsonConverters;
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models
{
    /// <summary>
    /// 我的游戏Tile对象
    /// </summary>
    [JsonObject]
    public class MyGameTile
    {
        /// <summary>
        /// 最新游戏图标
        /// </summary>
        [JsonProperty("icon")]
        public string Icon { get; set; }

        /// <summary>
        /// 游戏Id
        /// </summary>
        [JsonProperty("GgameId")]
        public int Id { get; set; }

        /// <summary>
        /// 最近游戏时间
        /// </summary>
        [JsonProperty("LastPlayTime"), JsonConverter(typeof(DateTimeConverter))]
        public DateTime LastPlayTime { get; set; }

        /// <summary>
        /// 游戏名称
        /// </summary>
        [JsonProperty("GameName")]
        public string Name { get; set; }

        /// <summary>
        /// 是否需要管理员权限启动
        /// </summary>
        [JsonProperty("RequiredAdminPermission"), JsonConverter(typeof(RequiredAdminPermissionConverter))]
        public bool RequiredAdminPermission { get; set; }

        /// <summary>
        /// Backing field for SuitableSize. It is null when nothing was set or when the JSON carried
        /// "0".
        /// </summary>
        private string _suitableSize;
        /// <summary>
        /// 适合大小
        /// </summary>
        [JsonProperty("DPI")]
        public string SuitableSize
        {
            get { return _suitableSize; }
            // A value of exactly "0", such as "DPI": "0", is stored as null, so callers test
            // SuitableSize for null rather than comparing strings. Any other value, including an
            // empty string, is kept as given.
            set { _suitableSize = value == "0" ? null : value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        [JsonProperty("Classification")]
        public int Type { get; set; }

        /// <summary>
        /// 游戏路径
        /// </summary>
        [JsonProperty("GameUrl")]
        public string Url { get; set; }
    }
}
