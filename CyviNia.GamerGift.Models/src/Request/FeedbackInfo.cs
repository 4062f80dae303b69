/*
 * Gathers the fields of a feedback submission for JSON serialization and fills machine details on
 * demand. The device ID comes from the MAC address and the language from the current culture.
 * Model and manufacturer come from a WMI query on Win32_ComputerSystem. Each such getter caches
 * its first non-null result in a backing field, so later reads repeat the lookup only while it has
 * produced nothing. Values set by the caller take the place of these defaults.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Management;
using CyviNia.GamerGift.Utils;
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models.Request
{
    /// <summary>
    /// 问题反馈提交数据实体
    /// </summary>
    [JsonObject]
    public class FeedbackInfo
    {
        private string _clientIdentity;
        /// <summary>
        /// 机器标识
        /// </summary>
        [JsonProperty("DeviceID")]
        public string ClientIdentity { get
            {
                // The ?? keeps only a non-null cached value, so assigning null makes the next read
                // look up the MAC address again.
                _clientIdentity = _clientIdentity ?? LanInformation.GetMacAddress();
                return _clientIdentity;
            }
            set { _clientIdentity = value; }
        }

        private string _deviceName;
        /// <summary>
        /// 设备型号
        /// </summary>
        [JsonProperty("Model")]
        public string DeviceName
        {
            get
            {
                if (_deviceName == null)
                {
                    // The searcher and its result collection are each disposed once the loop ends,
                    // because both hold WMI resources.
                    using (ManagementObjectSearcher mos = new ManagementObjectSearcher("select * from Win32_ComputerSystem"))
                    using (ManagementObjectCollection results = mos.Get())
                    {
                        // Takes the Model of the first object that yields one. If an object's
                        // Model is null, ToString throws, the exception is swallowed and the loop
                        // moves on. With no usable object, _deviceName stays null, the property
                        // returns null, and the query runs again on the next read.
                        foreach (ManagementBaseObject mo in results)
                        {
                            try
                            {
                                _deviceName = mo.Properties["Model"].Value.ToString();
                                break;
                            }
                            catch (Exception)
                            { }
                        }
                    }
                }
                return _deviceName;
            }
            set { _deviceName = value; }
        }

        /// <summary>
        /// 邮箱地址
        /// </summary>
        [JsonProperty("Email")]
        public string Email { get; set; }

        /// <summary>
        /// 反馈内容
        /// </summary>
        [JsonProperty("Content")]
        public string FeedbackContent { get; set; }

        /// <summary>
        /// 反馈类型
        /// </summary>
        [JsonProperty("FeedBackType")]
        public int FeedbackType { get; set; }

        /// <summary>
        /// 游戏Id
        /// </summary>
        [JsonProperty("GameId")]
        public string GameId { get; set; }

        private string _language;
        /// <summary>
        /// 语言
        /// </summary>
        [JsonProperty("Lang")]
        public string Language
        {
            get
            {
                // DisplayName gives a readable name such as "English (United States)", not a
                // culture code such as "en-US".
                _language = _language ?? CultureInfo.CurrentCulture.DisplayName;
                return _language;
            }
            set { _language = value; }
        }

        private string _manufacturers;
        /// <summary>
        /// 厂商
        /// </summary>
        [JsonProperty("Manufacturers")]
        public string Manufacturers
        {
            get
            {
                if(_manufacturers == null)
                {
                    // Runs the same query as DeviceName but separately. The two properties each
                    // open their own searcher and cache independently, so reading both queries WMI
                    // twice.
                    using (ManagementObjectSearcher mos = new ManagementObjectSearcher("select * from Win32_ComputerSystem"))
                    using (ManagementObjectCollection results = mos.Get())
                    {
                        foreach (ManagementBaseObject mo in results)
                        {
                            try
                            {
                                // As with Model, a missing Manufacturer value throws inside the
                                // try and that object is skipped. The field stays null if no
                                // object supplies one.
                                _manufacturers = mo.Properties["Manufacturer"].Value.ToString();
                                break;
                            }
                            catch (Exception)
                            { }
                        }
                    }
                }
                return _manufacturers;
            }
            set { _manufacturers = value; }
        }

        /// <summary>
        /// 用户Id
        /// </summary>
        [JsonProperty("UserId")]
        public int UserId { get; set; }
    }
}
