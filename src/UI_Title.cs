/*
 * Wires the title bar buttons: rank list, task and activity each push a new context onto
 * ContextManager, and the fans button opens the convention view through HomeManager. Web view
 * message and close handlers are attached and detached as a pair on UniWebViewControl by
 * AddListener and RemoveListener. A back action from the page detaches them and destroys the web
 * view.
 */
using UnityEngine;
using UnityEngine.UI;
using UIFrame;
using LitJson;

public class UI_Title : MonoBehaviour
{
    public Button rankList;
    public Button task;
    public Button acitivity;
    public Button fans;

    public void Init()
    {
        // Clearing before adding lets Init run again without one click firing twice.
        rankList.onClick.RemoveAllListeners();
        task.onClick.RemoveAllListeners();
        acitivity.onClick.RemoveAllListeners();
        fans.onClick.RemoveAllListeners();

        rankList.onClick.AddListener(() => { RankListCallBack();  });
        task.onClick.AddListener(() => { TaskCallBack(); });
        acitivity.onClick.AddListener(() => { AcitivityCallBack(); });
        // The fans button calls OpenConvention, not FansCallBack.
        fans.onClick.AddListener(() => { OpenConvention(); });
    }

    /// <summary>
    /// 开启作者工会
    /// </summary>
    public void OpenConvention()
    {
        HomeManager.instance.OpenConvention();
    }

    /// <summary>
    /// 排行榜
    /// </summary>
    public void RankListCallBack()
    {
        Singleton<ContextManager>.Instance.Push(new RankListContext());
    }

    /// <summary>
    /// 任务
    /// </summary>
    public void TaskCallBack()
    {
        Singleton<ContextManager>.Instance.Push(new TaskContext());
    }

    /// <summary>
    /// 活动
    /// </summary>
    public void AcitivityCallBack()
    {
        Singleton<ContextManager>.Instance.Push(new AcitivityContext());
    }

    /// <summary>
    /// 粉丝
    /// </summary>
    public void FansCallBack()
    {
        Singleton<ContextManager>.Instance.Push(new FansContext());
    }

    /// <summary>
    /// 关注
    /// </summary>
    public void FollowCallBack()
    {
        Singleton<ContextManager>.Instance.Push(new FollowViewContext());
    }

    #region 活动

    public void OpenActivity()
    {
    }

    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        // Messages for any other path are ignored; for this path, only an action argument equal to
        // back detaches both handlers and destroys the web view.
        if (!string.Equals(message.Path, "app-portal.example"))
        {
            return;
        }
        else
        {
            if (message.Args.ContainsKey("action"))
            {
                if (message.Args["action"] == "back")
                {
                    Debug.Log("message.Args   " + message.Args["action"]);
                    RemoveListener();
                    UniWebViewControl.Instance().Destroy();
                }
            }
        }
    }

    private void OnShouldClose(UniWebView webView)
    {
        // A close request from the web view only detaches the handlers; it does not destroy the
        // view.
        Return();
    }

    private void AddListener()
    {
        ///监听点击活动
        UniWebViewControl.Instance().onMessageReceived += OnReceivedMessage;
        UniWebViewControl.Instance().onShouldClose += OnShouldClose;
    }

    private void RemoveListener()
    {
        ///取消点击活动的监听
        UniWebViewControl.Instance().onMessageReceived -= OnReceivedMessage;
        UniWebViewControl.Instance().onShouldClose -= OnShouldClose;
    }

    public void Return()
    {
        RemoveListener();
    }

    /// <summary>
    /// 没有用到
    /// </summary>
    private void Close()
    {
        // When a web view exists, it is hidden with a 0.4 second transition.
        if (null != UniWebViewControl.Instance().webView)
        {
            ///关闭活动
            UniWebViewControl.Instance().webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
    }
    #endregion
}
