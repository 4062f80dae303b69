/*
 * Uses the same Base64-of-JSON round trip for the launch checker's ExecuteMaximum flag, game name
 * and window title.
 */
namespace CyviNia.GamerGift.Communication
{
    using CyviNia.GamerGift.Extensions;

    using Newtonsoft.Json;

    public class YiWanGameLaunchedCheckerParameter
    {
        #region P R O P E R T I E S

        public bool ExecuteMaximum { get; set; }

        public string GameName { get; set; }

        public string WindowTitle { get; set; }

        #endregion

        #region I M P L E M E N T A T I O N

        public static YiWanGameLaunchedCheckerParameter FromCommandLineParameter(string[] args)
        {
            // Only args[0] is decoded. Exceptions from a missing argument or malformed text reach
            // the caller uncaught.
            var json = args[0].Base64Decode();
            return JsonConvert.DeserializeObject<YiWanGameLaunchedCheckerParameter>(json);
        }


        public string ToCommandLineParameter()
        {
            // All three public properties are serialized, so the receiving side gets each of them
            // back.
            var json = JsonConvert.SerializeObject(this);
            return json.Base64Encode();
        }

        #endregion
    }
}
