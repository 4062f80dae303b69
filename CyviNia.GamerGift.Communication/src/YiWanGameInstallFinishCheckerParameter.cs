/*
 * Carries the game id, names, icon URL and paths for the install-finish checker as a single
 * command-line argument. The argument is the Base64 of the object's JSON, and
 * FromCommandLineParameter undoes ToCommandLineParameter.
 */
namespace CyviNia.GamerGift.Communication
{
    using CyviNia.GamerGift.Extensions;

    using Newtonsoft.Json;

    public class YiWanGameInstallFinishCheckerParameter
    {
        #region P R O P E R T I E S

        public int GameId { get; set; }

        public string OemChannelIdIn360 { get; set; }

        public string GameName { get; set; }

        public string IconUrl { get; set; }

        public string RunnerPath { get; set; }

        public string GamerGiftPath { get; set; }

        public string YiWanGameId { get; set; }

        #endregion

        #region I M P L E M E N T A T I O N

        public static YiWanGameInstallFinishCheckerParameter FromCommandLineParameter(string[] args)
        {
            // Unlike UpdaterStartupParameter, nothing is caught here: an empty array or malformed
            // input throws to the caller instead of returning null.
            var json = args[0].Base64Decode();
            return JsonConvert.DeserializeObject<YiWanGameInstallFinishCheckerParameter>(json);
        }


        public string ToCommandLineParameter()
        {
            var json = JsonConvert.SerializeObject(this);
            return json.Base64Encode();
        }

        #endregion
    }
}
