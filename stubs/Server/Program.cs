// Stand-in for the game's servers (game API, network time, update and download hosts): one local
// HTTP/1.1 program on 127.0.0.1 that answers by the request's original host name
// (X-Original-Host, else Host) and keeps its state (sessions, users, SMS codes) in a file of its data
// folder, as the game's server keeps its database: read at the start, written after each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

static class Server
{
    class Session { public string Id, Key, Iv; public DateTime Created; }
    class User { public long Uid; public string Device, Name, Token, Phone, Save; public long Gold; }
    class SmsCode { public string Value; public DateTime Issued, Expires; }

    const string ApiHost = "game-api.example", TimeHost = "www.hko.gov.hk", UpdateHost = "image.update-host.example";
    static readonly string[] DownloadHosts = { "downloads.example", "updates.example" };
    const string Ratio = "1:10000", ExchangeGear = "1,5,10,20,50,100", GameName = "idle cats", IsCheck = "0";

    class State
    {
        public Dictionary<string, Session> Sessions = new();
        public List<User> Users = new();
        public Dictionary<string, SmsCode> Codes = new();
        public long NextUid = 100001;
    }

    static readonly object Gate = new object();
    static readonly JsonSerializerOptions Fields = new JsonSerializerOptions { IncludeFields = true };
    static State state = new State();
    static string stateFile;

    static void Save()
    {
        File.WriteAllText(stateFile + ".tmp", JsonSerializer.Serialize(state, Fields));
        File.Move(stateFile + ".tmp", stateFile, true);
    }

    static string updateDir;
    static int keyLifetime, codeLifetime, codeResend;
    static long reviewAmount;

    static int Env(string name, int def) => int.TryParse(Environment.GetEnvironmentVariable(name), out var v) ? v : def;

