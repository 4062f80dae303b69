/*
 * Supplies request header values that fill themselves in on first read. ClientIdentity takes the
 * MAC address, Language takes the current culture's display name, and Sign hashes ClientIdentity
 * with two fixed strings. Each getter caches its result in a backing field, so a non-null value
 * set beforehand replaces the default. Setting null makes the next read compute the default again.
 */
using System.Globalization;
using CyviNia.GamerGift.Utils;
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models.Request
{
    /// <summary>
    /// 默认的接口请求头部
    /// </summary>
    [JsonObject]
    public class DefaultRequestHeader : RequestHeaderBase
    {
        private string _clientIdentity;
        /// <summary>
        /// 客户端唯一标识符
        /// </summary>
        [JsonProperty("Device")]
        public override string ClientIdentity
        {
            get
            {
                _clientIdentity = _clientIdentity ?? LanInformation.GetMacAddress();
                return _clientIdentity;
            }
            set { _clientIdentity = value; }
        }

        private string _language;
        /// <summary>
        /// 请求语言
        /// </summary>
        [JsonProperty("Language")]
        public override string Language
        {
            get
            {
                _language = _language ?? CultureInfo.CurrentCulture.DisplayName;
                return _language;
            }
            set { _language = value; }
        }

        private string _sign;
        /// <summary>
        /// 数据签名
        /// </summary>
        [JsonProperty("Sign")]
        public override string Sign
        {
            get
            {
                // Sign reads ClientIdentity, so a ClientIdentity set before the first Sign read is
                // what gets hashed. Changing ClientIdentity afterwards leaves the cached Sign as
                // it was.
                _sign = _sign ?? HashHelper.GenerateMd5Hash(ClientIdentity, "<SIGN_PARAMETER_1>", "<SIGN_PARAMETER_2>");
                return _sign;
            }
            set { _sign = value; }
        }
    }
}
