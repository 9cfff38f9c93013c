// Stands in for the game server the app talks to: HTTP on 127.0.0.1 for the lobby's routes
// (HttpControl) and a loopback TCP socket of JSON lines for the room's routes and pushes
// (AuthRequest over the Pomelo client stand-in). One player with a token, a few broadcasters, a
// shop, tasks and config, seeded from ServerSeed.json; every reply is computed from the request and
// this state. Payments stay unpaid unless the host (a test) calls MarkPaid.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace Server
{
    public partial class GameServer : IDisposable
    {
        /// <summary>The whole state (player, users, broadcasters, config, shop, tasks, records, orders…); lock it to read while running.</summary>
        public readonly JsonObject State;
        public JsonObject Player { get { return (JsonObject)State["player"]; } }
        /// <summary>The player's session token.</summary>
        public string Token { get { return (string)State["token"]; } }
        public int HttpPort { get; private set; }
        public int RoomPort { get; private set; }

        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        // A 1x1 PNG for the avatar and image paths.
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

        HttpListener http;
        TcpListener tcp;
        readonly List<Connection> connections = new List<Connection>();
        readonly Dictionary<long, ManualResetEventSlim> acks = new Dictionary<long, ManualResetEventSlim>();
        long pushSeq;
        readonly Random random = new Random();
        DateTime lastRecord = DateTime.MinValue;

        public GameServer()
        {
            State = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ServerSeed.json")));
            State["orders"] = new JsonObject();
            State["danmu"] = new JsonArray();
        }

        /// <summary>Starts both listeners, each on a free port (see HttpPort, RoomPort).</summary>
        public void Start()
        {
            tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            RoomPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
            HttpPort = FreePort();
            http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
            http.Start();
            // Paths in the seed ("/avatar/1.png", "/page/rank") become this server's addresses.
            Absolute(State);
            new Thread(ServeHttp) { IsBackground = true }.Start();
            new Thread(ServeRoom) { IsBackground = true }.Start();
        }

        /// <summary>Sends a push to every connected app and returns once each has queued it.</summary>
        public void Push(string route, string json)
        {
            // Paths in a push, as in the seed, become this server's addresses.
            JsonNode body = JsonNode.Parse(json);
            Absolute(body);
            List<ManualResetEventSlim> waits = new List<ManualResetEventSlim>();
            HashSet<string> rooms = new HashSet<string>();
            lock (connections)
            {
                foreach (Connection c in connections)
                {
                    // Each room the push goes to keeps what it tells, once.
                    if (rooms.Add(c.Room ?? ""))
                        lock (State)
                            Pushed(c.Room, route, body.DeepClone());
                    waits.Add(Push(c, route, body.DeepClone()));
                }
            }
            foreach (ManualResetEventSlim w in waits)
                w.Wait(2000);
        }

        /// <summary>Sends a push to one app; the wait is set once the app has queued it.</summary>
        ManualResetEventSlim Push(Connection c, string route, JsonNode body)
        {
            ManualResetEventSlim done = new ManualResetEventSlim();
            long seq = Interlocked.Increment(ref pushSeq);
            lock (acks)
                acks[seq] = done;
            c.Send(new JsonObject { ["route"] = route, ["body"] = body, ["seq"] = seq });
            return done;
        }

        /// <summary>The payment provider's side: marks an order paid (for a test); OrderQuery then credits it once.</summary>
        public void MarkPaid(string orderId)
        {
            lock (State)
                State["orders"][orderId]["paid"] = true;
        }

        public void Dispose()
        {
            http.Close();
            tcp.Stop();
            lock (connections)
                foreach (Connection c in connections)
                    c.Client.Close();
        }

        #region HTTP
        void ServeHttp()
        {
            while (http.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = http.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string route = ctx.Request.Url.AbsolutePath.Trim('/');
                byte[] reply;
                if (route.StartsWith("avatar/") || route.StartsWith("img/"))
                {
                    ctx.Response.ContentType = "image/png";
                    reply = Png;
                }
                else
                {
                    NameValueCollection args = new NameValueCollection(ctx.Request.QueryString);
                    using (StreamReader body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        args.Add(HttpUtility.ParseQueryString(body.ReadToEnd()));
                    JsonObject result;
                    if (ctx.Request.Headers["Authorization"] != "Bearer " + Token)
                        result = Fail(401, "登录已过期，请重新登录");
                    else
                        lock (State)
                            result = Handle(() => Lobby(route, args));
                    ctx.Response.StatusCode = (int)result["code"];
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                    reply = Encoding.UTF8.GetBytes(result.ToJsonString(Json));
                }
                ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                ctx.Response.Close();
            }
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
        #endregion

        #region 房间连接
        class Connection
        {
            public TcpClient Client;
            public StreamWriter Writer;
            public bool Authed;
            public string Room;
            public Round Round;

            public void Send(JsonObject line)
            {
                lock (this)
                    Writer.WriteLine(line.ToJsonString(Json));
            }
        }

        void ServeRoom()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = tcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Connection c = new Connection { Client = client, Writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true } };
                lock (connections)
                    connections.Add(c);
                new Thread(() => Receive(c)) { IsBackground = true }.Start();
            }
        }

        void Receive(Connection c)
        {
            try
            {
                StreamReader reader = new StreamReader(c.Client.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JsonObject msg = (JsonObject)JsonNode.Parse(line);
                    if (msg["ack"] != null)
                    {
                        lock (acks)
                            acks[(long)msg["ack"]].Set();
                        continue;
                    }
                    string route = (string)msg["route"];
                    JsonObject body = (msg["body"] as JsonObject) ?? new JsonObject();
                    JsonObject result;
                    lock (State)
                    {
                        if (route == "sys.connect")
                        {
                            c.Authed = (string)body["token"] == Token;
                            result = c.Authed ? Ok("", null) : Fail(401, "登录已过期，请重新登录");
                        }
                        else if (!c.Authed)
                            result = Fail(401, "登录已过期，请重新登录");
                        else
                            result = Handle(() => Room(c, route, body));
                    }
                    c.Send(new JsonObject { ["id"] = (long)msg["id"], ["route"] = route, ["body"] = result });
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (connections)
                connections.Remove(c);
        }
        #endregion

        #region 工具
        /// <summary>A request the routes can't make sense of gets a 500, as a server's own error would.</summary>
        static JsonObject Handle(Func<JsonObject> route)
        {
            try
            {
                return route();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return Fail(500, "服务器错误");
            }
        }

        static JsonObject Ok(string message, JsonNode data)
        {
            JsonObject r = new JsonObject { ["code"] = 200, ["message"] = message };
            if (data != null)
                r["data"] = data;
            return r;
        }

        static JsonObject Fail(int code, string message)
        {
            return new JsonObject { ["code"] = code, ["message"] = message };
        }

        /// <summary>A number of the state or of a request, which may also come as text.</summary>
        static double Num(JsonNode n)
        {
            if (n == null)
                return 0;
            return double.Parse(n.GetValueKind() == JsonValueKind.String ? (string)n : n.ToJsonString(), CultureInfo.InvariantCulture);
        }

        static int Int(JsonNode n)
        {
            return (int)Num(n);
        }

        static int Int(string s)
        {
            int v;
            int.TryParse(s, out v);
            return v;
        }

        /// <summary>A copy of the node, to put into a reply or another part of the state.</summary>
        static JsonNode Copy(JsonNode n)
        {
            return n == null ? null : JsonNode.Parse(n.ToJsonString());
        }

        void Add(JsonNode node, string key, double amount)
        {
            node[key] = Num(node[key]) + amount;
        }

        /// <summary>Record time: now, but always after the last record, so paging by time never merges two.</summary>
        string Now()
        {
            DateTime t = DateTime.Now;
            t = t.AddTicks(-(t.Ticks % TimeSpan.TicksPerSecond));
            if (t <= lastRecord)
                t = lastRecord.AddSeconds(1);
            lastRecord = t;
            return t.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>The app's time stamp of a record (Tool.GetTimeStamp): milliseconds since 1970-01-01 08:00.</summary>
        static double TimeStamp(string created)
        {
            return (DateTime.ParseExact(created, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) - new DateTime(1970, 1, 1, 8, 0, 0)).TotalMilliseconds;
        }

        void Absolute(JsonNode node)
        {
            if (node is JsonObject o)
            {
                foreach (string key in new List<string>(((IDictionary<string, JsonNode>)o).Keys))
                {
                    if (o[key] is JsonValue v && v.GetValueKind() == JsonValueKind.String && ((string)v).StartsWith("/"))
                        o[key] = "http://127.0.0.1:" + HttpPort + (string)v;
                    else
                        Absolute(o[key]);
                }
            }
            else if (node is JsonArray a)
            {
                foreach (JsonNode i in a)
                    Absolute(i);
            }
        }
        #endregion
    }
}
