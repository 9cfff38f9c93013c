/*
 * Shows the banner page at bananerUrl in the shared UniWebViewControl web view. Initialize hooks
 * the control's message and close events and then opens the URL, with "unity=true" and the token
 * appended by Tool.URLSplit. A "back" message on path "pridetia.example", or the control's own
 * close event, pops the view, unhooks both handlers and destroys the page.
 */
using System;
using UnityEngine;

public class ElementView : AnimateView
{
    public override void OnEnter(UIFrame.BaseContext context)
    {

        base.OnEnter(context);

        Initialize();

    }

    public override void OnExit(UIFrame.BaseContext context)
    {
        base.OnExit(context);
        // However the view is left, its handlers and its page go with it.
        RemoveListener();
        UniWebViewControl.Instance().Destroy();
    }


    public override void OnPause(UIFrame.BaseContext context)
    {
        base.OnPause(context);
    }


    public override void OnResume(UIFrame.BaseContext context)
    {
        base.OnResume(context);

    }


    /// <summary>
    /// Attaches the web view handlers, then opens bananerUrl with "unity=true" and the token.
    /// </summary>
    public  void Initialize()
    {
       
        AddListener();
        Debug.Log(DorteviaResultInfo.Instance().bananerUrl);
        UniWebViewControl.Instance().ShowUrl(Tool.URLSplit(DorteviaResultInfo.Instance().bananerUrl, "unity=true", "token=" + DorteviaResultInfo.Instance().token));
      
    }

    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {

        // Messages on other paths, and messages without a "back" action, are ignored.
        if (string.Equals(message.Path, "pridetia.example"))
        {
            if (message.Args.ContainsKey("action") && message.Args["action"] == "back")
            {
                Debug.Log("message.Args   " + message.Args["action"]);

                OnShouldClose(webView);
            }

        }


    }

    /// <summary>
    /// The handler removal here is repeated in OnExit. Removing a delegate that is not attached
    /// leaves a C# event unchanged.
    /// </summary>
    void OnShouldClose(UniWebView webView)
    {
        HomeManager.instance.Pop();
        RemoveListener();
        UniWebViewControl.Instance().Destroy();
    }

    void AddListener()
    {
        UniWebViewControl.Instance().onMessageReceived += OnReceivedMessage;
        UniWebViewControl.Instance().onShouldClose += OnShouldClose;
    }

    void RemoveListener()
    {
        UniWebViewControl.Instance().onMessageReceived -= OnReceivedMessage;
        UniWebViewControl.Instance().onShouldClose -= OnShouldClose;
    }


}
