// Part of the protection engine's stand-in (see Program.cs): the server and what it answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Net.WebSockets;
using System.Threading.Tasks;

namespace DalveTro.Engine
{
    public class EngineServer
    {
        public const int Port = 5113;

        /// <summary>
        /// Written in two parts so that this source file does not itself hold the test string.
        /// </summary>
        public const string Eicar = @"X5O!P%@AP[4\PZX54(P^)7CC)7}$" + "EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*";

        /// <summary>
        /// The licence server's answers: none of them is one that DalveTro takes as success.
        /// </summary>
        public const int LicenseRefused = 1001;
        public const int LicenseStep1Refused = 901;
        public const string LicenseRefusedMessage = "The licence server refused the request.";

        private HttpListener _listener;
        private readonly object _lock = new object();
        private readonly List<Dictionary<string, object>> _quarantine = new List<Dictionary<string, object>>();
        private readonly Dictionary<string, bool> _privacy = new Dictionary<string, bool>
        {
            ["realtime"] = true, ["gamer_mode"] = false, ["email_protection"] = false, ["web_access"] = false
        };
        private int _mode;
        private int _interval = 60;
        private long _scanned;
        private long _infected;
        private double _lastScanStart;
        private double _lastUpdate;
        private double _lastUpdateCheck;
        private int _quarantineCount;
        private CancellationTokenSource _scan = new CancellationTokenSource();
        private CancellationTokenSource _update = new CancellationTokenSource();

        /// <summary>
        /// The folder that paths under c:\ map onto.
        /// </summary>
        public string Root { get; set; }

        /// <summary>
        /// Pause between two scanned files and between two update steps, so that a stop can come
        /// in between.
        /// </summary>
        private const int StepDelay = 20;

        public EngineServer(string root)
        {
            Root = root;
        }

