/*
 * Wraps a game server's JSON command protocol: each public method builds a RequestBase naming one
 * command, serializes it, posts it to the single server address with a new HttpClient, and maps
 * the reply body into a result object. The OEM-config readers build the same request text and so
 * share one entry in ClientLaunchCache, which lets a single fetch answer all of them for the rest
 * of the process. Game list and search replies go through a second cache keyed the same way. Most
 * readers turn a reply they can't parse into a null Result with status -4, while CheckUpdateAsync,
 * GetGuestLoginUseableAsync, FeedbackAsync, GetGameServersAsync and StartGame deserialize directly
 * and let JSON errors reach the caller. No call order is required, but whichever OEM-config reader
 * runs first decides what the cache holds for the others.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CyviNia.GamerGift.Models;
using CyviNia.GamerGift.Models.Request;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CyviNia.GamerGift.Services
{
    /// <summary>
    /// 进行游戏相关的网络请求
    /// </summary>
    public class GameService : IGameService
    {
        /// <summary>
        /// Responses to launch-time requests, keyed by the exact serialized request JSON. Methods
        /// that build an identical request share one entry, so once an answer is stored later calls
        /// reuse it instead of reaching the server. Entries are never removed. Every reader but
        /// CheckPayStatusAsync stores only an answer with a success status, so an error answer is
        /// asked again on the next call. Safe to use from several threads at once.
        /// </summary>
        public static readonly ConcurrentDictionary<string, string> ClientLaunchCache = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Game-list and search responses with a success status, keyed by the serialized request
        /// JSON. Two settings that serialize to the same text share one entry, and entries persist
        /// for the process lifetime.
        /// </summary>
        protected static readonly ConcurrentDictionary<string, string> GetGameListCache = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Every caller disposes the returned client in a using block, so each request opens and
        /// closes its own client and no connection state is shared between calls. NoInlining stops
        /// the JIT from folding this method into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HttpClient CreateHttpClient()
        {
            return new HttpClient
            {
                Timeout = Constants.HttpTimeout
            };
        }

        /// <see cref="IGameService.GetPushNotificationAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<ResultBase<PushNotification>> GetPushNotificationAsync()
        {
            // Only the command is set, and no cache is consulted, so every call reaches the
            // server.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetPushMessage"
                }
            };
            // StringContent built from a string alone sends the JSON as UTF-8 with a text/plain
            // media type.
            var content = new StringContent(JsonConvert.SerializeObject(requestBase));
            using (var client = CreateHttpClient())
            {
                // The HTTP status is not checked: an error reply is still read and parsed, so the
                // outcome depends only on the body. ConfigureAwait(false) means the code after
                // each await here runs without the caller's synchronization context.
                var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                var recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                PushNotification pushNotification;
                try
                {
                    // If the body is empty, isn't a JSON object, or lacks the "PushNotification"
                    // key (the lookup is case-sensitive), the indexer yields null or the parse
                    // throws. Calling ToObject on null then throws too. The catch turns all of
                    // these into a null notification.
                    var pushNotificationJson = JsonConvert.DeserializeObject<JObject>(recstr)["PushNotification"];
                    pushNotification = pushNotificationJson.ToObject<PushNotification>();
                }
                catch (Exception)
                {
                    pushNotification = null;
                }
                int statusCode;
                // The server's status is read only once a payload was extracted. A body of
                // {"StatusCode":0} with no PushNotification key therefore still returns StatusCode
                // -4 and Result null, so callers can treat -4 as "nothing usable".
                if (pushNotification != null)
                {
                    try
                    {
                        // The same body is parsed a second time, as ResultBase, to pick up its
                        // top-level status code.
                        statusCode = JsonConvert.DeserializeObject<ResultBase>(recstr).StatusCode;
                    }
                    catch (Exception)
                    {
                        statusCode = -4;
                    }
                }
                else
                {
                    statusCode = -4;
                }
                return new ResultBase<PushNotification>
                {
                    StatusCode = statusCode,
                    Result = pushNotification
                };
            }
        }

        /// <see cref="IGameService.CheckPayStatusAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<bool> CheckPayStatusAsync()
        {
            // This header is field-for-field the same as the one built by the analytics, tag,
            // guest-login, channel, poster, register-key and brand-name readers. They all
            // serialize to one key and share one cached reply.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetOemConfig",
                    OemKey = Constants.OemKey,
                    ClientVersion = Constants.ClientVersion,
                    GameEngineVersion = Constants.ClientVersion
                }
            };
            var json = JsonConvert.SerializeObject(requestBase);
            string recstr;
            // ContainsKey followed by the indexer can't miss, because entries are never removed.
            // Two concurrent callers that both miss will each post, and the later store replaces
            // the earlier one.
            if (ClientLaunchCache.ContainsKey(json))
            {
                recstr = ClientLaunchCache[json];
            }
            else
            {
                var content = new StringContent(json);
                using (var client = CreateHttpClient())
                {
                    var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                    var temp = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    recstr = temp;
                    // The body is stored before it is parsed. Because the other OEM-config readers
                    // share this key, they later read whatever was stored here instead of asking
                    // the server. For example, if this call receives an error page,
                    // GetPostersAsync afterwards finds no "posterlist" in it and reports -4
                    // without posting again.
                    ClientLaunchCache[json] = recstr;
                }
            }
            try
            {
                var checkPayStatusResult = JsonConvert.DeserializeObject<CheckPayStatusResult>(recstr);
                // Only a PayStatus of exactly 0 yields true. Any other value yields false. So does
                // an empty body, where the deserializer returns null and the member access throws
                // into the catch, and so does malformed JSON.
                return checkPayStatusResult.PayStatus == 0;
            }
            catch (Exception)
            {
                //支付状态异常
                return false;
            }
        }

        /// <see cref="IGameService.CheckUpdateAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<CheckUpdateResult> CheckUpdateAsync()
        {
            // Unlike the other OEM-config readers, this header leaves OemKey unset. Its serialized
            // key can therefore differ from theirs, giving it a separate cache entry.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetOemConfig",
                    ClientVersion = Constants.ClientVersion,
                    GameEngineVersion = Constants.ClientVersion
                }
            };
            var json = JsonConvert.SerializeObject(requestBase);
            string recstr;
            if (ClientLaunchCache.ContainsKey(json))
            {
                recstr = ClientLaunchCache[json];
            }
            else
            {
                var content = new StringContent(json);
                using (var client = CreateHttpClient())
                {
                    var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                    recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    // Only a reply with a 2xx HTTP status is kept. Any other reply is still
                    // returned to the caller through the deserialization below.
                    if (response.IsSuccessStatusCode)
                    {
                        ClientLaunchCache[json] = recstr;
                    }
                }
            }
            // Not guarded: malformed JSON throws to the caller, and an empty body returns null
            // instead of a result.
            return JsonConvert.DeserializeObject<CheckUpdateResult>(recstr);
        }

        /// <see cref="IGameService.FeedbackAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<ResultBase> FeedbackAsync(FeedbackType feedbackType, string feedbackContent, int gameId, long userId, string email)
        {
            // Two checks run together here. A value cast from an integer that matches no member
            // fails IsDefined, and the zero value is rejected even when it is a defined member.
            // Because the method is async, this and the other argument exceptions surface when the
            // returned task is awaited.
            if (!Enum.IsDefined(typeof(FeedbackType), feedbackType) || feedbackType == default(FeedbackType))
            {
                throw new ArgumentOutOfRangeException(nameof(feedbackType));
            }
            if (string.IsNullOrWhiteSpace(feedbackContent))
            {
                throw new ArgumentException(nameof(feedbackContent));
            }
            // Only the Other type may omit a game. Other with gameId 0 passes and sends "0" in
            // both GameId fields, while any other type with gameId 0 throws.
            if (feedbackType != FeedbackType.Other && gameId <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(gameId));
            }
            // Zero is accepted, so a request without a signed-in user can still be sent.
            if (userId < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }
            // The game id appears as a string both in the header and in FeedbackInfo. userId is
            // narrowed to int: values up to int.MaxValue pass through unchanged, and in the
            // default unchecked context a larger value keeps only its low 32 bits.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "UserFeedback",
                    GameId = gameId.ToString()
                },
                FeedbackInfo = new FeedbackInfo
                {
                    UserId = (int)userId,
                    FeedbackType = (int)feedbackType,
                    FeedbackContent = feedbackContent,
                    GameId = gameId.ToString(),
                    Email = email
                }
            };
            // Feedback isn't cached, so two identical submissions each post.
            var content = new StringContent(JsonConvert.SerializeObject(requestBase));
            using (var client = CreateHttpClient())
            {
                var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                var recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                // Not wrapped in try/catch, so malformed JSON throws to the caller, and an empty body
                // returns null.
                return JsonConvert.DeserializeObject<ResultBase>(recstr);
            }
        }

        /// <see cref="IGameService.GetAnalyticsKeyAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<ResultBase<string>> GetAnalyticsKeyAsync()
        {
            // Shares the cached OEM-config reply, so after the first successful launch-time fetch
            // this makes no network call.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetOemConfig",
                    OemKey = Constants.OemKey,
                    ClientVersion = Constants.ClientVersion,
                    GameEngineVersion = Constants.ClientVersion
                }
            };
            var json = JsonConvert.SerializeObject(requestBase);
            string recstr;
            if (ClientLaunchCache.ContainsKey(json))
            {
                recstr = ClientLaunchCache[json];
            }
            else
            {
                var content = new StringContent(json);
                using (var client = CreateHttpClient())
                {
                    var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                    recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    if (response.IsSuccessStatusCode)
                    {
                        ClientLaunchCache[json] = recstr;
                    }
                }
            }
            string analyticsKey;
            try
            {
                // The key is read from a two-level path, oemConfig then TalkingDataRoomId. A
                // missing level gives a null token, and calling a method on it throws into the
                // catch. A field holding JSON null converts to a null string, and a numeric field
                // converts to its string form.
                analyticsKey = JsonConvert.DeserializeObject<JObject>(recstr)["oemConfig"]["TalkingDataRoomId"].ToObject<string>();
            }
            catch (Exception)
            {
                analyticsKey = null;
            }
            int statusCode;
            // A null key forces -4 even when the server reported success, so a reply that lacks
            // this field can't pass as a success.
            if (analyticsKey != null)
            {
                try
                {
                    statusCode = JsonConvert.DeserializeObject<ResultBase>(recstr).StatusCode;
                }
                catch (Exception)
                {
                    statusCode = -4;
                }
            }
            else
            {
                statusCode = -4;
            }
            return new ResultBase<string>
            {
                StatusCode = statusCode,
                Result = analyticsKey
            };
        }

        /// <see cref="IGameService.GetGameInfoAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual async Task<ResultBase<GameInfo>> GetGameInfoAsync(int gameId)
        {
            // Zero and negative ids are rejected before any request is built.
            if (gameId <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(gameId));
            }
            // Not cached, and virtual, so a derived class can replace the whole lookup.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetGameInfo",
                    GameId = gameId.ToString(),
                    OemKey = Constants.OemKey
                }
            };
            var content = new StringContent(JsonConvert.SerializeObject(requestBase));
            using (var client = CreateHttpClient())
            {
                var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                var recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                GameInfo gameInfo;
                try
                {
                    var jobj = JsonConvert.DeserializeObject<JObject>(recstr);
                    // The lookup is case-sensitive: the reply must carry the object under exactly
                    // "gameInfo", or the catch yields null and the status becomes -4.
                    gameInfo = jobj["gameInfo"].ToObject<GameInfo>();
                }
                catch (Exception)
                {
                    gameInfo = null;
                }
                int statusCode;
                // As in the other single-payload readers, the server status is trusted only when
                // the payload was parsed.
                if (gameInfo != null)
                {
                    try
                    {
                        statusCode = JsonConvert.DeserializeObject<ResultBase>(recstr).StatusCode;
                    }
                    catch (Exception)
                    {
                        statusCode = -4;
                    }
                }
                else
                {
                    statusCode = -4;
                }
                return new ResultBase<GameInfo>
                {
                    StatusCode = statusCode,
                    Result = gameInfo
                };
            }
        }

        /// <see cref="IGameService.SearchGamesAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<ResultBase<IEnumerable<GameTile>>> SearchGamesAsync(string gameName)
        {
            // Only null is rejected. An empty or all-space name is sent as the keyword as it
            // stands.
            if (gameName is null)
            {
                throw new ArgumentNullException(nameof(gameName));
            }
            // IsGetGamesByName marks this as a name search. The keyword goes into the serialized
            // key, so each distinct search string gets its own cache entry, and the entries last
            // as long as the process.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetGameList"
                },
                GetGameListSetting = new GetGameListSetting
                {
                    Keyword = gameName,
                    IsGetGamesByName = true
                }
            };
            var json = JsonConvert.SerializeObject(requestBase);
            string recstr;
            // Hits skip the network entirely, so a repeated search returns the first successful
            // reply even if the server's catalogue has changed since.
            if (GetGameListCache.ContainsKey(json))
            {
                recstr = GetGameListCache[json];
            }
            else
            {
                var content = new StringContent(json);
                using (var client = CreateHttpClient())
                {
                    var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                    recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    if (response.IsSuccessStatusCode)
                    {
                        GetGameListCache[json] = recstr;
                    }
                }
            }
            IEnumerable<GameTile> gameTiles;
            try
            {
                var jobj = JsonConvert.DeserializeObject<JObject>(recstr);
                // A missing or non-array "games" value leads to a null list through the catch.
                gameTiles = jobj["games"].ToObject<IEnumerable<GameTile>>();
            }
            catch (Exception)
            {
                gameTiles = null;
            }
            int statusCode;
            // Unlike the OEM-config readers, the status is parsed even when the list failed. A
            // reply with StatusCode 0 but no games key gives status 0 with a null Result, so
            // callers need to check both.
            try
            {
                statusCode = JsonConvert.DeserializeObject<ResultBase>(recstr).StatusCode;
            }
            catch (Exception)
            {
                statusCode = -4;
            }

            return new ResultBase<IEnumerable<GameTile>>
            {
                StatusCode = statusCode,
                Result = gameTiles
            };
        }

        /// <summary>
        /// Fetches a game list for caller-supplied filters, with the same caching and parsing rules
        /// as SearchGamesAsync. The setting is embedded as is, so its serialized form is the cache
        /// key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<ResultBase<IEnumerable<GameTile>>> GetGameListAsync(GetGameListSetting setting)
        {
            if (setting is null)
            {
                throw new ArgumentNullException(nameof(setting));
            }

            // The setting is serialized on the next line. Changing the same object after this call
            // has no effect on the request or key already used, but a later call with the changed
            // object gets a new key.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetGameList"
                },
                GetGameListSetting = setting
            };
            var json = JsonConvert.SerializeObject(requestBase);
            string recstr;
            // Two settings whose properties serialize to identical text share an entry, even if
            // they are different objects.
            if (GetGameListCache.ContainsKey(json))
            {
                recstr = GetGameListCache[json];
            }
            else
            {
                var content = new StringContent(json);
                using (var client = CreateHttpClient())
                {
                    var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                    recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    if (response.IsSuccessStatusCode)
                    {
                        GetGameListCache[json] = recstr;
                    }
                }
            }
            IEnumerable<GameTile> gameTiles;
            try
            {
                var jobj = JsonConvert.DeserializeObject<JObject>(recstr);
                // The items are read as GameTile; a parse failure leaves a null list while the
                // status is still read below.
                gameTiles = jobj["games"].ToObject<IEnumerable<GameTile>>();
            }
            catch (Exception)
            {
                gameTiles = null;
            }
            int statusCode;
            try
            {
                statusCode = JsonConvert.DeserializeObject<ResultBase>(recstr).StatusCode;
            }
            catch (Exception)
            {
                statusCode = -4;
            }

            return new ResultBase<IEnumerable<GameTile>>
            {
                StatusCode = statusCode,
                Result = gameTiles
            };
        }

        /// <see cref="IGameService.GetGameServersAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<GetGameServersResult> GetGameServersAsync(int gameId, long userId)
        {
            // Zero and negative game ids are rejected; userId 0 is allowed.
            if (gameId <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(gameId));
            }
            if (userId < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));  // 发起请求的用户ID，无用户时默认为0
            }
            // UserInfo is an anonymous object, so it serializes to a single UserId property
            // carrying the full long value.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetGameServers",
                    GameId = gameId.ToString()
                },
                UserInfo = new
                {
                    UserId = userId
                }
            };
            // Server lists aren't cached, so each call fetches the current state.
            var content = new StringContent(JsonConvert.SerializeObject(requestBase));
            using (var client = CreateHttpClient())
            {
                var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                var recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                // Not guarded. Malformed JSON throws, and an empty body yields a null result.
                var getGameServersResult = JsonConvert.DeserializeObject<GetGameServersResult>(recstr);
                // The null-conditional covers both an empty body, which gives a null result, and a
                // reply with no server list. In either case the result is returned unsorted.
                if (getGameServersResult?.AllServers != null)
                {
                    // Servers are put in descending OpenDate order, newest first, and copied into
                    // a new list. If A opened before C and C before B, the order becomes B, C, A.
                    // Servers with equal dates keep their reply order, because OrderByDescending
                    // is stable.
                    getGameServersResult.AllServers = getGameServersResult.AllServers.OrderByDescending(server => server.OpenDate).ToList();
                }
                return getGameServersResult;
            }
        }

        /// <see cref="IGameService.GetGameTagListAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<ResultBase<IEnumerable<GameTag>>> GetGameTagListAsync()
        {
            // Reads tags from the shared OEM-config reply, so it may use a body cached by another
            // reader.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetOemConfig",
                    OemKey = Constants.OemKey,
                    ClientVersion = Constants.ClientVersion,
                    GameEngineVersion = Constants.ClientVersion
                }
            };
            var json = JsonConvert.SerializeObject(requestBase);
            string recstr;
            if (ClientLaunchCache.ContainsKey(json))
            {
                recstr = ClientLaunchCache[json];
            }
            else
            {
                var content = new StringContent(json);
                using (var client = CreateHttpClient())
                {
                    var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                    recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    if (response.IsSuccessStatusCode)
                    {
                        ClientLaunchCache[json] = recstr;
                    }
                }
            }
            IEnumerable<GameTag> gameTags;
            try
            {
                var jobj = JsonConvert.DeserializeObject<JObject>(recstr);
                // The tag array must sit under exactly "gameTags"; otherwise the result is a null
                // list and status -4.
                gameTags = jobj["gameTags"].ToObject<IEnumerable<GameTag>>();
            }
            catch (Exception)
            {
                gameTags = null;
            }
            int statusCode;
            // A parsed but empty array is not null, so it passes and the server status is used.
            if (gameTags != null)
            {
                try
                {
                    statusCode = JsonConvert.DeserializeObject<ResultBase>(recstr).StatusCode;
                }
                catch (Exception)
                {
                    statusCode = -4;
                }
            }
            else
            {
                statusCode = -4;
            }
            return new ResultBase<IEnumerable<GameTag>>
            {
                StatusCode = statusCode,
                Result = gameTags
            };
        }

        /// <see cref="IGameService.GetGuestLoginUseableAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<GetGuestLoginUseableResult> GetGuestLoginUseableAsync()
        {
            // Same header, and so the same cache entry, as the other OEM-config readers.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetOemConfig",
                    OemKey = Constants.OemKey,
                    ClientVersion = Constants.ClientVersion,
                    GameEngineVersion = Constants.ClientVersion
                }
            };
            var json = JsonConvert.SerializeObject(requestBase);
            string recstr;
            if (ClientLaunchCache.ContainsKey(json))
            {
                recstr = ClientLaunchCache[json];
            }
            else
            {
                var content = new StringContent(json);
                using (var client = CreateHttpClient())
                {
                    var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                    recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    if (response.IsSuccessStatusCode)
                    {
                        ClientLaunchCache[json] = recstr;
                    }
                }
            }
            // Not guarded: malformed JSON throws to the caller and an empty body returns null. A
            // body cached by another reader is deserialized here just the same.
            return JsonConvert.DeserializeObject<GetGuestLoginUseableResult>(recstr);
        }

        /// <see cref="IGameService.GetMyGameListAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<ResultBase<IEnumerable<MyGameTile>>> GetMyGameListAsync(long userId)
        {
            // Zero is accepted as a user id.
            if (userId < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }
            // The file is read only when Constants.OemKey is null. The relative path resolves
            // against the process's current directory, its whole text (including any trailing
            // newline) becomes the key, and a missing file throws out through the returned task.
            // This request is not cached.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetUserGroupGames",
                    OemKey = Constants.OemKey ?? File.ReadAllText(@"oem.txt")
                },
                UserInfo = new
                {
                    UserId = userId
                }
            };
            var content = new StringContent(JsonConvert.SerializeObject(requestBase));
            using (var client = CreateHttpClient())
            {
                var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                var recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                IEnumerable<MyGameTile> gameTiles;
                try
                {
                    var jobj = JsonConvert.DeserializeObject<JObject>(recstr);
                    // Items are read as MyGameTile from the "games" array.
                    gameTiles = jobj["games"].ToObject<IEnumerable<MyGameTile>>();
                }
                catch (Exception)
                {
                    gameTiles = null;
                }
                int statusCode;
                // A missing list forces -4; an empty array still passes and takes the server's
                // status.
                if (gameTiles != null)
                {
                    try
                    {
                        statusCode = JsonConvert.DeserializeObject<ResultBase>(recstr).StatusCode;
                    }
                    catch (Exception)
                    {
                        statusCode = -4;
                    }
                }
                else
                {
                    statusCode = -4;
                }

                return new ResultBase<IEnumerable<MyGameTile>>
                {
                    StatusCode = statusCode,
                    Result = gameTiles
                };
            }
        }

        /// <see cref="IGameService.GetOemChannelIdIn360Async"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<ResultBase<string>> GetOemChannelIdIn360Async()
        {
            // Another reader of the shared OEM-config reply; it differs from the others only in
            // the field it extracts.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetOemConfig",
                    OemKey = Constants.OemKey,
                    ClientVersion = Constants.ClientVersion,
                    GameEngineVersion = Constants.ClientVersion
                }
            };
            var json = JsonConvert.SerializeObject(requestBase);
            string recstr;
            if (ClientLaunchCache.ContainsKey(json))
            {
                recstr = ClientLaunchCache[json];
            }
            else
            {
                var content = new StringContent(json);
                using (var client = CreateHttpClient())
                {
                    var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                    recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    if (response.IsSuccessStatusCode)
                    {
                        ClientLaunchCache[json] = recstr;
                    }
                }
            }
            string oemChannelId;
            try
            {
                // The path is oemConfig then OemChannelId. A missing level or a JSON null gives a
                // null id and status -4.
                oemChannelId = JsonConvert.DeserializeObject<JObject>(recstr)["oemConfig"]["OemChannelId"].ToObject<string>();
            }
            catch (Exception)
            {
                oemChannelId = null;
            }
            int statusCode;
            if (oemChannelId != null)
            {
                try
                {
                    statusCode = JsonConvert.DeserializeObject<ResultBase>(recstr).StatusCode;
                }
                catch (Exception)
                {
                    statusCode = -4;
                }
            }
            else
            {
                statusCode = -4;
            }
            return new ResultBase<string>
            {
                StatusCode = statusCode,
                Result = oemChannelId
            };
        }

        /// <see cref="IGameService.GetPostersAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual async Task<ResultBase<IEnumerable<Poster>>> GetPostersAsync()
        {
            // Virtual, so a derived class can replace it; the base version reads the shared cached
            // OEM-config reply.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetOemConfig",
                    OemKey = Constants.OemKey,
                    ClientVersion = Constants.ClientVersion,
                    GameEngineVersion = Constants.ClientVersion
                }
            };
            var json = JsonConvert.SerializeObject(requestBase);
            string recstr;
            if (ClientLaunchCache.ContainsKey(json))
            {
                recstr = ClientLaunchCache[json];
            }
            else
            {
                var content = new StringContent(json);
                using (var client = CreateHttpClient())
                {
                    var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                    recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    if (response.IsSuccessStatusCode)
                    {
                        ClientLaunchCache[json] = recstr;
                    }
                }
            }
            IEnumerable<Poster> posters;
            try
            {
                var jobj = JsonConvert.DeserializeObject<JObject>(recstr);
                // The key is the all-lowercase "posterlist"; the lookup is case-sensitive, so any
                // other casing in the reply gives a null list.
                posters = jobj["posterlist"].ToObject<IEnumerable<Poster>>();
            }
            catch (Exception)
            {
                posters = null;
            }
            int statusCode;
            // An empty poster array passes this check, while a missing one sets -4.
            if (posters != null)
            {
                try
                {
                    statusCode = JsonConvert.DeserializeObject<ResultBase>(recstr).StatusCode;
                }
                catch (Exception)
                {
                    statusCode = -4;
                }
            }
            else
            {
                statusCode = -4;
            }
            return new ResultBase<IEnumerable<Poster>>
            {
                StatusCode = statusCode,
                Result = posters
            };
        }

        /// <see cref="IGameService.GetRegisterKeyAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<ResultBase<string>> GetRegisterKeyAsync()
        {
            // Shares the cached OEM-config reply with the other readers of this command.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetOemConfig",
                    OemKey = Constants.OemKey,
                    ClientVersion = Constants.ClientVersion,
                    GameEngineVersion = Constants.ClientVersion
                }
            };
            var json = JsonConvert.SerializeObject(requestBase);
            string recstr;
            if (ClientLaunchCache.ContainsKey(json))
            {
                recstr = ClientLaunchCache[json];
            }
            else
            {
                var content = new StringContent(json);
                using (var client = CreateHttpClient())
                {
                    var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                    recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    if (response.IsSuccessStatusCode)
                    {
                        ClientLaunchCache[json] = recstr;
                    }
                }
            }
            string registerKey;
            try
            {
                // The path is oemConfig then RegisterKey; failure at any level gives null and
                // status -4.
                registerKey = JsonConvert.DeserializeObject<JObject>(recstr)["oemConfig"]["RegisterKey"].ToObject<string>();
            }
            catch (Exception)
            {
                registerKey = null;
            }
            int statusCode;
            if (registerKey != null)
            {
                try
                {
                    statusCode = JsonConvert.DeserializeObject<ResultBase>(recstr).StatusCode;
                }
                catch (Exception)
                {
                    statusCode = -4;
                }
            }
            else
            {
                statusCode = -4;
            }
            return new ResultBase<string>
            {
                StatusCode = statusCode,
                Result = registerKey
            };
        }

        /// <see cref="IGameService.GetOemBrandNameAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<ResultBase<string>> GetOemBrandNameAsync()
        {
            // Shares the cached OEM-config reply with the other readers of this command.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "GetOemConfig",
                    OemKey = Constants.OemKey,
                    ClientVersion = Constants.ClientVersion,
                    GameEngineVersion = Constants.ClientVersion
                }
            };
            var json = JsonConvert.SerializeObject(requestBase);
            string recstr;
            if (ClientLaunchCache.ContainsKey(json))
            {
                recstr = ClientLaunchCache[json];
            }
            else
            {
                var content = new StringContent(json);
                using (var client = CreateHttpClient())
                {
                    var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                    recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                    if (response.IsSuccessStatusCode)
                    {
                        ClientLaunchCache[json] = recstr;
                    }
                }
            }
            string brandName;
            try
            {
                // The path is oemConfig then BrandName; failure at any level gives null and status
                // -4.
                brandName = JsonConvert.DeserializeObject<JObject>(recstr)["oemConfig"]["BrandName"].ToObject<string>();
            }
            catch (Exception)
            {
                brandName = null;
            }
            int statusCode;
            if (brandName != null)
            {
                try
                {
                    statusCode = JsonConvert.DeserializeObject<ResultBase>(recstr).StatusCode;
                }
                catch (Exception)
                {
                    statusCode = -4;
                }
            }
            else
            {
                statusCode = -4;
            }
            return new ResultBase<string>
            {
                StatusCode = statusCode,
                Result = brandName
            };
        }

        /// <see cref="IGameService.StartGameAsync(int, long)"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<ResultBase> StartGameAsync(int gameId, long userId)
        {
            // This method is not async, so argument exceptions are thrown right at the call,
            // before any task exists, instead of when it is awaited.
            if (gameId <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(gameId));
            }
            if (userId < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }
            // Passing null for the server makes the request carry ServerId 0.
            return StartGameInternalAsync(gameId, null, userId);
        }

        /// <see cref="IGameService.StartGameAsync(int, long, long)"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<ResultBase> StartGameAsync(int gameId, long serverId, long userId)
        {
            if (gameId <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(gameId));
            }
            // Zero is allowed. StartGameAsync(g, 0, u) therefore sends the same request as
            // StartGameAsync(g, u).
            if (serverId < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(serverId));
            }
            if (userId < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }
            return StartGameInternalAsync(gameId, serverId, userId);
        }

        /// <summary>
        /// Static and reads no instance state; the two public overloads validate their arguments
        /// before reaching it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static async Task<ResultBase> StartGameInternalAsync(int gameId, long? serverId, long userId)
        {
            // A null serverId becomes 0 in the header, so the server can't tell "no server chosen"
            // from server 0.
            var requestBase = new RequestBase
            {
                Header = new DefaultRequestHeader
                {
                    Command = "StartGame",
                    GameId = gameId.ToString(),
                    ServerId = serverId ?? 0
                },
                UserInfo = new
                {
                    UserId = userId
                }
            };
            var content = new StringContent(JsonConvert.SerializeObject(requestBase));
            using (var client = CreateHttpClient())
            {
                var response = await client.PostAsync(Constants.ServerAddress, content).ConfigureAwait(continueOnCapturedContext: false);
                var recstr = await response.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                // Not guarded and not cached: malformed JSON throws to the caller, and an empty
                // body returns null.
                return JsonConvert.DeserializeObject<ResultBase>(recstr);
            }
        }

        /// <see cref="IGameService.UninstallGameAsync"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<ResultBase> UninstallGameAsync(int gameId, long userId)
        {
            // Only negative ids are rejected here, so gameId 0 passes and reaches the
            // NotSupportedException below.
            if (gameId < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(gameId));
            }
            if (userId < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }
            // Once the arguments pass, the method always throws NotSupportedException. Because the
            // method is async, callers receive it through the returned task. No request is sent.
            throw new NotSupportedException();
        }
    }
}
