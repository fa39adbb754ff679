// Plain stand-in for the vendor's sign-in and update service: answers on 127.0.0.1 the calls MiroZa.C2.C2Client makes.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace VendorService
{
    public class User
    {
        public string Name, Password, Company, Settings;
        public JObject Info;
    }

    public class VendorServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, User> _users;
        private readonly Dictionary<string, User> _tokens = new Dictionary<string, User>();
        private readonly byte[] _key = Guid.NewGuid().ToByteArray();
        private readonly string _updates;

        public string BaseAddress { get; }

        // Port 0 takes a free port.
        public VendorServer(int port, IEnumerable<User> users, string updateFolder)
        {
            if (port == 0)
            {
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
            }
            BaseAddress = $"http://127.0.0.1:{port}/api/";
            _listener.Prefixes.Add(BaseAddress);
            _users = users.ToDictionary(u => u.Name);
            _updates = updateFolder;
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public void Stop() => _listener.Close();

        private void OnContext(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try { ctx = _listener.EndGetContext(ar); _listener.BeginGetContext(OnContext, null); }
            catch (Exception) { return; }
            var res = ctx.Response;
            try
            {
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                var path = ctx.Request.Url.AbsolutePath.Substring(new Uri(BaseAddress).AbsolutePath.Length).Trim('/').Split('/');
                lock (_tokens)
                    Handle(ctx.Request.HttpMethod + " " + path[0], path, body, ctx.Request.Headers["Authorization"]?.Replace("Bearer ", ""), res);
            }
            catch (Exception e)
            {
                Answer(res, 500, "text/plain", e.Message);
            }
        }

        private void Handle(string route, string[] path, string body, string token, HttpListenerResponse res)
        {
            _tokens.TryGetValue(token ?? "", out User user);
            switch (route)
            {
                case "GET ":
                    Answer(res, 200, "text/html", "<html><body>Vendor service</body></html>");
                    return;
                case "POST login":
                    var login = JObject.Parse(body);
                    if (!_users.TryGetValue((string)login["username"] ?? "", out user) || user.Password != (string)login["password"])
                        break;
                    token = Jwt(new JObject { ["sub"] = user.Name, ["cna"] = user.Company, ["sft"] = login["software"], ["jti"] = Guid.NewGuid().ToString() });
                    _tokens[token] = user;
                    Answer(res, 200, "application/json", JsonConvert.SerializeObject(new { settings = user.Settings, token }));
                    return;
                case "POST logout":
                    _tokens.Remove(token ?? "");
                    Answer(res, 200, "application/json", "{}");
                    return;
                case "POST validatetoken":
                    if (user == null) break;
                    Answer(res, 200, "application/json", "{}");
                    return;
                case "PUT users":
                    if (user == null) break;
                    if (path[1] == "settings") user.Settings = (string)JObject.Parse(body)["settings"];
                    else { user.Info = JObject.Parse(body); user.Password = (string)user.Info["password"] ?? user.Password; }
                    Answer(res, 200, "application/json", "{}");
                    return;
                case "GET updates":
                    // updates/versions/software/{software}/{build}
                    string latest = Versions(path[3], path[4]).LastOrDefault();
                    if (latest == null) { Answer(res, 404, "text/plain", "No version"); return; }
                    Answer(res, 200, "application/json", JsonConvert.SerializeObject(new { name = path[3], version = latest }));
                    return;
                case "POST updates":
                    // updates/{software}[/{build}] with {targetVersion, userVersion}
                    if (user == null) break;
                    string build = path.Length > 2 ? path[2] : "stable";
                    string version = (string)JObject.Parse(body)["targetVersion"] ?? Versions(path[1], build).LastOrDefault();
                    string file = Path.Combine(Folder(path[1], build), version + ".zip");
                    if (version == null || !File.Exists(file)) { Answer(res, 404, "text/plain", "No update"); return; }
                    Answer(res, 200, "application/octet-stream", File.ReadAllBytes(file));
                    return;
                default:
                    Answer(res, 404, "text/plain", "Not found");
                    return;
            }
            Answer(res, 401, "text/plain", "Unauthorized");
        }

        // {updates}/{software}/{build}; C2Client sends the software name in lower case.
        private string Folder(string software, string build) => Path.Combine(Directory.GetDirectories(_updates)
            .FirstOrDefault(d => Path.GetFileName(d).Equals(software, StringComparison.OrdinalIgnoreCase)) ?? software, build);

        // The versions of {updates}/{software}/{build}/{version}.zip, oldest first.
        private IEnumerable<string> Versions(string software, string build)
        {
            string dir = Folder(software, build);
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.GetFiles(dir, "*.zip").Select(Path.GetFileNameWithoutExtension).OrderBy(v => Version.Parse(v));
        }

        private string Jwt(JObject payload)
        {
            string head = B64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + B64(Encoding.UTF8.GetBytes(payload.ToString(Formatting.None)));
            using (var hmac = new HMACSHA256(_key))
                return head + "." + B64(hmac.ComputeHash(Encoding.ASCII.GetBytes(head)));
        }

        private static string B64(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        // body: a string (sent as UTF-8) or the bytes of a file.
        private static void Answer(HttpListenerResponse res, int status, string contentType, object body)
        {
            byte[] b = body as byte[] ?? Encoding.UTF8.GetBytes((string)body);
            res.StatusCode = status;
            res.ContentType = contentType;
            res.ContentLength64 = b.Length;
            res.OutputStream.Write(b, 0, b.Length);
            res.Close();
        }
    }
}
