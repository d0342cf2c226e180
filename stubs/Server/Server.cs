// Stand-in for the game server and CDN: one loopback HTTP server (System.Net.HttpListener) the host and the tests start.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    /// <summary>One request as it reached the server.</summary>
    public sealed class ServerRequest
    {
        public DateTime Time;
        public string Method;
        /// <summary>The host name the game asked for (before the host map sent it to loopback).</summary>
        public string Host;
        public string Path;
        /// <summary>The query's action (red-coin / red-packet / commonTool), else null.</summary>
        public string Action;
        public string Body;
        public int Status;
        public string Reply;
        public override string ToString() { return Method + " " + Host + Path + (Action != null ? " " + Action : "") + " -> " + Status; }
    }

    /// <summary>
    /// Answers the red-coin actions (junior.htm / platform.htm), the red-packet actions (redPack.htm), commonTool.htm SERVER_TIME,
    /// the broadcast file, log uploads, generated avatars and the CDN files under the assets folder. Answers come from the
    /// request and a small per-player state kept in memory.
    /// </summary>
    public static partial class Server
    {
        /// <summary>The host names the game's code and configs name; all point at this server while it runs.</summary>
        public static readonly string[] HostNames =
        {
            "server.example", "cdn.example", "cdn.gamestudio.example", "cdn.gamesite.example", "login.example", "upload.example",
            "192.168.0.165"
        };

        private static readonly object s_Lock = new object();
        private static readonly List<ServerRequest> s_Requests = new List<ServerRequest>();
        private static HttpListener s_Listener;
        private static string s_AssetsRoot;

        /// <summary>The clock the server's days and times follow (tests may move it).</summary>
        public static Func<DateTime> Now = () => DateTime.Now;
        public static int Port { get; private set; }
        public static string BaseUrl { get; private set; }
        /// <summary>Where uploaded log files are stored (one subfolder per udid).</summary>
        public static string UploadFolder { get; set; }

        /// <summary>Every request so far, oldest first.</summary>
        public static IReadOnlyList<ServerRequest> Requests { get { lock (s_Lock) return s_Requests.ToArray(); } }

        #region start / stop
        /// <summary>Starts on a free loopback port with empty state, maps HostNames to it and returns its base URL.</summary>
        public static string Start(string assetsRoot)
        {
            Stop();
            s_AssetsRoot = Path.GetFullPath(assetsRoot ?? ".");
            lock (s_Lock) { s_Requests.Clear(); ResetState(); }
            for (int attempt = 0; ; attempt++)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                var listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
                try { listener.Start(); }
                catch (HttpListenerException) when (attempt < 5) { continue; }
                s_Listener = listener;
                break;
            }
            BaseUrl = "http://127.0.0.1:" + Port + "/";
            UploadFolder = UploadFolder ?? Path.Combine(Path.GetTempPath(), "standin-uploads");
            foreach (var host in HostNames) UnityStandIn.Settings.HostMap[host] = "127.0.0.1:" + Port;
            var running = s_Listener;
            Task.Run(() => Serve(running));
            return BaseUrl;
        }

        public static void Stop()
        {
            if (s_Listener == null) return;
            foreach (var host in HostNames) UnityStandIn.Settings.HostMap.Remove(host);
            s_Listener.Close();
            s_Listener = null;
        }

        private static async Task Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; }
                try { Handle(context); }
                catch (Exception e) { Console.WriteLine("[server] " + e); try { context.Response.Abort(); } catch (Exception) { } }
            }
        }
        #endregion

        #region routing
        private static void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            byte[] body;
            using (var ms = new MemoryStream()) { request.InputStream.CopyTo(ms); body = ms.ToArray(); }
            string path = request.Url.AbsolutePath;
            string action = request.QueryString["action"];
            string contentType = request.ContentType ?? "";
            var log = new ServerRequest
            {
                Time = Now(), Method = request.HttpMethod, Host = request.Headers["X-Original-Host"] ?? request.Url.Authority, Path = path,
                Action = action, Body = contentType.StartsWith("multipart/") ? "(multipart, " + body.Length + " bytes)" : Encoding.UTF8.GetString(body)
            };
            int status = 200;
            byte[] reply;
            string replyType = "application/json; charset=utf-8";
            lock (s_Lock)
            {
                string json = null;
                if (path.EndsWith("/junior.htm") || path.EndsWith("/platform.htm")) json = RedCoin(action, Fields(request, body));
                else if (path.EndsWith("/redPack.htm")) json = RedPacket(action, Fields(request, body));
                else if (path.EndsWith("/commonTool.htm")) json = CommonTool(action);
                else if (contentType.StartsWith("multipart/form-data")) json = Upload(contentType, body);
                if (json != null) reply = Encoding.UTF8.GetBytes(json);
                else if (path.StartsWith("/avatar/") && path.EndsWith(".png")) { reply = Avatar(path); replyType = "image/png"; }
                else
                {
                    reply = CdnFile(path);
                    replyType = path.EndsWith(".json") ? replyType : "application/octet-stream";
                    if (reply == null && path.EndsWith("/guangbo.json"))
                        reply = Encoding.UTF8.GetBytes(new JObject { ["errorCode"] = 0, ["serverTime"] = Millis(Now()), ["notices"] = new JArray() }.ToString(Newtonsoft.Json.Formatting.None));
                }
                if (reply == null)
                {
                    status = 404;
                    reply = Encoding.UTF8.GetBytes("{\"errorCode\":404}");
                }
                log.Status = status;
                log.Reply = replyType.StartsWith("application/json") ? Encoding.UTF8.GetString(reply) : "(" + reply.Length + " bytes)";
                s_Requests.Add(log);
            }
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = replyType;
            response.ContentLength64 = reply.Length;
            response.OutputStream.Write(reply, 0, reply.Length);
            response.Close();
        }

        /// <summary>The request's fields: its JSON body, else its url-encoded body, then the query string.</summary>
        private static JObject Fields(HttpListenerRequest request, byte[] body)
        {
            string text = Encoding.UTF8.GetString(body).Trim();
            if (!text.StartsWith("{") && text.Length > 0) text = Uri.UnescapeDataString(text.Replace('+', ' ')).Trim();
            JObject fields = null;
            if (text.StartsWith("{"))
            {
                try { fields = JObject.Parse(text); } catch (Exception) { }
            }
            if (fields == null)
            {
                fields = new JObject();
                foreach (var pair in text.Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0) fields[pair.Substring(0, eq)] = pair.Substring(eq + 1);
                }
            }
            foreach (string key in request.QueryString.AllKeys)
                if (key != null && key != "action" && fields[key] == null) fields[key] = request.QueryString[key];
            return fields;
        }
        #endregion

        #region files
        /// <summary>A file by its URL path: first under &lt;assets&gt;/CDN/, then under &lt;assets&gt;/.</summary>
        private static byte[] CdnFile(string urlPath)
        {
            string relative = Uri.UnescapeDataString(urlPath).TrimStart('/');
            foreach (var folder in new[] { Path.Combine(s_AssetsRoot, "CDN"), s_AssetsRoot })
            {
                string full = Path.GetFullPath(Path.Combine(folder, relative));
                if (full.StartsWith(folder + Path.DirectorySeparatorChar) && File.Exists(full)) return File.ReadAllBytes(full);
            }
            return null;
        }

        /// <summary>Stores the posted file parts under UploadFolder/&lt;udid&gt;/ and says where.</summary>
        private static string Upload(string contentType, byte[] body)
        {
            int at = contentType.IndexOf("boundary=", StringComparison.Ordinal);
            if (at < 0) return "{\"errorCode\":400}";
            byte[] boundary = Encoding.ASCII.GetBytes("--" + contentType.Substring(at + 9).Trim('"'));
            var fields = new Dictionary<string, string>();
            var files = new List<KeyValuePair<string, byte[]>>();
            int start = IndexOf(body, boundary, 0);
            while (start >= 0)
            {
                int next = IndexOf(body, boundary, start + boundary.Length);
                if (next < 0) break;
                int headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                if (headerEnd > 0 && headerEnd < next)
                {
                    string headers = Encoding.UTF8.GetString(body, start, headerEnd - start);
                    var content = new byte[Math.Max(0, next - 2 - (headerEnd + 4))];
                    Array.Copy(body, headerEnd + 4, content, 0, content.Length);
                    string name = Between(headers, "name=\"", "\"");
                    string fileName = Between(headers, "filename=\"", "\"");
                    if (fileName != null) files.Add(new KeyValuePair<string, byte[]>(Path.GetFileName(fileName), content));
                    else if (name != null) fields[name] = Encoding.UTF8.GetString(content);
                }
                start = next;
            }
            fields.TryGetValue("udid", out var udid);
            string folder = Path.Combine(UploadFolder, string.IsNullOrEmpty(udid) ? "unknown" : Path.GetFileName(udid));
            Directory.CreateDirectory(folder);
            var saved = new JArray();
            foreach (var file in files)
            {
                File.WriteAllBytes(Path.Combine(folder, file.Key), file.Value);
                saved.Add(Path.Combine(folder, file.Key));
            }
            return new JObject { ["errorCode"] = 0, ["saved"] = saved }.ToString(Newtonsoft.Json.Formatting.None);
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }

        private static string Between(string text, string open, string close)
        {
            int a = text.IndexOf(open, StringComparison.Ordinal);
            if (a < 0) return null;
            a += open.Length;
            int b = text.IndexOf(close, a, StringComparison.Ordinal);
            return b < 0 ? null : text.Substring(a, b - a);
        }

        /// <summary>A 132x132 PNG of one colour taken from the name (the WeChat avatar the login answer points at).</summary>
        private static byte[] Avatar(string path)
        {
            byte[] rgb = MD5.HashData(Encoding.UTF8.GetBytes(path));
            const int size = 132;
            var raw = new byte[size * (1 + size * 3)];
            for (int y = 0; y < size; y++)
                for (int x = 0; x < size; x++)
                    Array.Copy(rgb, 0, raw, y * (1 + size * 3) + 1 + x * 3, 3);
            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
                var ihdr = new byte[] { 0, 0, 0, size, 0, 0, 0, size, 8, 2, 0, 0, 0 };
                Chunk(png, "IHDR", ihdr);
                using (var z = new MemoryStream())
                {
                    using (var zlib = new ZLibStream(z, CompressionLevel.Fastest, true)) zlib.Write(raw, 0, raw.Length);
                    Chunk(png, "IDAT", z.ToArray());
                }
                Chunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            var typed = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, typed, 0);
            Array.Copy(data, 0, typed, 4, data.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            crc ^= 0xFFFFFFFF;
            png.Write(BigEndian((uint)data.Length), 0, 4);
            png.Write(typed, 0, typed.Length);
            png.Write(BigEndian(crc), 0, 4);
        }

        private static byte[] BigEndian(uint v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
        #endregion

        #region helpers
        private static long Millis(DateTime time) { return new DateTimeOffset(time).ToUnixTimeMilliseconds(); }

        private static string Hash(string text)
        {
            var sb = new StringBuilder();
            foreach (byte b in MD5.HashData(Encoding.UTF8.GetBytes(text))) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
        #endregion
    }
}
