using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 房间提示: a short message that hides itself after the given seconds, and the one- and
/// two-button dialogs, shown through TipUtilty (so TipUtilty.CloseTips closes them too).
/// </summary>
public class RoomTip : MonoBehaviour
{
    public enum TipType
    {
        SHORT,  //几秒后自动确认
        ALWAYS, //点击按钮才关闭
    }

    public static RoomTip Instance;

    public GameObject tip;
    public Text tipText;

    /// <summary>
    /// 按钮回调组合: callers add handlers, pass the sum to ShowHint and remove them again.
    /// </summary>
    public Action funBtnHandle;

    void Awake()
    {
        Instance = this;
    }

    public void ShowTip(string msg, float time)
    {
        tipText.text = msg;
        tip.SetActive(true);
        // A newer message keeps the panel up for its own full time.
        CancelInvoke("CloseTip");
        Invoke("CloseTip", time);
    }

    void CloseTip()
    {
        tip.SetActive(false);
    }

    /// <summary>
    /// One-button dialog; a SHORT one presses its button by itself after a few seconds.
    /// </summary>
    public void ShowTip(TipType type, string msg, string btnText, Action action, int time)
    {
        TipUtilty.ShowSingTip(new TipsInfo(msg, btnText, type == TipType.SHORT, action));
    }

    /// <summary>
    /// Two-button dialog; close adds the cross that shuts it without either action.
    /// </summary>
    public void ShowHint(string info, string leftText, string rightText, Action leftBtn, Action rightBtn, bool close = false)
    {
        TipUtilty.ShowNewTips(new TipsInfo(info, leftText, rightText, leftBtn, rightBtn, close ? 1 : 0));
    }
}
