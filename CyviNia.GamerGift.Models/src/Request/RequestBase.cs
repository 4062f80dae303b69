/*
 * Builds the top-level request envelope: a header plus feedback, game-list and user sections.
 * UserInfo is typed object, so any user model can sit there.
 */
namespace CyviNia.GamerGift.Models.Request
{
    using Newtonsoft.Json;

    [JsonObject]
    public class RequestBase
    {
        [JsonProperty("feedBackInfo")]
        public FeedbackInfo FeedbackInfo { get; set; }

        [JsonProperty("gameListInfo")]
        public GetGameListSetting GetGameListSetting { get; set; }

        [JsonProperty("header")]
        public RequestHeaderBase Header { get; set; }

        [JsonProperty("userinfo")]
        public object UserInfo { get; set; }
    }
}
