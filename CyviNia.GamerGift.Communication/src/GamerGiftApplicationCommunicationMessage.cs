/*
 * A Newtonsoft.Json-serializable message that holds a command, free text, extra string key/value
 * data and the loader process id it is meant for.
 */
namespace CyviNia.GamerGift.Communication
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    [JsonObject]
    public class GamerGiftApplicationCommunicationMessage
    {
        #region P R O P E R T I E S

        private Dictionary<string, string> _extraData;

        public GamerGiftApplicationCommunicationMessageCommand Command { get; set; }


        public Dictionary<string, string> ExtraData
        {
            get
            {
                // Creates the dictionary on first read, so readers never get null, even after
                // ExtraData was set to null or the JSON left it out.
                _extraData = _extraData ?? new Dictionary<string, string>();
                return _extraData;
            }
            set => _extraData = value;
        }


        public string Message { get; set; }

        public int TargetLoaderProcessId { get; set; }

        #endregion
    }
}
