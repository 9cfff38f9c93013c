/*
 * Links a UniWebView page to the game. Initialize subscribes to the shared UniWebViewControl's
 * message and close events, and OnReceivedMessage acts only on messages whose path matches a fixed
 * value. A "back" action unsubscribes and destroys the web view, while "share" hides it and starts
 * sharing through UI_Share. Initialize must run before any message is handled, and Return or a
 * back message removes both handlers again.
 */
using System;
using UnityEngine;
using SimpleJson;
using UnityEngine.Networking;
using UnityEngine.UI;
/// <summary>
///  渲染解析红包活动页面
/// </summary>
public class UI_Acitivity : MonoBehaviour {
    public UI_Share share;
   
    public void Initialize()
    {
        AddListener();       
    }
    private void OnReceivedMessage(UniWebView webView,UniWebViewMessage message)
    {
        // Messages with any other path are ignored.
        if (string.Equals(message.Path, "vrstudio.example"))
        {
            if (message.Args.ContainsKey("action") && message.Args["action"] == "back")
            {
                Debug.Log("message.Args   " + message.Args["action"]);
                // Handlers come off the singleton before Destroy, so another Initialize call is
                // needed to react to a later page.
                RemoveListener();
                UniWebViewControl.Instance().Destroy();
            }
            else if (message.Args.ContainsKey("action") && message.Args["action"] == "share")
            {
                Debug.Log("message.Args   " + message.Args["action"]);
                // Hidden rather than destroyed, so the page stays loaded while sharing runs.
                webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
                share.shareToFriend();
            }

        }

    }
    private void OnShouldClose(UniWebView  webView)
    {
        Return();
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
    public void Return()
    {
        RemoveListener();
    }
    private  void Close()
    {
        if (null != UniWebViewControl.Instance().webView)
        {
            UniWebViewControl.Instance().webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
    }

}
