// The host example: does Unity's part and no more. It starts the server stand-in, points the app at
// it, loads MainScene, runs frames, and carries out the commands a user (or a test) types.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Server;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AppHost : IDisposable
{
    public readonly GameServer Server;

    /// <summary>
    /// Starts the server stand-in on free ports of 127.0.0.1, sets the app's server setting to it,
    /// keeps the token as the login scene would have, and loads MainScene. A test may first set what the
    /// server holds when the app starts (serverState).
    /// </summary>
    public AppHost(string dataPath = null, Action<GameServer> serverState = null)
    {
        Host.Reset();
        Host.DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "GameHost-" + Guid.NewGuid().ToString("N"));
        Server = new GameServer();
        Server.Start();
        if (serverState != null)
            serverState(Server);
        HttpConfig.host = "127.0.0.1";
        HttpConfig.httpPort = Server.HttpPort;
        HttpConfig.roomPort = Server.RoomPort;
        PlayerPrefs.SetString("token", Server.Token);
        Host.BuildScene(MainScene.Build);
        Settle();
    }

    /// <summary>Runs one command line and returns what it prints.</summary>
    public string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = words.Length > 1 ? words[1] : "";
        string output = "";
        switch (words[0])
        {
            case "click":
                Button button = Find(rest).GetComponents<Button>().FirstOrDefault() ?? throw new ArgumentException("no Button at " + rest);
                button.OnPointerClick(new PointerEventData(null));
                break;
            case "toggle":
                string[] t = Split(rest, 2);
                Toggle toggle = Find(t[0]).GetComponents<Toggle>().FirstOrDefault() ?? throw new ArgumentException("no Toggle at " + t[0]);
                toggle.isOn = t[1] == "on";
                break;
            case "type":
                string[] ty = rest.Split(' ', 2);
                InputField input = Find(ty[0]).GetComponents<InputField>().FirstOrDefault() ?? throw new ArgumentException("no InputField at " + ty[0]);
                input.text = ty.Length > 1 ? ty[1] : "";
                input.onEndEdit.Invoke(input.text);
                break;
            case "call":
                string[] c = rest.Split(' ', 4);
                if (c.Length < 3) throw new ArgumentException("call PATH COMPONENT METHOD [ARG]");
                output = Call(Find(c[0]), c[1], c[2], c.Length > 3 ? c[3] : null);
                break;
            case "drag":
                string[] d = Split(rest, 3);
                Drag(Find(d[0]), new Vector2(float.Parse(d[1], CultureInfo.InvariantCulture), float.Parse(d[2], CultureInfo.InvariantCulture)));
                break;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), rest.Trim());
                // A shown web page takes the back key, as UniWebView does on the phone: it asks to close.
                UniWebView page = UnityEngine.Object.FindObjectOfType<UniWebView>();
                if (key == KeyCode.Escape && page != null && page.Shown) UniWebView.HostClose();
                else Host.PressKey(key);
                break;
            case "wait":
                int frames = (int)Math.Ceiling(float.Parse(rest, CultureInfo.InvariantCulture) / Host.FrameTime);
                for (int i = 0; i < frames; i++) Host.Frame();
                break;
            case "push":
                string[] p = rest.Split(' ', 2);
                Server.Push(p[0], p.Length > 1 ? p[1] : "{}");
                break;
            case "show":
                output = Show(Find(rest));
                break;
            default:
                throw new ArgumentException("unknown command: " + words[0]);
        }
        Settle();
        return output;
    }

    /// <summary>
    /// Runs frames until no HTTP or socket reply is pending (bounded by a time-out). While a reply is in
    /// flight no frame runs, so simulated time does not race ahead of the network.
    /// </summary>
    public void Settle()
    {
        Stopwatch watch = Stopwatch.StartNew();
        Host.Frame();
        while (Host.Busy && watch.ElapsedMilliseconds < 10000)
        {
            if (Host.Posted == 0) { Thread.Sleep(1); continue; }
            Host.Frame();
        }
        Host.Frame();
    }

    /// <summary>A scene path: a root's name, then child names (nothing is made on the way).</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Trim().Split('/');
        GameObject go = Host.Roots().FirstOrDefault(r => r.name == parts[0]);
        for (int i = 1; go != null && i < parts.Length; i++)
        {
            Transform t = go.transform, next = null;
            for (int k = 0; k < t.childCount && next == null; k++)
                if (t.GetChild(k).name == parts[i]) next = t.GetChild(k);
            // "#k": the child at index k, for the rows made from one prefab, which share a name.
            int index;
            if (next == null && parts[i].StartsWith("#") && int.TryParse(parts[i].Substring(1), out index) && index >= 0 && index < t.childCount) next = t.GetChild(index);
            go = next == null ? null : next.gameObject;
        }
        return go ?? throw new ArgumentException("not found: " + path);
    }

    static string[] Split(string s, int n)
    {
        string[] parts = s.Split(' ', n, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < n) throw new ArgumentException("missing argument");
        return parts;
    }

    // A finger drag by (dx, dy) pixels: the object's begin-drag, drag and end-drag handlers in turn, as the event system calls them.
    static void Drag(GameObject go, Vector2 delta)
    {
        PointerEventData e = new PointerEventData(null) { delta = delta };
        foreach (IBeginDragHandler h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(e);
        foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(e);
        foreach (IEndDragHandler h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(e);
    }

    // What a scene's inspector wiring or the native app's UnitySendMessage would call.
    static string Call(GameObject go, string component, string method, string arg)
    {
        Component target = go.GetComponents<Component>().FirstOrDefault(k => k.GetType().Name == component) ?? throw new ArgumentException("no " + component + " on " + go.name);
        MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1)) ?? throw new ArgumentException("no " + component + "." + method);
        object[] args = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
        object result = m.Invoke(target, args);
        return result == null ? "" : result.ToString();
    }

    static object Convert(string arg, System.Type type)
    {
        if (type == typeof(string)) return arg;
        if (type == typeof(GameObject)) return Find(arg);
        if (type == typeof(Transform)) return Find(arg).transform;
        if (type.IsEnum) return Enum.Parse(type, arg);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The subtree: active state, texts, input texts, toggles and sprites.</summary>
    public static string Show(GameObject go)
    {
        StringBuilder sb = new StringBuilder();
        Show(go.transform, 0, sb);
        return sb.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        GameObject go = t.gameObject;
        sb.Append(' ', depth * 2).Append(go.name);
        if (!go.activeSelf) sb.Append(" (inactive)");
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is InputField f) sb.Append(" input=\"").Append(f.text).Append('"');
            else if (c is Text x && x.text != "") sb.Append(" \"").Append(x.text.Replace("\n", "\\n")).Append('"');
            else if (c is Toggle g) sb.Append(g.isOn ? " [on]" : " [off]");
            else if (c is Image i && i.sprite != null) sb.Append(" sprite=").Append(i.sprite.name);
            else if (c is Selectable s && !s.interactable) sb.Append(" (disabled)");
        }
        sb.Append('\n');
        for (int k = 0; k < t.childCount; k++) Show(t.GetChild(k), depth + 1, sb);
    }

    public void Dispose()
    {
        Server.Dispose();
    }
}