        /// <summary>
        /// Listens on localhost; a new listener each time, so the port can be handed over and
        /// back.
        /// </summary>
        public void Start()
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://localhost:{Port}/");
            _listener.Start();
            var listener = _listener;
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        _ = Serve(await listener.GetContextAsync());
                    }
                    catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
                    {
                    }
                }
            });
        }

        public void Stop() => _listener.Close();

        private static double Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        protected static object Res(int code = 0, string msg = "") => new { code, msg };

        /// <summary>
        /// Scans and updates sleep between steps, so they take a thread of their own rather than
        /// one of the pool's, which also carries the sockets.
        /// </summary>
        private static void Background(Action work) => new Thread(() => work()) { IsBackground = true }.Start();

        /// <summary>
        /// One client: its requests are answered in the order they come.
        /// </summary>
        private async Task Serve(HttpListenerContext context)
        {
            if (!context.Request.IsWebSocketRequest)
            {
                context.Response.StatusCode = 400;
                context.Response.Close();
                return;
            }
            var socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
            var session = new Session(socket);
            var buffer = new byte[64 * 1024];
            var message = new MemoryStream();
            try
            {
                while (socket.State == WebSocketState.Open)
                {
                    var result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
                        break;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage)
                        continue;
                    using (var request = JsonDocument.Parse(message.ToArray()))
                    {
                        var type = request.RootElement.GetProperty("type").GetString();
                        request.RootElement.TryGetProperty("data", out var data);
                        try
                        {
                            Answer(session, type, data);
                        }
                        catch (Exception e) when (e is not WebSocketException)
                        {
                            // A request that the stand-in cannot take, such as one without its data.
                            session.Reply(new { type, res = Res(500, e.Message) });
                        }
                    }
                    message.SetLength(0);
                }
            }
            catch (WebSocketException)
            {
                // The client went away.
            }
        }

        public class Session
        {
            private readonly WebSocket _socket;

            public Session(WebSocket socket) => _socket = socket;

            /// <summary>
            /// A reply to a client that has gone is dropped.
            /// </summary>
            public void Reply(object message)
            {
                var bytes = JsonSerializer.SerializeToUtf8Bytes(message);
                lock (_socket)
                {
                    try
                    {
                        _socket.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
                    }
                    catch (Exception e) when (e is WebSocketException || e is ObjectDisposedException || e is InvalidOperationException)
                    {
                    }
                }
            }
        }

        protected virtual void Answer(Session session, string type, JsonElement data)
        {
            string Text(string key) => data.ValueKind == JsonValueKind.Object && data.TryGetProperty(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
            var reply = (Action<object>)session.Reply;

            lock (_lock)
            {
                switch (type)
                {
                    case "get-initialize-information":
                        reply(new
                        {
                            type,
                            data = new
                            {
                                LastScanStartTime = _lastScanStart,
                                LastSuccessfulUpdateTime = _lastUpdate,
                                DetectionEngine = (double)_scanned,
                                DetectionOccurred = (double)_infected,
                                ExpireDate = 0.0,
                                LastCheckForUpdate = _lastUpdateCheck,
                                IsActive = false,
                                TrialUsed = false
                            }
                        });
                        break;
                    case "get-license-information":
                        reply(new
                        {
                            type, res = Res(),
                            data = new { first_name = "", last_name = "", country = "", company_name = "", email = "", phone_number = "", city = "", license = "", expire_date = 0 }
                        });
                        break;
                    case "license-trial":
                        reply(new { type, res = Res(LicenseRefused, LicenseRefusedMessage), data = JsonSerializer.Deserialize<object>(data.GetRawText()) });
                        break;
                    case "license-step1":
                        reply(new { type, res = Res(LicenseRefused, LicenseRefusedMessage), data = new { status_code = LicenseStep1Refused, status = LicenseRefusedMessage } });
                        break;
                    case "license-step2":
                        reply(new { type, res = Res(LicenseRefused, LicenseRefusedMessage) });
                        break;
                    case "get-privacy-items-status":
                        reply(new { type, res = Res(), data = new Dictionary<string, bool>(_privacy) });
                        break;
                    case "set-privacy-item-realtime-status":
                    case "set-privacy-item-gamer-mode-status":
                    case "set-privacy-item-email-protection-status":
                    case "set-privacy-item-web-access-status":
                        var item = type.Substring("set-privacy-item-".Length).Replace("-status", "").Replace("-", "_");
                        _privacy[item] = data.GetProperty("status").GetBoolean();
                        reply(new { type, res = Res() });
                        break;
                    case "get-update-settings":
                        reply(new { type, res = Res(), data = new { interval_time = _interval } });
                        break;
                    case "set-update-interval":
                        _interval = data.GetProperty("interval").GetInt32();
                        reply(new { type, res = Res() });
                        break;
                    case "get-antivirus-mode":
                        reply(new { type, res = Res(), data = new { mode = _mode } });
                        break;
                    case "set-antivirus-mode":
                        _mode = data.GetProperty("mode").GetInt32();
                        reply(new { type, res = Res() });
                        break;
                    case "get-security-report":
                        reply(new { type, res = Res(), data = new { applications = _infected, emails = 0, webpages = 0 } });
                        break;
                    case "get-about":
                        var version = typeof(EngineServer).Assembly.GetName().Version.ToString();
                        reply(new { type, res = Res(), data = new { current = version, cloud = "stand-in " + version, installer = "stand-in " + version } });
                        break;
                    case "get-quarantine-files-name":
                        reply(new { type, res = Res(), data = new { files = _quarantine.ToArray() } });
                        break;
                    case "add-quarantine-file-by-name":
                        var file = new FileInfo(MapPath(Text("filename")));
                        Quarantine(Text("filename"), "added by the user", file.Exists ? file.Length : 0);
                        reply(new { type, res = Res() });
                        break;
                    case "delete-quarantine-file-by-name":
                    case "restore-quarantine-file-by-name":
                        var name = Text("filename");
                        var removed = _quarantine.RemoveAll(x => Equals(x["source"], name) || Equals(x["quarantine_name"], name));
                        reply(new { type, res = removed > 0 ? Res() : Res(404, "No such file in quarantine: " + name) });
                        break;
                    case "full-scan":
                    case "quick-scan":
                        StartScan(session, new[] { Text("path") }, type == "full-scan", type == "quick-scan");
                        break;
                    case "custom-scan":
                        StartScan(session, data.GetProperty("path").EnumerateArray().Select(x => x.GetString()).ToArray(), true, false);
                        break;
                    case "stop-scan":
                        _scan.Cancel();
                        reply(new { type, res = Res() });
                        break;
                    case "get-last-scan-information":
                        reply(new { type, res = Res(), data = new { time = _lastScanStart, scanned = _scanned, total_infected = _infected } });
                        break;
                    case "update-db":
                        StartUpdate(session);
                        break;
                    case "stop-update-db":
                        _update.Cancel();
                        reply(new { type, res = Res() });
                        break;
                    default:
                        // ping, perform-upgrade, clear-db-cache: taken, with nothing to answer.
                        reply(new { type, res = Res() });
                        break;
                }
            }
        }

        private void Quarantine(string source, string reason, long size)
        {
            _quarantine.Add(new Dictionary<string, object>
            {
                ["source"] = source,
                ["quarantine_name"] = "q" + ++_quarantineCount,
                ["reason"] = reason,
                ["size"] = size,
                ["date"] = (long)Now()
            });
        }

        /// <summary>
        /// Maps c:\ onto Root; other paths are taken as they are.
        /// </summary>
        private string MapPath(string path)
        {
            if (path == null || !path.StartsWith(@"c:\", StringComparison.OrdinalIgnoreCase))
                return path;
            return Path.Combine(Root, path.Substring(3).Replace('\\', Path.DirectorySeparatorChar));
        }

        private void StartScan(Session session, string[] paths, bool recursive, bool quick)
        {
            var stop = _scan = new CancellationTokenSource();
            _lastScanStart = Now();
            Background(() =>
            {
                long scanned = 0, infected = 0, unresolved = 0;
                var options = new EnumerationOptions { RecurseSubdirectories = recursive, IgnoreInaccessible = true };
                var files = paths.Select(MapPath).SelectMany(x => Directory.Exists(x) ? Directory.EnumerateFiles(x, "*", options) : new[] { x });
                foreach (var file in files)
                {
                    if (stop.IsCancellationRequested)
                        break;
                    var found = false;
                    try
                    {
                        found = File.ReadAllText(file, Encoding.Latin1).Contains(Eicar);
                        scanned++;
                    }
                    catch (Exception)
                    {
                        // Unreadable, or not a file at all.
                        unresolved++;
                    }
                    if (found)
                    {
                        infected++;
                        lock (_lock)
                        {
                            _infected++;
                            Quarantine(file, "EICAR test file", new FileInfo(file).Length);
                        }
                    }
                    lock (_lock)
                        _scanned++;
                    session.Reply(new { type = "scanning-file-name", data = new { name = file, infected = found, scanned, unresolved, total_infected = infected } });
                    Thread.Sleep(StepDelay);
                }
                session.Reply(new
                {
                    type = "scanning-finish", res = Res(),
                    data = new { time = Now(), path = string.Join(";", paths), is_quick_scan = quick, is_stopped = stop.IsCancellationRequested, scanned, total_infected = infected, unresolved }
                });
            });
        }

        private void StartUpdate(Session session)
        {
            var stop = _update = new CancellationTokenSource();
            _lastUpdateCheck = Now();
            Background(() =>
            {
                session.Reply(new { type = "database-update-start", data = new { time = Now() } });
                for (var percent = 10; percent <= 100 && !stop.IsCancellationRequested; percent += 10)
                {
                    Thread.Sleep(StepDelay);
                    session.Reply(new { type = "updating-db-progress", data = new { percent } });
                }
                var success = !stop.IsCancellationRequested;
                if (success)
                    lock (_lock)
                        _lastUpdate = Now();
                session.Reply(new { type = "database-update-finish", data = new { was_success = success } });
            });
        }
    }
}
