// Stand-in for the platform server, which cannot be had here. A plain HttpListener server on a
// loopback prefix: it answers each POST of GameService and UserService by its header.cmd, from the
// catalogue in data.json and from the accounts and plays it keeps in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CyviNia.GamerGift.Stubs
{
    public class PlatformServer : IDisposable
    {
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        private readonly HttpListener _listener = new HttpListener();
        private readonly JObject _data;
        private readonly List<JObject> _users = new List<JObject>();
        private readonly List<Play> _plays = new List<Play>();

        public PlatformServer(string prefix)
        {
            var folder = Path.GetDirectoryName(typeof(PlatformServer).Assembly.Location);
            _data = JObject.Parse(File.ReadAllText(Path.Combine(folder, "data.json")));
            _listener.Prefixes.Add(prefix);
        }

        /// <summary>
        /// Sent with the OEM configuration; 0 is paid. Unpaid unless the caller's own code sets it.
        /// </summary>
        public int PayStatus { get; set; } = 1;

        /// <summary>
        /// The feedBackInfo of each UserFeedback request, in the order they arrived.
        /// </summary>
        public List<JObject> Feedbacks { get; } = new List<JObject>();

        private IEnumerable<JObject> Games => _data["games"].Cast<JObject>();

        public void Start()
        {
            _listener.Start();
            Task.Run(ServeAsync);
        }

        public void Dispose() => _listener.Close();

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                JObject answer;
                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    answer = Answer(JObject.Parse(body));
                }
                catch (Exception)
                {
                    // A request it cannot read is answered 400 below.
                    answer = null;
                }
                context.Response.StatusCode = answer == null ? 400 : 200;
                var bytes = Encoding.UTF8.GetBytes(answer?.ToString(Formatting.None) ?? "");
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private JObject Answer(JObject request)
        {
            var header = (JObject)request["header"];
            var userInfo = request["userinfo"] as JObject;
            int.TryParse((string)header["GameId"], out var gameId);
            var game = Games.FirstOrDefault(g => (int)g["GgameId"] == gameId);
            switch ((string)header["cmd"])
            {
                case "GetOemConfig":
                    var config = (JObject)_data["config"].DeepClone();
                    config["PayStatus"] = PayStatus;
                    return Success(config);
                case "GetGameInfo":
                    return game == null ? Refusal(-1) : Success(new JObject { ["gameInfo"] = game });
                case "GetGameList":
                    return Success(new JObject { ["games"] = new JArray(GameList((JObject)request["gameListInfo"])) });
                case "GetGameServers":
                    if (game == null)
                    {
                        return Refusal(-1);
                    }
                    var userId = (long)userInfo["UserId"];
                    var servers = game["servers"].ToList();
                    var played = servers.Where(s => _plays.Any(p => p.UserId == userId && p.GameId == gameId && p.ServerId == (long)s["ServerId"]));
                    return Success(new JObject { ["ServerList"] = new JArray(servers), ["MyServerList"] = new JArray(played) });
                case "StartGame":
                    if (game == null)
                    {
                        return Refusal(-1);
                    }
                    _plays.Add(new Play { UserId = (long)userInfo["UserId"], GameId = gameId, ServerId = (long)header["ServerId"], Time = DateTime.Now });
                    return Success(new JObject());
                case "GetUserGroupGames":
                    return Success(new JObject { ["games"] = new JArray(MyGames((long)userInfo["UserId"])) });
                case "GetPushMessage":
                    return Success(new JObject { ["PushNotification"] = _data["PushNotification"] });
                case "RegisterUser":
                    if (_users.Any(u => (string)u["Account"] == (string)userInfo["Account"]))
                    {
                        return Refusal(-3);
                    }
                    return Signed(AddUser(userInfo));
                case "UserLogin":
                    var user = _users.FirstOrDefault(u => (string)u["Account"] == (string)userInfo["Account"]);
                    if (user == null)
                    {
                        return Refusal(-1);
                    }
                    return (string)user["Password"] == (string)userInfo["Password"] ? Signed(user) : Refusal(-2);
                case "FastLogin":
                    return Signed(_users.FirstOrDefault(u => (string)u["Account"] == (string)userInfo["Account"]) ?? AddUser(userInfo));
                case "UpdateUserInfo":
                    user = _users.FirstOrDefault(u => (long)u["UserId"] == (long)userInfo["UserId"]);
                    if (user == null)
                    {
                        return Refusal(-1);
                    }
                    Fill(user, userInfo);
                    return Signed(user);
                case "UserFeedback":
                    Feedbacks.Add((JObject)request["feedBackInfo"]);
                    return Success(new JObject());
                default:
                    return null;
            }
        }

        private IEnumerable<JObject> GameList(JObject setting)
        {
            var games = Games;
            if ((bool)setting["isGetGamesByName"])
            {
                games = games.Where(g => ((string)g["GameName"]).Contains((string)setting["KeyWords"] ?? ""));
            }
            var labels = (setting["LabelList"] as JArray)?.Select(l => (string)l).ToList();
            if (labels?.Count > 0)
            {
                games = games.Where(g => g["GameLabels"].Any(l => labels.Contains((string)l["LabelId"])));
            }
            switch ((int)setting["SequenceType"])
            {
                case 1:
                    games = games.OrderBy(g => (string)g["CreatTime"]);
                    break;
                case 2:
                    games = games.OrderByDescending(g => (string)g["CreatTime"]);
                    break;
                case 3:
                    games = games.OrderBy(g => (int)g["Heat"]);
                    break;
                case 4:
                    games = games.OrderByDescending(g => (int)g["Heat"]);
                    break;
            }
            return games.Select(g => new JObject
            {
                ["GgameId"] = g["GgameId"],
                ["GameName"] = g["GameName"],
                ["icon"] = g["GameIco"],
                ["Heat"] = g["Heat"],
                ["EditorChoice"] = g["EditorChoice"]
            });
        }

        private IEnumerable<JObject> MyGames(long userId)
        {
            return _plays.Where(p => p.UserId == userId)
                .GroupBy(p => p.GameId)
                .Select(played => new { Game = Games.First(g => (int)g["GgameId"] == played.Key), Last = played.Max(p => p.Time) })
                .OrderByDescending(played => played.Last)
                .Select(played => new JObject
                {
                    ["GgameId"] = played.Game["GgameId"],
                    ["GameName"] = played.Game["GameName"],
                    ["icon"] = played.Game["GameIco"],
                    ["LastPlayTime"] = played.Last.ToString(TimeFormat),
                    ["RequiredAdminPermission"] = played.Game["RequiredAdminPermission"],
                    ["DPI"] = played.Game["DPI"],
                    ["Classification"] = played.Game["Classification"],
                    ["GameUrl"] = played.Game["PlayUrl"]
                });
        }

        private JObject AddUser(JObject userInfo)
        {
            var user = new JObject { ["UserId"] = 1000 + _users.Count + 1 };
            Fill(user, userInfo);
            _users.Add(user);
            return user;
        }

        private static void Fill(JObject user, JObject userInfo)
        {
            user["Account"] = userInfo["Account"];
            user["Password"] = userInfo["Password"];
            user["Email"] = userInfo["Email"];
            user["Name"] = userInfo["Name"];
            if (userInfo["Avatar"] is JArray)
            {
                user["Avatar"] = "/avatars/" + user["UserId"] + ".png";
            }
        }

        private static JObject Signed(JObject user)
        {
            return Success(new JObject
            {
                ["Result"] = new JObject
                {
                    ["UserId"] = user["UserId"],
                    ["Name"] = user["Name"],
                    ["Avatar"] = user["Avatar"] ?? "/avatars/default.png",
                    ["cookie_user"] = Guid.NewGuid().ToString("N")
                }
            });
        }

        private static JObject Success(JObject answer)
        {
            answer["response_Status"] = 0;
            return answer;
        }

        private static JObject Refusal(int status) => new JObject { ["response_Status"] = status };

        private class Play
        {
            public long UserId;
            public int GameId;
            public long ServerId;
            public DateTime Time;
        }
    }
}
