/*
 * Sends user account requests (profile update, device-based fast login, password login and
 * registration) to a single server address as JSON POST bodies, and turns each reply into a
 * ResultBase<UserInfo>. Each public method builds a RequestBase whose header names a command and
 * serializes it with Newtonsoft.Json. It posts the body through a fresh HttpClient from
 * CreateHttpClient, then parses the reply twice: once for the Result object and once for the
 * StatusCode. No state is shared between calls, so the methods can be called in any order.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using CyviNia.GamerGift.Models;
using CyviNia.GamerGift.Models.Request;
using CyviNia.GamerGift.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CyviNia.GamerGift.Services
{
    /// <summary>
    ///     用户服务
    /// </summary>
    public class UserService : IUserService
    {
        /// <inheritdoc />
        public async Task<ResultBase<UserInfo>> ComplementInformationAsync(long userId, string account,
            string password, string email, string nickName, byte[] avatar, string registerKey)
        {
            // nickName must not be null, since Contains on null throws NullReferenceException. Any
            // name containing this keyword is rejected, and FastLoginAsync sends exactly this
            // keyword as its nickname.
            if (nickName.Contains("匿名"))
                throw new ArgumentException("昵称中不允许包含关键字,相似昵称将会被自动修改");

            // userId is narrowed to int when filling Id. The password is passed through as given
            // and is not hashed here.
            var request = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "UpdateUserInfo",
                    OemKey = Constants.OemKey
                },
                UserInfo = new RegisterUserInfo
                {
                    Id = (int) userId,
                    Account = account,
                    Password = password,
                    Email = email,
                    Nickname = nickName,
                    Avatar = avatar,
                    RegisterKey = registerKey
                }
            };
            var content = new StringContent(JsonConvert.SerializeObject(request));
            using (var httpClient = CreateHttpClient())
            {
                // The HTTP status of the reply is not checked; whatever body comes back is parsed
                // below.
                var response = await httpClient.PostAsync(Constants.ServerAddress, content);
                var responseString = await response.Content.ReadAsStringAsync();
                UserInfo result;
                try
                {
                    // Result and status are parsed separately so that one can fail without losing
                    // the other. For example, a body of {"StatusCode":0} yields a null result with
                    // code 0, and a missing Result key gives null through ?. instead of throwing.
                    result = JsonConvert.DeserializeObject<JObject>(responseString)["Result"]?.ToObject<UserInfo>();
                }
                catch (Exception)
                {
                    result = null;
                }

                int code;
                try
                {
                    code = JsonConvert.DeserializeObject<ResultBase>(responseString).StatusCode;
                }
                catch (Exception)
                {
                    // -4 marks a body that could not be read as a ResultBase. Examples are
                    // non-JSON text, or a literal null body, where the deserialized object is null
                    // and .StatusCode throws.
                    code = -4;
                }

                return new ResultBase<UserInfo>
                {
                    StatusCode = code,
                    Result = result
                };
            }
        }

        /// <inheritdoc />
        public async Task<ResultBase<UserInfo>> FastLoginAsync(byte[] avatar, string registerKey)
        {
            // The local MAC address serves as the account and, after hashing with two empty extra
            // arguments, as the password. Repeat calls from a machine with the same MAC therefore
            // send the same credentials.
            var mac = LanInformation.GetMacAddress();
            // Email and nickname are fixed values, and the nickname is the keyword that
            // RegisterAsync and ComplementInformationAsync refuse.
            var request = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "FastLogin",
                    OemKey = Constants.OemKey
                },
                UserInfo = new RegisterUserInfo
                {
                    Account = mac,
                    Password = HashHelper.GenerateMd5Hash(
                        mac,
                        "",
                        ""),
                    Email = "荞麦游戏账号",
                    Nickname = "匿名",
                    Avatar = avatar,
                    RegisterKey = registerKey
                }
            };
            var content = new StringContent(JsonConvert.SerializeObject(request));
            using (var httpClient = CreateHttpClient())
            {
                var response = await httpClient.PostAsync(Constants.ServerAddress, content);
                var responseString = await response.Content.ReadAsStringAsync();
                UserInfo result;
                try
                {
                    result = JsonConvert.DeserializeObject<JObject>(responseString)["Result"]?.ToObject<UserInfo>();
                }
                catch (Exception)
                {
                    result = null;
                }

                int code;
                try
                {
                    code = JsonConvert.DeserializeObject<ResultBase>(responseString).StatusCode;
                }
                catch (Exception)
                {
                    code = -4;
                }

                return new ResultBase<UserInfo>
                {
                    StatusCode = code,
                    Result = result
                };
            }
        }

        /// <inheritdoc />
        public async Task<ResultBase<UserInfo>> LoginAsync(string account, string password)
        {
            // The null checks run before the length checks, so a null argument gets
            // ArgumentNullException instead of a NullReferenceException from .Length.
            if (account == null)
                throw new ArgumentNullException("account");

            if (password == null)
                throw new ArgumentNullException("password");

            // Length <= 0 only catches the empty string; whitespace-only values pass.
            if (account.Length <= 0)
                throw new ArgumentException("账号不允许为空字符串");

            if (password.Length <= 0)
                throw new ArgumentException("密码不允许为空字符串");

            // This header carries no OemKey. UserInfo is an anonymous object holding just Account
            // and the hashed password, so only those two fields are serialized.
            var request = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "UserLogin"
                },
                UserInfo = new
                {
                    Account = account,
                    Password = HashHelper.GenerateMd5Hash(
                        password,
                        "",
                        "")
                }
            };
            var content = new StringContent(JsonConvert.SerializeObject(request));
            using (var httpClient = CreateHttpClient())
            {
                var response = await httpClient.PostAsync(Constants.ServerAddress, content);
                var responseString = await response.Content.ReadAsStringAsync();
                UserInfo result;
                try
                {
                    // Without ?., a reply lacking Result throws NullReferenceException on
                    // ToObject, and the catch turns that into null, the same outcome as in the
                    // other methods.
                    result = JsonConvert.DeserializeObject<JObject>(responseString)["Result"].ToObject<UserInfo>();
                }
                catch (Exception)
                {
                    result = null;
                }
                
                int code;
                try
                {
                    code = JsonConvert.DeserializeObject<ResultBase>(responseString).StatusCode;
                }
                catch (Exception)
                {
                    code = -4;
                }

                return new ResultBase<UserInfo>
                {
                    StatusCode = code,
                    Result = result
                };
            }
        }

        /// <inheritdoc />
        public async Task<ResultBase<UserInfo>> RegisterAsync(string account, string password, string email,
            string nickName, byte[] avatar, string registerKey)
        {
            // The same keyword rule applies as in ComplementInformationAsync, and nickName must
            // not be null.
            if (nickName.Contains("匿名"))
                throw new ArgumentException("昵称中不允许包含关键字,相似昵称将会被自动修改");

            // The password is sent as given, whereas LoginAsync hashes it before sending. No Id is
            // set, unlike ComplementInformationAsync.
            var request = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "RegisterUser",
                    OemKey = Constants.OemKey
                },
                UserInfo = new RegisterUserInfo
                {
                    Account = account,
                    Password = password,
                    Email = email,
                    Nickname = nickName,
                    Avatar = avatar,
                    RegisterKey = registerKey
                }
            };
            var content = new StringContent(JsonConvert.SerializeObject(request));
            using (var httpClient = CreateHttpClient())
            {
                var response = await httpClient.PostAsync(Constants.ServerAddress, content);
                var responseString = await response.Content.ReadAsStringAsync();
                UserInfo result;
                try
                {
                    result = JsonConvert.DeserializeObject<JObject>(responseString)["Result"]?.ToObject<UserInfo>();
                }
                catch (Exception)
                {
                    result = null;
                }
                
                int code;
                try
                {
                    code = JsonConvert.DeserializeObject<ResultBase>(responseString).StatusCode;
                }
                catch (Exception)
                {
                    code = -4;
                }

                return new ResultBase<UserInfo>
                {
                    StatusCode = code,
                    Result = result
                };
            }
        }

        /// <summary>
        /// Creates a new client per request, disposed by each caller's using block, with the
        /// timeout taken from Constants.HttpTimeout.
        /// </summary>
        private static HttpClient CreateHttpClient()
        {
            return new HttpClient {Timeout = Constants.HttpTimeout};
        }
    }
}
