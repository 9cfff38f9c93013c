using System;
using Pomelo.DotNetClient;
using SimpleJson;
using UnityEngine;

/// <summary>
/// 房间长连接. Requests and the server's pushes share one connection, opened on first use and
/// handed the session token before anything else; with a refused token every request comes back
/// with code 401 to its own callback. Replies reach their callbacks on the main thread.
/// </summary>
public class AuthRequest : MonoBehaviour
{
    public static AuthRequest Instance;

    private static PomeloClient pclient;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Leaving the scene (logging out) closes the connection; the next request opens a new one.
    /// </summary>
    void OnDestroy()
    {
        if (pclient != null)
        {
            pclient.disconnect();
            pclient = null;
        }
    }

    private static PomeloClient Client
    {
        get
        {
            if (pclient == null)
            {
                pclient = new PomeloClient();
                pclient.initClient(HttpConfig.host, HttpConfig.roomPort, () =>
                {
                    pclient.connect(new JsonObject { { "token", DorteviaResultInfo.Instance().token } }, null);
                });
            }
            return pclient;
        }
    }

    public static void Request(string route, JsonObject msg, Action<Message> action)
    {
        Client.request(route, msg, action);
    }

    public static void Request(string route, Action<Message> action)
    {
        Request(route, new JsonObject(), action);
    }

    /// <summary>
    /// 注册推送: the server's pushes on route go to action too (each registration adds a handler to the
    /// route's list).
    /// </summary>
    public static void On(string route, Action<Message> action)
    {
        Client.on(route, action);
    }

    public void errorHandle(string tag, string data, Exception e = null)
    {
        Debug.Log(tag + " 出错: " + data + (e == null ? string.Empty : "\n" + e));
    }
}
