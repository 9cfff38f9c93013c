/*
 * Share view with two buttons. On enter their handlers are cleared and added again, so repeated
 * entries never stack duplicate handlers. Each handler pops the view and then calls its share
 * method. Both methods pass the same title, text and outRoom kind to HttpControl.OnShareClick, but
 * with scene values 0 and 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UIFrame;


public class ShareView : AnimateView
{
    public Button WechetCircle;
    public Button WechetFriend;
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
        // Clears listeners before adding, because OnEnter runs on every entry and AddListener
        // alone would fire the share once per past entry.
        WechetCircle.onClick.RemoveAllListeners();
        WechetFriend.onClick.RemoveAllListeners();
        WechetCircle.onClick.AddListener(() =>
        {
            // Pops this view before sharing, so the share starts with the view already closed.
            HomeManager.instance.Pop();
            shareToCircle();
        });
        WechetFriend.onClick.AddListener(() =>
        {
            HomeManager.instance.Pop();
            shareToFriend();
        });
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
    }
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
    public override void BackCallBack()
    {
        base.BackCallBack();
    }

    #region 方法
    public void shareToFriend()
    {

        // Passes config.share as stored, with scene 0.
        HttpControl.Instance.OnShareClick(DorteviaResultInfo.Instance().config.share, 0, "噜噜VR——和美女一起玩的线上游乐场",
                               "我正在噜噜看美女直播，赢现金奖励，快来和我一起吧。", HttpControl.ShareEnum.outRoom);
    }

    public void shareToCircle()
    {
        // Strips double quotes from config.share before use and passes scene 1.
        HttpControl.Instance.OnShareClick(DorteviaResultInfo.Instance().config.share.Replace("\"", string.Empty), 1, "噜噜VR——和美女一起玩的线上游乐场",
                               "我正在噜噜看美女直播，赢现金奖励，快来和我一起吧。", HttpControl.ShareEnum.outRoom);
    }
    #endregion
}
