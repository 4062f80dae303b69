/*
 * Holds the game-list query options that RequestBase sends under gameListInfo, with JSON key names
 * taken from the JsonProperty attributes.
 */
namespace CyviNia.GamerGift.Models.Request
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    [JsonObject]
    public class GetGameListSetting
    {
        [JsonProperty("isGetGamesByName")]
        public bool IsGetGamesByName { get; set; }

        [JsonProperty("KeyWords")]
        public string Keyword { get; set; }

        [JsonProperty("GetAllGames")]
        public bool GetAllGames { get; set; }

        [JsonProperty("OperationMode")]
        public int OperationMode { get; set; }

        [JsonProperty("OfflineMode")]
        public bool OfflineMode { get; set; }

        /// <summary>
        /// Sent as a single int under GameLangId, not as the id array that
        /// GameLanguageFilterConverter writes.
        /// </summary>
        [JsonProperty("GameLangId")]
        public int SupportLanguage { get; set; }

        [JsonProperty("LabelList")]
        public List<int> LabelIds { get; set; }

        [JsonProperty("SequenceType")]
        public GameListOrderBy OrderBy { get; set; }
        
        /// <summary>
        /// By default all games are requested, OperationMode and SupportLanguage are -1, and games
        /// come newest-created first. LabelIds stays null unless it is set.
        /// </summary>
        public GetGameListSetting()
        {
            GetAllGames = true;
            OperationMode = -1;
            SupportLanguage = -1;
            OrderBy = GameListOrderBy.CreateTimeDescending;
        }
    }
}
