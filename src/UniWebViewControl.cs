using UnityEngine;

/// <summary>
/// The app's one web view. ShowUrl opens a page over everything, Destroy closes it; the page's
/// messages and its close request go to whoever listens (the view that opened the page).
/// </summary>
public class UniWebViewControl : MonoBehaviour
{
    static UniWebViewControl instance;

    public UniWebView webView { get; private set; }

    public delegate void MessageReceived(UniWebView webView, UniWebViewMessage message);
    public event MessageReceived onMessageReceived;
    public delegate void ShouldClose(UniWebView webView);
    public event ShouldClose onShouldClose;

    public static UniWebViewControl Instance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("UniWebViewControl");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<UniWebViewControl>();
        }
        return instance;
    }

    public void ShowUrl(string url)
    {
        if (webView == null)
        {
            webView = gameObject.AddComponent<UniWebView>();
            webView.OnMessageReceived += OnMessageReceived;
            webView.OnShouldClose += OnShouldClose;
        }
        webView.Load(url);
        webView.Show();
    }

    public void Destroy()
    {
        if (webView != null)
        {
            Destroy(webView);
            webView = null;
        }
    }

    void OnMessageReceived(UniWebView view, UniWebViewMessage message)
    {
        if (onMessageReceived != null)
        {
            onMessageReceived(view, message);
        }
    }

    /// <summary>
    /// The web view closes itself once the listeners have run.
    /// </summary>
    bool OnShouldClose(UniWebView view)
    {
        if (onShouldClose != null)
        {
            onShouldClose(view);
        }
        webView = null;
        return true;
    }
}
