/*
 * Shows an activity page in the shared UniWebViewControl web view and reacts to messages the page
 * sends. Initialize builds the URL from the configured activity address with "unity=true" and the
 * token, hooks the control's message and close events, then shows it. A "back" message pops this
 * view and destroys the page. A "share" message does the same and then starts an out-of-room
 * share.
 */
using UnityEngine;
using System;

public class AcitivityView : AnimateView {

    UI_Share share;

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

    public override void BackCallBack()
    {
        base.BackCallBack();
    }

    public void Initialize()
    {

        // Double quotes are stripped from the configured address before Tool.URLSplit adds the two
        // query parts; the log below prints the address as configured, quotes included.
        string url =Tool.URLSplit( DorteviaResultInfo.Instance().config.activity.Replace("\"",string.Empty), "unity=true","token=" + DorteviaResultInfo.Instance().token);
        Debug.Log(">>>>>>>> URL:" + DorteviaResultInfo.Instance().config.activity);

      
        AddListener();
        UniWebViewControl.Instance().ShowUrl(url);

    }

    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {

        // Only the path "pridetia.example" with an action of "back" or "share" is acted on; any
        // other path, a missing action or another action value is ignored.
        if (string.Equals(message.Path, "pridetia.example"))
        {
            if (message.Args.ContainsKey("action") && message.Args["action"] == "back")
            {
                Debug.Log("message.Args   " + message.Args["action"]);

                OnShouldClose(webView);

                UniWebViewControl.Instance().Destroy();
            }

            else if (message.Args.ContainsKey("action") && message.Args["action"] == "share")
            {
                Debug.Log("message.Args   " + message.Args["action"]);
                OnShouldClose(webView);

                UniWebViewControl.Instance().Destroy();

                // Share runs only after the page is destroyed, so the share starts with the web
                // view already gone.
                Share();
            }
           
        }

    }

   void Share()
    {
        HttpControl.Instance.OnShareClick(DorteviaResultInfo.Instance().config.share, 0, "噜噜VR——和美女一起玩的线上游乐场", "我正在噜噜看美女直播，赢现金奖励，快来和我一起吧。", HttpControl.ShareEnum.outRoom);
    }


    void OnShouldClose(UniWebView webView)
    {
        HomeManager.instance.Pop(true);
        RemoveListener();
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
