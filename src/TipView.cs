/*
 * TipContext maps to UIType.Tip. TipsInfo carries the text and callbacks for a tip dialog through
 * four constructors: two-button with a type, two-button without one, input with a title and
 * confirm text, and single-button with autoClose. Each constructor sets only its own properties,
 * so the others stay null, false or 0. TipBaseView shows its object on enter and hides it on exit.
 */
using UnityEngine;
using UIFrame;
using System;

public class TipContext : BaseContext
{
    public TipContext() : base(UIType.Tip) { }
}

public class TipsInfo
{
    /// <summary>
    /// A call with exactly five arguments binds to the five-parameter overload, since C# prefers a
    /// candidate that needs no default values. Either way type ends up 0.
    /// </summary>
    public TipsInfo(string info, string leftText, string rightText, Action leftBtn, Action rightBtn, int type = 0)
    {
        this.info = info;
        this.leftText = leftText;
        this.rightText = rightText;
        this.leftBtn = leftBtn;
        this.rightBtn = rightBtn;
        this.type = type;
    }

    /// <summary>
    /// Input-dialog form: inputBtn receives the entered string and quitBtn handles dismissal. Info
    /// and the button texts stay null.
    /// </summary>
    public TipsInfo(string title, string confirmText, Action<string> inputBtn, Action quitBtn)
    {
        this.title = title;
        this.inputBtn = inputBtn;
        this.quitBtn = quitBtn;
        this.confirmText = confirmText;
    }

    public TipsInfo(string info, string leftText, string rightText, Action leftBtn, Action rightBtn)
    {
        this.info = info;
        this.leftText = leftText;
        this.rightText = rightText;
        this.leftBtn = leftBtn;
        this.rightBtn = rightBtn;
    }

    /// <summary>
    /// Single-button form; leftText, rightText and both side callbacks stay null.
    /// </summary>
    public TipsInfo(string info, string singBtnText, bool autoClose, Action singBtn)
    {
        this.info = info;
        this.singBtn = singBtn;
        this.singBtnText = singBtnText;
        this.autoClose = autoClose;
    }
    /// <summary>
    /// 0 unless the first constructor gets an explicit value.
    /// </summary>
    public int type { get; set; }
    public string info { get; set; }
    public string leftText { get; set; }
    public string rightText { get; set; }
    public string singBtnText { get; set; }
    public string confirmText { get; set; }
    public string title { get; set; }

    public Action leftBtn { get; set; }
    public Action rightBtn { get; set; }
    public Action singBtn { get; set; }
    public Action<string> inputBtn { get; set; }
    public Action quitBtn { get; set; }
    /// <summary>
    /// True only when the single-button constructor is given true; every other constructor leaves
    /// it false.
    /// </summary>
    public bool autoClose { get; set; }

}

public class TipBaseView : AnimateView
{


    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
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
}