    static void Main(string[] args)
    {
        int port = Env("SERVER_PORT", 8091);
        for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--port") port = int.Parse(args[i + 1]);
        updateDir = Path.GetFullPath(Environment.GetEnvironmentVariable("SERVER_UPDATE_DIR") is { Length: > 0 } d ? d : Path.Combine(Directory.GetCurrentDirectory(), "update"));
        keyLifetime = Env("SERVER_KEY_LIFETIME", 3600);
        codeLifetime = Env("SERVER_CODE_LIFETIME", 300);
        codeResend = Env("SERVER_CODE_RESEND", 60);
        reviewAmount = Env("SERVER_REVIEW_AMOUNT", 500000);
        string dataDir = Environment.GetEnvironmentVariable("SERVER_DATA_PATH") is { Length: > 0 } p ? p : "serverdata";
        Directory.CreateDirectory(dataDir);
        stateFile = Path.Combine(dataDir, "state.json");
        if (File.Exists(stateFile)) state = JsonSerializer.Deserialize<State>(File.ReadAllText(stateFile), Fields);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"server listening on http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            Task.Run(() => Connection(client));
        }
    }

    // ---- minimal HTTP/1.1: request line, headers, Content-Length body, keep-alive ----
    static void Connection(TcpClient client)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            try
            {
                while (true)
                {
                    string line = ReadLine(stream);
                    if (line == null) return;
                    if (line.Length == 0) continue;
                    var parts = line.Split(' ');
                    if (parts.Length < 3) return;
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string h; !string.IsNullOrEmpty(h = ReadLine(stream));)
                    {
                        int c = h.IndexOf(':');
                        if (c > 0) headers[h.Substring(0, c).Trim()] = h.Substring(c + 1).Trim();
                    }
                    // Only a Content-Length body is read. A chunked request body, which HTTP/1.1
                    // requires servers to accept, is not decoded here, so its bytes would be
                    // parsed as the next request.
                    byte[] body = new byte[headers.TryGetValue("Content-Length", out var cl) && int.TryParse(cl, out int len) && len > 0 ? len : 0];
                    stream.ReadExactly(body, 0, body.Length);
                    string host = headers.GetValueOrDefault("X-Original-Host") ?? headers.GetValueOrDefault("Host") ?? "";
                    if (host.StartsWith("[")) host = host.Substring(0, host.IndexOf(']') + 1);
                    else if (host.Contains(':')) host = host.Substring(0, host.IndexOf(':'));
                    host = host.ToLowerInvariant();
                    var (status, type, data) = Handle(parts[0], host, parts[1], body);
                    bool close = parts[2] == "HTTP/1.0" || headers.GetValueOrDefault("Connection", "").Equals("close", StringComparison.OrdinalIgnoreCase);
                    // No Date header is sent, though HTTP/1.1 has origin servers that have a clock
                    // send one.
                    string head = $"HTTP/1.1 {status} {Reason(status)}\r\nContent-Type: {type}\r\nContent-Length: {data.Length}\r\nConnection: {(close ? "close" : "keep-alive")}\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(data);
                    stream.Flush();
                    if (close) return;
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.WriteLine("connection error: " + e.Message); }
        }
    }

    static string Reason(int s) => s switch { 200 => "OK", 400 => "Bad Request", 401 => "Unauthorized", 404 => "Not Found", 405 => "Method Not Allowed", _ => "Error" };

    static string ReadLine(Stream s)
    {
        var sb = new StringBuilder();
        while (true)
        {
            int b = s.ReadByte();
            if (b < 0) return sb.Length > 0 ? sb.ToString() : null;
            if (b == '\n') return sb.ToString().TrimEnd('\r');
            sb.Append((char)b);
        }
    }

    // ---- routing by host name ----
    static (int, string, byte[]) Handle(string method, string host, string target, byte[] body)
    {
        string path = target.Split('?')[0];
        (int, string, byte[]) result;
        if (host == ApiHost)
        {
            if (method != "POST") result = Text(405, "POST only");
            else if (!path.StartsWith("/app/game/")) result = Text(404, "not found");
            else
            {
                var (status, answer) = Api(path.Substring("/app/game/".Length), Encoding.UTF8.GetString(body));
                result = (status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(answer));
            }
        }
        else if (host == TimeHost) result = Text(200, "0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        else if (host == UpdateHost || Array.IndexOf(DownloadHosts, host) >= 0)
        {
            string rel = Uri.UnescapeDataString(path);
            const string res = "/smallGame/resources/";
            rel = host == UpdateHost && rel.StartsWith(res) ? rel.Substring(res.Length) : rel.Substring(rel.LastIndexOf('/') + 1);
            string file = Path.GetFullPath(Path.Combine(updateDir, rel));
            if (method != "GET") result = Text(405, "GET only");
            else if (rel.Length > 0 && file.StartsWith(updateDir + Path.DirectorySeparatorChar) && File.Exists(file))
                result = (200, file.EndsWith(".csv") ? "text/csv" : "application/octet-stream", File.ReadAllBytes(file));
            else result = Text(404, "not found");
        }
        else result = Text(404, "unknown host " + host);
        if (host != ApiHost || result.Item1 != 200) Console.WriteLine($"{method} {host}{path} -> {result.Item1}");
        return result;
    }

    static (int, string, byte[]) Text(int status, string text) => (status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));

    // ---- game API ----
    static string Field(JsonElement root, string part, string name)
    {
        if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty(part, out var p) || p.ValueKind != JsonValueKind.Object || !p.TryGetProperty(name, out var v)) return null;
        return v.ValueKind switch { JsonValueKind.String => v.GetString(), JsonValueKind.Number => v.GetRawText(), _ => null };
    }

    static string Random(int n, string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789")
    {
        var sb = new StringBuilder();
        for (int i = 0; i < n; i++) sb.Append(alphabet[RandomNumberGenerator.GetInt32(alphabet.Length)]);
        return sb.ToString();
    }

    static DES Des(Session s)
    {
        var des = DES.Create();
        des.Mode = CipherMode.CBC;
        des.Padding = PaddingMode.PKCS7;
        des.Key = Encoding.ASCII.GetBytes(s.Key);
        des.IV = Encoding.ASCII.GetBytes(s.Iv);
        return des;
    }

    static string Answer(string code, string msg, JsonObject body) =>
        new JsonObject { ["head"] = new JsonObject { ["responseCode"] = code, ["responseMsg"] = msg }, ["body"] = body ?? new JsonObject() }.ToJsonString();

    static (int, string) Api(string name, string request)
    {
        if (name == "init") return (200, Init(request));
        if (name is not ("login" or "checkToken" or "sendCode" or "bindMobile" or "exchange" or "addConfig" or "queryConfig")) return (404, "");
        string sid, data;
        try
        {
            using var outer = JsonDocument.Parse(request);
            sid = outer.RootElement.GetProperty("session_id").GetString();
            data = outer.RootElement.GetProperty("data").GetString();
        }
        catch (Exception) { return (400, ""); }
        Session s;
        lock (Gate) state.Sessions.TryGetValue(sid ?? "", out s);
        if (s == null) return (401, ""); // unknown session: no key to answer in
        var body = new JsonObject();
        (string code, string msg) r;
        if (DateTime.Now > s.Created.AddSeconds(keyLifetime)) r = ("40001", "key expired");
        else
        {
            JsonDocument req = null;
            try
            {
                byte[] cipher = Convert.FromBase64String(WebUtility.UrlDecode(data ?? ""));
                using var des = Des(s);
                req = JsonDocument.Parse(des.DecryptCbc(cipher, des.IV));
            }
            catch (Exception) { }
            if (req == null) r = ("40001", "bad data");
            else using (req) lock (Gate) { r = Call(name, req.RootElement, body); Save(); }
        }
        Console.WriteLine($"POST {ApiHost}/app/game/{name} -> {r.code} {r.msg}");
        using (var des = Des(s))
            return (200, Convert.ToBase64String(des.EncryptCbc(Encoding.UTF8.GetBytes(Answer(r.code, r.msg, body)), des.IV)));
    }

    static string Init(string request)
    {
        string gameId;
        try { using var doc = JsonDocument.Parse(request); gameId = Field(doc.RootElement, "head", "game_id") ?? ""; }
        catch (Exception) { return Answer("40001", "bad request", null); }
        var s = new Session { Id = Guid.NewGuid().ToString("N"), Key = Random(8), Iv = Random(8), Created = DateTime.Now };
        lock (Gate) { state.Sessions[s.Id] = s; Save(); }
        // ServerMag splits `key` at ':' and keeps Substring(3, len-8) of part 0 (session id),
        // Substring(4, len-11) of part 1 and Substring(9, len-11) of part 2 (base64 of the DES key / IV).
        string key = Random(3) + s.Id + Random(5) + ":"
                   + Random(4) + Convert.ToBase64String(Encoding.UTF8.GetBytes(s.Key)) + Random(7) + ":"
                   + Random(9) + Convert.ToBase64String(Encoding.UTF8.GetBytes(s.Iv)) + Random(2);
        Console.WriteLine($"POST {ApiHost}/app/game/init -> 40000 session {s.Id}");
        return Answer("40000", "success", new JsonObject
        {
            ["game_name"] = GameName, ["key_create_time"] = s.Created.ToString("yyyy-MM-dd HH:mm:ss"),
            ["exchange_gear"] = ExchangeGear, ["key"] = key, ["game_id"] = gameId, ["ratio"] = Ratio, ["is_check"] = IsCheck,
        });
    }

    // The user owning the head's token; when the body names a uid it must be that user's.
    static User Auth(JsonElement req)
    {
        string token = Field(req, "head", "token"), uid = Field(req, "body", "uid");
        User u = string.IsNullOrEmpty(token) ? null : state.Users.Find(x => x.Token == token);
        if (u == null) return null;
        return uid == null || uid == u.Uid.ToString() ? u : null;
    }

    static void Describe(User u, JsonObject body)
    {
        body["uid"] = u.Uid.ToString(); body["login_name"] = u.Name; body["token"] = u.Token; body["total_amount"] = u.Gold.ToString();
    }

    static (string, string) Call(string name, JsonElement req, JsonObject body)
    {
        var now = DateTime.Now;
        if (name == "login")
        {
            string device = Field(req, "head", "device_no");
            if (string.IsNullOrEmpty(device)) return ("40001", "no device");
            User u = state.Users.Find(x => x.Device == device);
            if (u == null)
            {
                u = new User { Uid = state.NextUid++, Device = device };
                u.Name = "player" + u.Uid;
                state.Users.Add(u);
            }
            u.Token = Guid.NewGuid().ToString("N");
            Describe(u, body);
            return ("40000", "success");
        }
        if (name == "sendCode")
        {
            string mobile = Field(req, "body", "mobile") ?? "";
            if (!Regex.IsMatch(mobile, "^1[0-9]{10}$")) return ("40001", "invalid mobile");
            if (state.Codes.TryGetValue(mobile, out var old) && now < old.Issued.AddSeconds(codeResend)) return ("400020", "code already sent");
            var c = new SmsCode { Value = Random(6, "0123456789"), Issued = now, Expires = now.AddSeconds(codeLifetime) };
            state.Codes[mobile] = c;
            Console.WriteLine($"SMS code for {mobile}: {c.Value}");
            return ("40000", "success");
        }
        var user = Auth(req);
        if (user == null) return ("40013", "token invalid");
        switch (name)
        {
            case "checkToken":
                Describe(user, body);
                return ("40000", "success");
            case "bindMobile":
            {
                string mobile = Field(req, "body", "mobile") ?? "", code = Field(req, "body", "code") ?? "";
                if (user.Phone != null) return ("400024", "already bound");
                if (state.Users.Exists(x => x.Phone == mobile)) return ("40001", "mobile bound to another user");
                if (!state.Codes.TryGetValue(mobile, out var c) || c.Value != code) return ("400022", "code wrong");
                if (now > c.Expires) return ("400021", "code expired");
                state.Codes.Remove(mobile);
                user.Phone = mobile;
                body["mobile"] = mobile;
                return ("40000", "success");
            }
            case "exchange":
            {
                string type = Field(req, "body", "trans_type");
                if (!long.TryParse(Field(req, "body", "amount"), out long amount) || amount <= 0) return ("40001", "bad amount");
                if (type == "2") user.Gold += amount;
                else if (type == "1")
                {
                    if (user.Phone == null) return ("400017", "identity not verified");
                    if (user.Gold < amount) return ("40001", "not enough gold coins");
                    user.Gold -= amount;
                    body["total_amount"] = user.Gold.ToString();
                    if (amount >= reviewAmount) return ("400029", "under review");
                }
                else return ("40001", "bad trans_type");
                body["total_amount"] = user.Gold.ToString();
                return ("40000", "success");
            }
            case "addConfig":
            {
                string content = Field(req, "body", "content");
                if (content == null) return ("40001", "no content");
                user.Save = content;
                return ("40000", "success");
            }
            default: // queryConfig
                if (user.Save != null) body["content"] = user.Save;
                return ("40000", "success");
        }
    }
}
