/*
 * Packs the updater settings (versions, update links, the GamerGift path, update content and the
 * StartUpBy value) into one command-line argument. It serializes them to JSON and Base64-encodes
 * the result, and FromCommandLineParameter reverses both steps. Base64 output has no spaces or
 * quotes, so the JSON stays one argument.
 */
namespace CyviNia.GamerGift.Communication
{
    using System;

    using CyviNia.GamerGift.Extensions;

    using Newtonsoft.Json;

    public class UpdaterStartupParameter
    {
        #region P R O P E R T I E S

        public string StartUpBy { get; set; }

        public string GameEngineUpdateLink { get; set; }

        public string GameEngineVersion { get; set; }

        public string GamerGiftPath { get; set; }

        public string GamerGiftUpdateLink { get; set; }

        public string GamerGiftVersion { get; set; }

        public string UpdateContent { get; set; }

        #endregion

        #region I M P L E M E N T A T I O N

        public static UpdaterStartupParameter FromCommandLineParameter(string[] args)
        {
            try
            {
                // Only args[0] is read. An empty array, or any failure while decoding or
                // deserializing, is caught and returns null.
                var json = args[0].Base64Decode();
                return JsonConvert.DeserializeObject<UpdaterStartupParameter>(json);
            }
            catch (Exception)
            {
                return null;
            }
        }


        public string ToCommandLineParameter()
        {
            var json = JsonConvert.SerializeObject(this);
            return json.Base64Encode();
        }

        #endregion
    }
}
