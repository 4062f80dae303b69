/*
 * Carries the registration form fields with DataAnnotations rules, whose messages are reported
 * when a value fails, and shapes them for JSON. The plain password is left out of the payload, and
 * its MD5 hash goes out under the Password key instead.
 */
namespace CyviNia.GamerGift.Models.Request
{
    using CyviNia.GamerGift.Models.JsonConverters;
    using CyviNia.GamerGift.Utils;
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;

    [JsonObject]
    public class RegisterUserInfo
    {
        [JsonProperty("UserId")]
        public int Id { get; set; }

        [JsonProperty("Account")]
        [Required(ErrorMessage = "请填写账号")]
        [StringLength(20, MinimumLength = 6, ErrorMessage = "账号长度必须在 6 个字符到 20 个字符之间"), RegularExpression("^[a-z0-9]+$", ErrorMessage = "账号只能是小写字母和数字")]
        public string Account { get; set; }

        /// <summary>
        /// ByteArrayConverter decides how the image bytes are written in JSON.
        /// </summary>
        [JsonProperty("Avatar")]
        [JsonConverter(typeof(ByteArrayConverter))]
        public byte[] Avatar { get; set; }

        [JsonProperty("Email")]
        [Required(ErrorMessage = "请填写邮箱"), EmailAddress(ErrorMessage = "请填写正确的邮箱格式")]
        public string Email { get; set; }

        [JsonProperty("Name")]
        [Required(ErrorMessage = "请填写昵称"), StringLength(12, ErrorMessage = "昵称不能多于 12 个字符")]
        public string Nickname { get; set; }

        /// <summary>
        /// JsonIgnore keeps the plain text out of the payload, while validation still requires 6 to
        /// 20 ASCII letters or digits.
        /// </summary>
        [JsonIgnore]
        [Required(ErrorMessage = "请填写密码")]
        [RegularExpression("^[A-Za-z0-9]+$", ErrorMessage = "密码只能是大小写字母和数字"), StringLength(20, MinimumLength = 6, ErrorMessage = "密码长度必须在 6 个字符到 20 个字符之间")]
        public string Password { get; set; }
        
        /// <summary>
        /// The hash is computed from Password on every read, with two empty strings as the extra
        /// HashHelper arguments. With no setter, the value is written out but never filled from
        /// incoming JSON.
        /// </summary>
        [JsonProperty("Password")]
        public string PasswordWithMd5
        {
            get
            {
                return HashHelper.GenerateMd5Hash(Password, "", "");
            }
        }

        [JsonProperty("SuiKey")]
        public string RegisterKey { get; set; }
    }
}
