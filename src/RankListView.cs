/*
 * Shows the rank page in a web view. Initialize builds the URL from config.rank with quote
 * characters removed and a token parameter added, subscribes to the web view events and shows the
 * page. A message on the fixed host path with action back closes the page, and action copy with a
 * code copies that code to the clipboard. Closing pops the view from HomeManager, unsubscribes and
 * destroys the web view.
 */
using UnityEngine;
using UIFrame;
using System;

public class RankListView : AnimateView
{

    private UI_RankList rank;

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Initialize();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    public void Initialize()
    {
        // The config value can carry JSON quote characters; Replace removes every ", so a stored
        // "\"abc\"" becomes abc.
        string baseUrl = DorteviaResultInfo.Instance().config.rank.Replace("\"", string.Empty);
        string url = Tool.URLSplit(baseUrl,
                                     "token=" + DorteviaResultInfo.Instance().token);
        // Logs the base URL only, without the token parameter.
        Debug.Log(">>>>>>>> URL:" + baseUrl);
        // Handlers are removed only in OnShouldClose, so each Initialize has to be paired with a
        // close that goes through it.
        AddListener();
        UniWebViewControl.Instance().ShowUrl(url);
    }


    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        if (string.Equals(message.Path, "pridetia.com"))
        {
            // ContainsKey is checked before indexing, so a message without an action is ignored
            // rather than failing.
            if (message.Args.ContainsKey("action") && message.Args["action"] == "back")
            {
                Debug.Log("message.Args   " + message.Args["action"]);
                OnShouldClose(webView);
            }
            else if (message.Args.ContainsKey("action") && message.Args["action"] == "copy" && message.Args.ContainsKey("code"))
            {
                Debug.Log("message.Args   " + message.Args["code"]);
                // The empty lambda means nothing follows the copy.
                Tool.CopyToClipboard(message.Args["code"], () => { });
            }
        }
    }

    private void OnShouldClose(UniWebView webView)
    {

        // Pops the view first, then detaches handlers before destroying, so no event reaches this
        // view after the web view is gone.
        HomeManager.instance.Pop();
        RemoveListener();
        UniWebViewControl.Instance().Destroy();
    }

    private void AddListener()
    {
        UniWebViewControl.Instance().onMessageReceived += OnReceivedMessage;
        UniWebViewControl.Instance().onShouldClose += OnShouldClose;
    }

    private void RemoveListener()
    {
        UniWebViewControl.Instance().onMessageReceived -= OnReceivedMessage;
        UniWebViewControl.Instance().onShouldClose -= OnShouldClose;
    }

    private void Close()
    {
        // Hides the web view without destroying it, and does nothing when no web view exists.
        if (null != UniWebViewControl.Instance().webView)
        {
            UniWebViewControl.Instance().webView.Show(false, UniWebViewTransitionEdge.None, .4f, null);
        }
    }
}
