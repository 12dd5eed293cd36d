// A stand-in for the game's server (not the real server's rules): it answers from a world file.
//
// It listens on 127.0.0.1 (a free port) and serves HTTP and WebSocket on the same port. Any
// WebSocket upgrade, on any path, is a game connection speaking text frames
// {"eventName": E, "data": D}. Each frame the client sends is logged to stderr as
// "[server] recv E DATA-JSON" and answered from the world (the heartBeat pong gets no answer).
//
// World file format:
// { "heartBeatSeconds": 3,                  // ping every open connection this often (default 3; <= 0: never)
//   "onConnect": [ MESSAGE, ... ],          // sent right after a connection opens (optional)
//   "on": {                                 // answers to client events, each MESSAGE sent as its own frame, in order
//     "login": [ {"eventName": "login", "data": {"isSuccess": true}} ],
//     "again": [ [ MESSAGE, ... ], [ MESSAGE, ... ] ]  // array of arrays: the Nth request of the event (over the
//   },                                                 // server's lifetime) gets the Nth array, the last one repeats
//   "http": { "/getDistrictList": {"list": []} } }     // path -> reply; a JSON string is sent as raw text/plain,
//                                                      // anything else as application/json; unknown paths get 404
// A MESSAGE is any JSON object, sent as-is (usually {"eventName": ..., "data": ...}, sometimes with extra keys);
// an "on" entry that is a single object counts as a one-element array; the message {"close": true} drops the
// connection instead (as a lost network would). In every reply text the tokens
// $NOW_MS (Unix ms), $NOW_S (Unix seconds), $NOW_DATE (local "yyyy-MM-dd HH:mm:ss") and $ADDRESS ("127.0.0.1:PORT") are replaced before sending,
// and in an answer $REQ.FIELD is replaced with that field of the request's data (e.g. a created hero's Name); a whole
// string "$REQ.FIELD" whose field is an array or object becomes that JSON. The message {"set": {NAME: VALUE, ...}} is
// not sent: it keeps each VALUE (its $REQ tokens filled) under NAME, and a whole string "$VAR.NAME" in a later answer
// becomes the JSON of the value kept (the world's optional "vars" object holds the first values), so that replies
// can describe what an earlier request made (e.g. the guild that was joined or created).
using System.Collections.Concurrent;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServer
{
    public sealed class Server : IDisposable
    {
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        const string CloseMessage = "{\"close\":true}";
        const string Ping = "{\"eventName\":\"heartBeat\",\"data\":{\"type\":\"ping\"}}";

        readonly JsonObject world;                       // guarded by lock (world)
        readonly Dictionary<string, int> requestCounts = new Dictionary<string, int>();
        readonly JsonObject vars;                        // guarded by lock (world)
        readonly ConcurrentDictionary<Connection, bool> connections = new ConcurrentDictionary<Connection, bool>();
        WebApplication app;
        Timer heartBeat;

        public int Port { get; private set; }
        public string Address => "127.0.0.1:" + Port;

        Server(JsonObject world) { this.world = world; vars = world["vars"] as JsonObject ?? new JsonObject(); }

        public static Server Start(string worldFile)
        {
            var world = JsonNode.Parse(File.ReadAllText(worldFile))?.AsObject() ?? throw new InvalidDataException("world file is not a JSON object: " + worldFile);
            var server = new Server(world);
            Task.Run(server.StartAsync).GetAwaiter().GetResult();
            return server;
        }

        async Task StartAsync()
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.Services.Configure<HostOptions>(o => o.ShutdownTimeout = TimeSpan.FromSeconds(2));
            builder.WebHost.UseKestrel(o => o.Listen(IPAddress.Loopback, 0));
            app = builder.Build();
            app.UseWebSockets();
            app.Run(Handle);
            await app.StartAsync();
            Port = new Uri(app.Urls.First()).Port;

            double seconds = 3;
            lock (world) if (world["heartBeatSeconds"] is JsonValue v) seconds = v.GetValue<double>();
            if (seconds > 0)
            {
                var period = TimeSpan.FromSeconds(seconds);
                heartBeat = new Timer(_ => { foreach (var c in connections.Keys) _ = c.Send(Ping); }, null, period, period);
            }
        }

        public void Dispose()
        {
            heartBeat?.Dispose();
            foreach (var c in connections.Keys) c.Socket.Abort();
            if (app == null) return;
            Task.Run(async () =>
            {
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(2))) await app.StopAsync(cts.Token);
                await app.DisposeAsync();
            }).GetAwaiter().GetResult();
            app = null;
        }

        async Task Handle(HttpContext ctx)
        {
            if (ctx.WebSockets.IsWebSocketRequest)
            {
                await Serve(new Connection(await ctx.WebSockets.AcceptWebSocketAsync()));
                return;
            }
            string body = await new StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync();
            string path = ctx.Request.Path.Value ?? "/";
            Log($"http {ctx.Request.Method} {path} {body}");
            JsonNode reply = null;
            bool found;
            string text = null;
            lock (world)
            {
                found = world["http"] is JsonObject http && http.TryGetPropertyValue(path, out reply);
                if (found && reply is JsonValue v && v.GetValueKind() == JsonValueKind.String) text = v.GetValue<string>();
                else if (found) text = reply?.ToJsonString(Json) ?? "null";
            }
            if (!found) { ctx.Response.StatusCode = 404; return; }
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = reply is JsonValue sv && sv.GetValueKind() == JsonValueKind.String ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
            await ctx.Response.WriteAsync(Fill(text));
        }

        async Task Serve(Connection c)
        {
            connections[c] = true;
            try
            {
                List<string> greeting;
                lock (world) greeting = Serialize(world["onConnect"]);
                foreach (var m in greeting) await c.Send(Fill(m));

                var buffer = new byte[16384];
                var message = new MemoryStream();
                while (c.Socket.State == WebSocketState.Open)
                {
                    var r = await c.Socket.ReceiveAsync(buffer, CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        await c.Close();
                        break;
                    }
                    message.Write(buffer, 0, r.Count);
                    if (!r.EndOfMessage) continue;
                    string text = Encoding.UTF8.GetString(message.ToArray());
                    message.SetLength(0);
                    foreach (var m in Answer(text))
                    {
                        if (m == CloseMessage) { Log("close"); c.Socket.Abort(); return; }
                        await c.Send(Fill(m));
                    }
                }
            }
            catch (WebSocketException) { }
            catch (OperationCanceledException) { }
            finally
            {
                connections.TryRemove(c, out _);
                c.Socket.Dispose();
            }
        }

        // The messages (serialized) answering one client frame.
        List<string> Answer(string text)
        {
            JsonObject frame;
            try { frame = JsonNode.Parse(text) as JsonObject; }
            catch (JsonException) { frame = null; }
            if (frame == null) { Log("recv (not a JSON object) " + text); return new List<string>(); }
            string e = frame["eventName"]?.ToString() ?? "";
            Log($"recv {e} {frame["data"]?.ToJsonString(Json) ?? "null"}");
            if (e == "heartBeat") return new List<string>();
            lock (world)
            {
                if (!(world["on"] is JsonObject on) || !on.TryGetPropertyValue(e, out var entry)) return new List<string>();
                if (entry is JsonArray a && a.Count > 0 && a[0] is JsonArray)
                {
                    requestCounts.TryGetValue(e, out int n);
                    requestCounts[e] = n + 1;
                    entry = a[Math.Min(n, a.Count - 1)];
                }
                var data = frame["data"] as JsonObject;
                var answer = new List<string>();
                foreach (var m in Serialize(entry))
                {
                    string reply = Regex.Replace(m, @"(""?)\$REQ\.(\w+)\1", r =>
                    {
                        var v = data?[r.Groups[2].Value];
                        if (v is JsonValue) return r.Groups[1].Value + JsonSerializer.Serialize(v.ToString(), Json).Trim('"') + r.Groups[1].Value;
                        return v != null && r.Groups[1].Length > 0 ? v.ToJsonString(Json) : r.Value;
                    });
                    reply = Regex.Replace(reply, @"""\$VAR\.(\w+)""", r => vars[r.Groups[1].Value]?.ToJsonString(Json) ?? r.Value);
                    if (reply.StartsWith("{\"set\":") && JsonNode.Parse(reply) is JsonObject o && o.Count == 1 && o["set"] is JsonObject set)
                        foreach (var kept in set.ToList()) { set.Remove(kept.Key); vars[kept.Key] = kept.Value; }
                    else answer.Add(reply);
                }
                return answer;
            }
        }

        // An array of messages, or a single message, serialized one by one.
        static List<string> Serialize(JsonNode node)
        {
            if (node == null) return new List<string>();
            if (node is JsonArray a) return a.Select(m => m?.ToJsonString(Json) ?? "null").ToList();
            return new List<string> { node.ToJsonString(Json) };
        }

        string Fill(string text)
        {
            var now = DateTimeOffset.UtcNow;
            return text.Replace("$NOW_MS", now.ToUnixTimeMilliseconds().ToString())
                       .Replace("$NOW_S", now.ToUnixTimeSeconds().ToString())
                       .Replace("$NOW_DATE", now.LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss"))
                       .Replace("$ADDRESS", Address);
        }

        static void Log(string line) => Console.Error.WriteLine("[server] " + line);

        sealed class Connection
        {
            public readonly WebSocket Socket;
            readonly SemaphoreSlim sending = new SemaphoreSlim(1, 1);
            public Connection(WebSocket socket) { Socket = socket; }

            public async Task Send(string text)
            {
                await sending.WaitAsync();
                try
                {
                    if (Socket.State == WebSocketState.Open)
                        await Socket.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text, true, CancellationToken.None);
                }
                catch (WebSocketException) { }
                catch (ObjectDisposedException) { }
                finally { sending.Release(); }
            }

            public async Task Close()
            {
                await sending.WaitAsync();
                try { await Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None); }
                catch (WebSocketException) { }
                finally { sending.Release(); }
            }
        }
    }
}
