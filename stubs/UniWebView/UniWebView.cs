// Stands in for the UniWebView plugin: a web view component that loads nothing. It keeps the URL it
// was asked to load and whether it is shown, and hands the app the "uniwebview://" messages that
// the host example sends to the current web view (UniWebView.HostSend), as a page's script would.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UniWebViewTransitionEdge
{
    None = 0
}

public struct UniWebViewMessage
{
    public string Scheme { get; private set; }
    public string Path { get; private set; }
    public Dictionary<string, string> Args { get; private set; }

    /// <summary>Parses "scheme://path?key=value&amp;key=value", unescaping the values.</summary>
    public UniWebViewMessage(string rawMessage) : this()
    {
        Args = new Dictionary<string, string>();
        int schemeEnd = rawMessage.IndexOf("://", StringComparison.Ordinal);
        if (schemeEnd < 0)
        {
            Scheme = string.Empty;
            Path = string.Empty;
            return;
        }
        Scheme = rawMessage.Substring(0, schemeEnd);
        string rest = rawMessage.Substring(schemeEnd + 3);
        int query = rest.IndexOf('?');
        Path = Uri.UnescapeDataString(query < 0 ? rest : rest.Substring(0, query)).TrimEnd('/');
        if (query < 0)
            return;
        foreach (string pair in rest.Substring(query + 1).Split('&'))
        {
            if (pair.Length == 0)
                continue;
            int eq = pair.IndexOf('=');
            string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
            Args[key] = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1));
        }
    }
}

public class UniWebView : MonoBehaviour
{
    public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);
    public event MessageReceivedDelegate OnMessageReceived;

    /// <summary>A true answer lets the web view close (destroy) itself.</summary>
    public delegate bool ShouldCloseDelegate(UniWebView webView);
    public event ShouldCloseDelegate OnShouldClose;

    static UniWebView current;

    public string Url { get; private set; }
    public bool Shown { get; private set; }

    public void Load(string url)
    {
        Url = url;
        current = this;
        Debug.Log("UniWebView load " + url);
    }

    public bool Show(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
    {
        Shown = true;
        if (completionHandler != null) completionHandler();
        return true;
    }

    public bool Hide(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
    {
        Shown = false;
        if (completionHandler != null) completionHandler();
        return true;
    }

    void OnDestroy()
    {
        if (current == this) current = null;
    }

    /// <summary>
    /// The host's side: the page of the current web view sends "uniwebview://path?action=…".
    /// Returns false when no web view is open.
    /// </summary>
    public static bool HostSend(string url)
    {
        if (current == null)
            return false;
        UniWebViewMessage message = new UniWebViewMessage(url);
        if (message.Scheme == "uniwebview" && current.OnMessageReceived != null)
            current.OnMessageReceived(current, message);
        return true;
    }

    /// <summary>The host's side: the user closes the current web view (its back button).</summary>
    public static bool HostClose()
    {
        if (current == null)
            return false;
        UniWebView webView = current;
        if (webView.OnShouldClose == null || webView.OnShouldClose(webView))
            Destroy(webView);
        return true;
    }
}
