/*
 * Describes one game as the service sends it in JSON, mapping the service's key names onto clearer
 * property names. Dates, size, languages, pictures, download and admin flags and operation modes
 * are read through custom JsonConverter types instead of direct binding. Because of this, the
 * property types here (long, string arrays, bool, OperationMode) are what the converters must
 * produce. SuitableSize turns an empty string into null in its setter, so every assignment passes
 * through that rule, including deserialization.
 */
using CyviNia.GamerGift.Models.JsonConverters;
using Newtonsoft.Json;
using System;

namespace CyviNia.GamerGift.Models
{
    [JsonObject]
    public class GameInfo
    {
        [JsonProperty(PropertyName = "AgeRating")]
        public int AgeRating { get; set; }
        /// <summary>
        /// Backing field for SuitableSize, which holds null in place of an empty string.
        /// </summary>
        private string _suitableSize;
        [JsonProperty(PropertyName = "PayUrl")]
        public string ChargeUrl { get; set; }
        /// <summary>
        /// The JSON key is spelled "CreatTime", and the attribute must keep that spelling or the
        /// date is not bound.
        /// </summary>
        [JsonConverter(typeof(DateTimeConverter)), JsonProperty(PropertyName = "CreatTime")]
        public DateTime CreateTime { get; set; }
        [JsonProperty(PropertyName = "GameDescription")]
        public string Description { get; set; }
        [JsonProperty(PropertyName = "DownloadUrl")]
        public string DownloadUrl { get; set; }
        [JsonConverter(typeof(MbStringToBytesLengthConverter)), JsonProperty(PropertyName = "GameSize")]
        public long GameSize { get; set; }
        [JsonProperty(PropertyName = "GameIco")]
        public string Icon { get; set; }
        [JsonConverter(typeof(DeserializeStringSplitConverter)), JsonProperty(PropertyName = "Languages")]
        public string[] Languages { get; set; }
        [JsonProperty(PropertyName = "GameName")]
        public string Name { get; set; }
        /// <summary>
        /// Unlike SupportOffline below, this flag goes through a converter, so the wire value need
        /// not be a JSON boolean.
        /// </summary>
        [JsonProperty(PropertyName = "NeedDownload"), JsonConverter(typeof(IntegerToBooleanConverter))]
        public bool NeedDownload { get; set; }
        [JsonConverter(typeof(DeserializeStringSplitConverter)), JsonProperty(PropertyName = "Pics")]
        public string[] Photos { get; set; }
        [JsonProperty(PropertyName = "PublisherId")]
        public int PublisherId { get; set; }
        [JsonProperty(PropertyName = "PublisherName")]
        public string PublisherName { get; set; }
        [JsonConverter(typeof(RequiredAdminPermissionConverter)), JsonProperty(PropertyName = "RequiredAdminPermission")]
        public bool RequiredAdminPermission { get; set; }
        [JsonProperty(PropertyName = "DPI")]
        public string SuitableSize
        {
            get => _suitableSize;
            // Only an exact empty string becomes null; whitespace or other text is kept as given.
            // Example: "" becomes null, while " " stays " ".
            set => _suitableSize = value == string.Empty ? null : value;
        }
        [JsonProperty(PropertyName = "SupportOffline")]
        public bool SupportOffline { get; set; }
        [JsonConverter(typeof(OperationModeConverter)), JsonProperty(PropertyName = "OperationModes")]
        public OperationMode SupportOperationMode { get; set; }
        [JsonProperty(PropertyName = "GameLabels")]
        public GameTag[] Tags { get; set; }
        [JsonProperty(PropertyName = "Classification")]
        public int Type { get; set; }
        [JsonConverter(typeof(DateTimeConverter)), JsonProperty(PropertyName = "UpdateTime")]
        public DateTime UpdateTime { get; set; }
        [JsonProperty(PropertyName = "PlayUrl")]
        public string Url { get; set; }
        [JsonProperty(PropertyName = "GameVersion")]
        public string Version { get; set; }
        /// <summary>
        /// The key "yiwan_Gid" is kept as a string here, unlike the integer Id of GameTile.
        /// </summary>
        [JsonProperty(PropertyName = "yiwan_Gid")]
        public string YiWanGameId { get; set; }
    }
}
