/*
 * Stand-in for the game's HTTP account/rank API, not the real server: answers the endpoints under
 * /commonapi/api/ that the client's ApiManager callers reach (version gate, phone/visitor login,
 * cloud save, names, invitations, leaderboards, server date) with the field names of the client's
 * response classes. A POST body and a GET query are read as a form: split on '&', each value
 * url-decoded ('+' is a space).
 * Verification codes are "sent" by printing "verification code for <phone>: <code>".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public class ApiServer
    {
        // Diamonds per new invitation; the client only credits anything when GemCount != 0.
        public const int GemsPerInvitation = 20;
        const string Root = "/commonapi/api/";

        static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };
        static readonly JsonSerializerOptions FileJson = new JsonSerializerOptions(Json) { WriteIndented = true };

        readonly HttpListener listener = new HttpListener();
        readonly string version;
        readonly string dataFile;
        readonly TextWriter output;
        readonly object gate = new object();
        readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        readonly Random random = new Random();
        readonly State state;

        public string Prefix { get; }
        public Func<DateTime> Today { get; set; } = () => DateTime.Now;

        public ApiServer(int port, string version, string dataFile, TextWriter output)
        {
            this.version = version;
            this.dataFile = dataFile;
            this.output = output;
            Prefix = $"http://127.0.0.1:{port}{Root}";
            listener.Prefixes.Add(Prefix);
            state = dataFile != null && File.Exists(dataFile)
                ? JsonSerializer.Deserialize<State>(File.ReadAllText(dataFile), FileJson)
                : new State();
        }

        public void Start()
        {
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "ApiServer" }.Start();
        }

        public void Stop() => listener.Close();

        void Loop()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; } // the listener was stopped
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                HttpListenerRequest request = context.Request;
                string raw = request.RawUrl ?? "";
                int q = raw.IndexOf('?');
                string path = q < 0 ? raw : raw.Substring(0, q);
                path = path.StartsWith(Root) ? path.Substring(Root.Length) : "";
                Dictionary<string, string> form;
                if (request.HttpMethod == "POST")
                {
                    using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
                    form = Form(reader.ReadToEnd());
                }
                else
                {
                    form = Form(q < 0 ? "" : raw.Substring(q + 1));
                }

                object answer;
                lock (gate) answer = Handle(request.HttpMethod + " " + path, form);
                if (answer == null)
                {
                    response.StatusCode = 404;
                }
                else
                {
                    bool text = answer is string;
                    byte[] body = Encoding.UTF8.GetBytes(text ? (string)answer : JsonSerializer.Serialize(answer, Json));
                    response.ContentType = text ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
            catch (Exception e)
            {
                lock (gate) output.WriteLine($"error: {e.Message}");
                try { response.StatusCode = 500; } catch (Exception) { }
            }
            try { response.Close(); } catch (Exception) { }
        }

        // Splits "a=b&c=d" and url-decodes each value.
        static Dictionary<string, string> Form(string text)
        {
            var form = new Dictionary<string, string>();
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                form[eq < 0 ? pair : pair.Substring(0, eq)] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        object Handle(string route, Dictionary<string, string> form)
        {
            string Get(string key) => form.TryGetValue(key, out string v) ? v : "";
            Account Find(string key) => int.TryParse(Get(key), out int id) ? state.Accounts.FirstOrDefault(a => a.Id == id) : null;

            switch (route)
            {
                case "GET Game/GameParameter":
                    return new
                    {
                        Result = true, ErrorMsg = "",
                        List = new[] { new { ParameterName = "游戏版本", ParameterCategory = "Game", ParameterField = "GameVersion", ParameterValue = version } },
                    };

                case "GET User/AccountInfo":
                {
                    Account a = Find("UserId");
                    if (a == null) return Fail("用户不存在！");
                    return new { Result = true, ErrorMsg = "", UserName = a.UserName ?? "", UserData = a.UserData };
                }

                case "POST User/SendVerificationCode":
                {
                    string phone = Get("Phone");
                    if (phone == "") return Fail("手机号不能为空！");
                    string code = random.Next(0, 1000000).ToString("D6");
                    codes[phone] = code;
                    output.WriteLine($"verification code for {phone}: {code}");
                    output.Flush();
                    return Ok();
                }

                case "POST User/PhoneRegisterAndLogin":
                {
                    string phone = Get("Phone");
                    if (phone == "" || !codes.TryGetValue(phone, out string code) || code != Get("VerificationCode"))
                        return Fail("验证码错误！");
                    codes.Remove(phone); // a code is good for one login
                    return Login(state.Accounts.FirstOrDefault(a => a.Phone == phone) ?? Create(a => a.Phone = phone));
                }

                case "POST User/AccountLoginByVisitor":
                {
                    string device = Get("DeviceId");
                    if (device == "") return Fail("设备号不能为空！");
                    return Login(state.Accounts.FirstOrDefault(a => a.VisitorDeviceId == device) ?? Create(a => a.VisitorDeviceId = device));
                }

                case "POST User/AccountUploadUserData":
                {
                    Account a = Find("UserId");
                    if (a == null) return Fail("用户不存在！");
                    string data = Get("UserData");
                    a.UserData = data == "" ? null : data;
                    Save();
                    return Ok();
                }

                case "POST User/SetUserName":
                {
                    Account a = Find("UserId");
                    if (a == null) return Fail("用户不存在！");
                    if (Get("UserName") == "") return Fail("名字不能为空！");
                    a.UserName = Get("UserName");
                    Save();
                    return Ok();
                }

                case "POST Invitation/BindInvitation":
                {
                    // InvitationUserId is the typed inviter id, UserId the player's own id.
                    Account me = Find("UserId"), inviter = Find("InvitationUserId");
                    string device = Get("DeviceId");
                    if (me == null) return Fail("用户不存在！");
                    if (inviter == null) return Fail("邀请人不存在！");
                    if (inviter == me) return Fail("不能绑定自己！");
                    if (me.InvitedBy != 0 || (device != "" && state.BoundDevices.Contains(device)))
                        return Fail("已绑定过邀请人！");
                    me.InvitedBy = inviter.Id;
                    if (device != "") state.BoundDevices.Add(device);
                    inviter.NewInvitations++;
                    Save();
                    return Ok();
                }

                case "POST Invitation/ReceiveInvitationAward":
                {
                    Account a = Find("UserId");
                    if (a == null) return Fail("用户不存在！");
                    int count = a.NewInvitations;
                    a.NewInvitations = 0;
                    Save();
                    return new { Result = true, ErrorMsg = "", GemCount = count * GemsPerInvitation, InvitationCount = count };
                }

                case "GET Rank/List":
                {
                    // RankListResponse has no Result/ErrorMsg; an unknown column is an empty list.
                    state.Ranks.TryGetValue(Get("RankColumn"), out Dictionary<int, int> column);
                    var ordered = (column ?? new Dictionary<int, int>()).OrderByDescending(e => e.Value).ThenBy(e => e.Key).ToList();
                    int size = int.TryParse(Get("RankSize"), out int s) ? s : 100;
                    int.TryParse(Get("UserId"), out int userId);
                    int index = ordered.FindIndex(e => e.Key == userId);
                    int mine = index < 0 ? 0 : ordered[index].Value;
                    int beaten = index < 0 ? 0 : ordered.Count(e => e.Value < mine);
                    int others = ordered.Count - 1;
                    return new
                    {
                        List = ordered.Take(Math.Max(size, 0)).Select(e => new
                        {
                            UserName = state.Accounts.FirstOrDefault(a => a.Id == e.Key)?.UserName ?? "",
                            RankValue = e.Value,
                        }).ToList(),
                        CurrentRank = index + 1,
                        RankRate = (others > 0 ? beaten * 100 / others : 0) + "%",
                        RankValue = mine,
                    };
                }

                case "POST Rank/Update2":
                {
                    // Every caller sends IsRealTime=True, wave counts included, so a board keeps each
                    // player's best value (as the game's own record of the highest wave does).
                    Account a = Find("UserId");
                    if (a == null) return Fail("用户不存在！");
                    string name = Get("RankColumn");
                    if (name == "") return Fail("排行榜不存在！");
                    if (!int.TryParse(Get("RankValue"), out int value)) return Fail("排行数值错误！");
                    if (!state.Ranks.TryGetValue(name, out Dictionary<int, int> column))
                        state.Ranks[name] = column = new Dictionary<int, int>();
                    if (!column.TryGetValue(a.Id, out int old) || value > old) column[a.Id] = value;
                    Save();
                    return Ok();
                }

                case "GET Time/GetServiceTime":
                    return Today().ToString("yyyyMMdd");
            }
            return null;
        }

        static object Ok() => new { Result = true, ErrorMsg = "" };
        static object Fail(string message) => new { Result = false, ErrorMsg = message };

        static object Login(Account a) => new { Result = true, ErrorMsg = "", UserId = a.Id, UserData = a.UserData ?? "" };

        Account Create(Action<Account> setKey)
        {
            var a = new Account { Id = state.NextId++ };
            setKey(a);
            state.Accounts.Add(a);
            Save();
            return a;
        }

        void Save()
        {
            if (dataFile != null) File.WriteAllText(dataFile, JsonSerializer.Serialize(state, FileJson));
        }

        // What GAME_SERVER_DATA keeps (verification codes are not kept).
        public class State
        {
            public int NextId { get; set; } = 10001;
            public List<Account> Accounts { get; set; } = new List<Account>();
            public List<string> BoundDevices { get; set; } = new List<string>();
            public Dictionary<string, Dictionary<int, int>> Ranks { get; set; } = new Dictionary<string, Dictionary<int, int>>();
        }

        public class Account
        {
            public int Id { get; set; }
            public string Phone { get; set; }
            public string VisitorDeviceId { get; set; }
            public string UserName { get; set; }
            public string UserData { get; set; }
            public int InvitedBy { get; set; }
            public int NewInvitations { get; set; }
        }
    }
}
