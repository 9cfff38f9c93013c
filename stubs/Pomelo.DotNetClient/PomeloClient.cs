// Stand-in for the Pomelo .NET client (namespace Pomelo.DotNetClient) in the app's fork, whose
// callbacks get a Message. One loopback TCP connection carries plain JSON lines:
//   request  {"id":n,"route":r,"body":{...}}     reply {"id":n,"route":r,"body":{...}}
//   push     {"route":r,"body":{...},"seq":n}     the client answers {"ack":n} once it has queued it
// Replies and pushes reach their callbacks on the main thread through UnityEngine.Host.Post.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using SimpleJson;
using UnityEngine;

namespace Pomelo.DotNetClient
{
    public class Message
    {
        public string route;
        /// <summary>The body as the server sent it.</summary>
        public string rawString;
        public JsonObject jsonObj;

        public Message(string route, string rawString)
        {
            this.route = route;
            this.rawString = rawString;
            jsonObj = global::SimpleJson.SimpleJson.DeserializeObject(rawString) as JsonObject;
        }
    }

    public class PomeloClient
    {
        TcpClient tcp;
        StreamWriter writer;
        uint reqId = 1;
        readonly Dictionary<uint, Action<Message>> callbacks = new Dictionary<uint, Action<Message>>();
        readonly Dictionary<string, Action<Message>> pushHandlers = new Dictionary<string, Action<Message>>();

        /// <summary>Connects at once; callback runs when the connection is open.</summary>
        public void initClient(string host, int port, Action callback)
        {
            tcp = new TcpClient();
            tcp.Connect(host, port);
            NetworkStream stream = tcp.GetStream();
            writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
            Thread reader = new Thread(() => Receive(new StreamReader(stream, Encoding.UTF8))) { IsBackground = true };
            reader.Start();
            callback();
        }

        /// <summary>Hands the user data (the session token) to the server before any request.</summary>
        public void connect(JsonObject user, Action<Message> handshakeCallback)
        {
            request("sys.connect", user, handshakeCallback);
        }

        public void request(string route, JsonObject msg, Action<Message> action)
        {
            uint id;
            lock (callbacks)
            {
                id = reqId++;
                callbacks[id] = action;
            }
            Host.BeginPending();
            Send(new JsonObject { { "id", id }, { "route", route }, { "body", msg } });
        }

        /// <summary>Adds a handler to the route's list: each on() for a route adds one more, called in turn.</summary>
        public void on(string eventName, Action<Message> action)
        {
            lock (pushHandlers)
            {
                Action<Message> handlers;
                pushHandlers.TryGetValue(eventName, out handlers);
                pushHandlers[eventName] = handlers + action;
            }
        }

        public void disconnect()
        {
            tcp.Close();
        }

        void Send(JsonObject line)
        {
            lock (writer)
                writer.WriteLine(global::SimpleJson.SimpleJson.SerializeObject(line));
        }

        void Receive(StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    using (JsonDocument doc = JsonDocument.Parse(line))
                    {
                        JsonElement root = doc.RootElement;
                        string route = root.GetProperty("route").GetString();
                        Message msg = new Message(route, root.GetProperty("body").GetRawText());
                        JsonElement id;
                        if (root.TryGetProperty("id", out id))
                        {
                            Action<Message> cb;
                            lock (callbacks)
                            {
                                callbacks.TryGetValue(id.GetUInt32(), out cb);
                                callbacks.Remove(id.GetUInt32());
                            }
                            if (cb != null)
                                Host.Post(() => cb(msg));
                            Host.EndPending();
                        }
                        else
                        {
                            Action<Message> handler;
                            lock (pushHandlers)
                                pushHandlers.TryGetValue(route, out handler);
                            if (handler != null)
                                Host.Post(() => handler(msg));
                            Send(new JsonObject { { "ack", root.GetProperty("seq").GetInt64() } });
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            // Replies that will never come no longer count as pending.
            lock (callbacks)
            {
                foreach (uint id in callbacks.Keys)
                    Host.EndPending();
                callbacks.Clear();
            }
        }
    }
}
