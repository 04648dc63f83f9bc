// Stand-in for the game's server: server list, notice, sign-in, index.php requests and the chat socket, answered from reply files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// HTTP on 127.0.0.1:port, chat socket (NetMsg frames) on port + 1. Each request is answered
    /// from replies/&lt;name&gt;.json with the request's values carried in (see Fill). No game rules.
    /// </summary>
    public sealed class Server
    {
        private readonly HttpListener m_http = new HttpListener();
        private readonly TcpListener m_chat;
        private readonly List<TcpClient> m_clients = new List<TcpClient>();
        private volatile bool m_running = true;
        /// <summary>The roles that CreateRole made in this run, by open id.</summary>
        private readonly Dictionary<string, JsonNode> m_roles = new Dictionary<string, JsonNode>();

        private static readonly System.Text.Json.JsonSerializerOptions Json = new System.Text.Json.JsonSerializerOptions
        {
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public int Port { get; private set; }
        public string RepliesDir { get; private set; }

        private Server(int port, string repliesDir)
        {
            Port = port;
            RepliesDir = repliesDir ?? FindReplies();
            m_http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_chat = new TcpListener(IPAddress.Loopback, port + 1);
        }

        public static Server Start(int port, string repliesDir = null)
        {
            var s = new Server(port, repliesDir);
            s.m_http.Start();
            s.m_chat.Start();
            new Thread(s.HttpLoop) { IsBackground = true }.Start();
            new Thread(s.ChatLoop) { IsBackground = true }.Start();
            return s;
        }

        public void Stop()
        {
            m_running = false;
            try { m_http.Stop(); } catch (Exception) { }
            try { m_chat.Stop(); } catch (Exception) { }
            lock (m_clients)
            {
                foreach (var c in m_clients) c.Close();
                m_clients.Clear();
            }
        }

        private static string FindReplies()
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    foreach (var p in new[] { Path.Combine(d.FullName, "replies"), Path.Combine(d.FullName, "stubs", "GameServer", "replies") })
                        if (File.Exists(Path.Combine(p, "Login.json"))) return p;
                }
            }
            return Path.Combine(AppContext.BaseDirectory, "replies");
        }

        // ---------- encoding shared with the client's NetComponent ----------

        public static string Encrypt(string text) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)); }

        public static string Decrypt(string text)
        {
            text = (text ?? "").Trim();
            if (text.StartsWith("{") || text.StartsWith("[")) return text;
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }

        // ---------- HTTP ----------

        private void HttpLoop()
        {
            while (m_running)
            {
                HttpListenerContext ctx;
                try { ctx = m_http.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string body;
            try
            {
                var form = ReadForm(ctx.Request);
                body = Answer(ctx.Request.Url.AbsolutePath.Trim('/'), form);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + e.Message);
                body = Encrypt("{\"state\":-4}");
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            try
            {
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }

        private static Dictionary<string, string> ReadForm(HttpListenerRequest req)
        {
            var form = new Dictionary<string, string>();
            foreach (string k in req.QueryString.AllKeys.Where(k => k != null)) form[k] = req.QueryString[k];
            if (req.HasEntityBody)
            {
                string text;
                using (var r = new StreamReader(req.InputStream, Encoding.UTF8)) text = r.ReadToEnd();
                foreach (var pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    int i = pair.IndexOf('=');
                    string k = Uri.UnescapeDataString((i < 0 ? pair : pair.Substring(0, i)).Replace('+', ' '));
                    string v = i < 0 ? "" : Uri.UnescapeDataString(pair.Substring(i + 1).Replace('+', ' '));
                    form[k] = v;
                }
            }
            return form;
        }

        /// <summary>
        /// serverlist.php and notice.php answer plain JSON; melvofenApi.php and index.php answer
        /// encrypted JSON.
        /// </summary>
        public string Answer(string path, Dictionary<string, string> form)
        {
            var args = new JsonObject();
            foreach (var kv in form) args[kv.Key] = kv.Value;
            switch (path)
            {
                case "serverlist.php":
                    return Reply("serverlist", args).ToJsonString(Json);
                case "notice.php":
                    return Reply("notice", args).ToJsonString(Json);
                case "oapi/signin":
                    return Reply("signin", args).ToJsonString(Json);
                case "melvofenApi.php":
                    return Encrypt(SignIn(args).ToJsonString(Json));
                case "index.php":
                    var data = JsonNode.Parse(Decrypt(form.TryGetValue("data", out var d) ? d : "{}")) as JsonObject ?? new JsonObject();
                    string session = form.TryGetValue("sessionToken", out var t) ? t : "";
                    data["sessionToken"] = session;
                    // Login hands out session "s_<openid>" for uid "u_<openid>".
                    if (!data.ContainsKey("uid") && session.StartsWith("s_"))
                        data["uid"] = "u_" + session.Substring(2);
                    string api = (string)data["api"] ?? "";
                    Console.WriteLine("GameServer: " + api);
                    // A request of one type of several (an event's data) has its reply in <api>_<type>.json, as a socket code has.
                    string typed = api + "_" + data["type"];
                    JsonNode reply = Reply(File.Exists(Path.Combine(RepliesDir, typed + ".json")) ? typed : api, data);
                    if (api == "CreateRole" && reply["role"] != null)
                        lock (m_roles) m_roles[session.StartsWith("s_") ? session.Substring(2) : session] = reply["role"].DeepClone();
                    return Encrypt(reply.ToJsonString(Json));
                default:
                    return Encrypt("{\"state\":-7}");
            }
        }

        /// <summary>
        /// Login.json: a platform guest (a numeric open id) has its role from the start; an account
        /// name typed at the login has none (the game then shows its role screen) until its CreateRole,
        /// whose role it keeps for the rest of the run.
        /// </summary>
        private JsonNode SignIn(JsonObject args)
        {
            JsonNode reply = Reply("Login", args);
            string openid = (string)args["openid"] ?? "";
            lock (m_roles)
            {
                if (m_roles.TryGetValue(openid, out JsonNode role))
                    reply["role"] = role.DeepClone();
                else if (openid.Length == 0 || !openid.All(char.IsDigit))
                    reply.AsObject().Remove("role");
            }
            return reply;
        }

        /// <summary>
        /// The reply file of name filled with the request's values; {"state":-7} when there is none.
        /// </summary>
        public JsonNode Reply(string name, JsonObject request)
        {
            string file = Path.Combine(RepliesDir, name + ".json");
            if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(file))
                return new JsonObject { ["state"] = -7 };
            var node = JsonNode.Parse(File.ReadAllText(file));
            request["port"] = Port;
            request["socket_port"] = Port + 1;
            request["host"] = "127.0.0.1";
            node = Fill(node, request);
            if (node is JsonObject obj)
            {
                foreach (var key in obj.Select(p => p.Key).ToList())
                {
                    if (key != "state" && key != "cmd" && key != "code" && request.ContainsKey(key) && obj[key] is JsonValue && request[key] != null)
                        obj[key] = request[key].DeepClone();
                }
            }
            return node;
        }

        /// <summary>
        /// A string "$name" becomes the request's value of name; a longer string has each $name
        /// replaced inside it.
        /// </summary>
        private static JsonNode Fill(JsonNode node, JsonObject request)
        {
            if (node is JsonObject o)
            {
                foreach (var key in o.Select(p => p.Key).ToList()) o[key] = Fill(o[key], request);
                return o;
            }
            if (node is JsonArray a)
            {
                for (int i = 0; i < a.Count; i++) a[i] = Fill(a[i]?.DeepClone(), request);
                return a;
            }
            if (node is JsonValue v && v.TryGetValue(out string s) && s.Contains('$'))
            {
                string key = s.Substring(1);
                if (s.StartsWith("$") && request.ContainsKey(key))
                    return request[key]?.DeepClone();
                foreach (var p in request.OrderByDescending(p => p.Key.Length))
                    if (p.Value is JsonValue) s = s.Replace("$" + p.Key, p.Value.ToString());
                return JsonValue.Create(s);
            }
            return node;
        }

        // ---------- chat socket ----------

        private void ChatLoop()
        {
            while (m_running)
            {
                TcpClient c;
                try { c = m_chat.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (m_clients) m_clients.Add(c);
                new Thread(() => ChatClient(c)) { IsBackground = true }.Start();
            }
        }

        private void ChatClient(TcpClient client)
        {
            var stream = client.GetStream();
            var who = new JsonObject();
            try
            {
                while (m_running)
                {
                    byte[] head = ReadExact(stream, 2);
                    if (head == null) break;
                    byte[] body = ReadExact(stream, (head[0] << 8) | head[1]);
                    if (body == null) break;
                    var msg = JsonNode.Parse(Encoding.UTF8.GetString(body)) as JsonObject ?? new JsonObject();
                    int cmd = (int?)msg["cmd"] ?? 0;
                    if (cmd == 1)
                        who = (JsonObject)msg.DeepClone();
                    foreach (var kv in who) if (!msg.ContainsKey(kv.Key)) msg[kv.Key] = kv.Value?.DeepClone();
                    string code = msg["code"]?.ToString();
                    string name = code != null && File.Exists(Path.Combine(RepliesDir, "Socket_" + cmd + "_" + code + ".json"))
                        ? "Socket_" + cmd + "_" + code : "Socket_" + cmd;
                    if (!File.Exists(Path.Combine(RepliesDir, name + ".json"))) continue;
                    byte[] frame = Frame(Reply(name, msg).ToJsonString(Json));
                    // Chat lines go to everyone connected; other answers to the sender only.
                    var targets = cmd == 5 && (code == "1" || code == "2" || code == "3") ? Clients() : new List<TcpClient> { client };
                    // A private line goes to the others (its target), not back to its sender.
                    if (cmd == 5 && code == "2") targets.Remove(client);
                    foreach (var t in targets)
                    {
                        try { lock (t) t.GetStream().Write(frame, 0, frame.Length); } catch (Exception) { }
                    }
                }
            }
            catch (Exception) { }
            lock (m_clients) m_clients.Remove(client);
            client.Close();
        }

        private List<TcpClient> Clients()
        {
            lock (m_clients) return m_clients.ToList();
        }

        public static byte[] Frame(string json)
        {
            var b = Encoding.UTF8.GetBytes(json);
            var f = new byte[b.Length + 2];
            f[0] = (byte)(b.Length >> 8);
            f[1] = (byte)b.Length;
            Array.Copy(b, 0, f, 2, b.Length);
            return f;
        }

        private static byte[] ReadExact(Stream s, int n)
        {
            var buf = new byte[n];
            int got = 0;
            while (got < n)
            {
                int r = s.Read(buf, got, n - got);
                if (r <= 0) return null;
                got += r;
            }
            return buf;
        }
    }
}
