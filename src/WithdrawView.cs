/*
 * Withdrawal form with fields for amount, name, account and account confirmation. Each frame,
 * Update enables the button only when all four fields are non-empty and the latest
 * OnConfirmEndEdit check passed. OnClick sends quota, alipay and name once, guarded by isClick.
 * Success shows the server message, refreshes player info and leaves the view on acknowledge;
 * failure shows the message and clears the guard on acknowledge.
 */
using UnityEngine;
using UnityEngine.UI;
using UIFrame;
using LitJson;

public class WithdrawView : AnimateView {

    public InputField money;
    public InputField     name;
	public InputField zhifubao;
    public InputField confirm;
    public Button click;
	public Text tip;
	/// <summary>
	/// Set only in OnConfirmEndEdit; true means the account and confirmation matched at the last
	/// check.
	/// </summary>
	bool isCanClick;
	float _money;
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Tool.EnterViewAnimation(gameObject);
        Initialized();
    }
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Tool.ExitViewAnimation(gameObject);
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

    #region   方法
    public void Initialized()
    {
        // Clears the send guard and empties every field; empty fields keep the button disabled in
        // Update.
        isClick = false;
        money.text = string.Empty;
        name.text = string.Empty;
        zhifubao.text = string.Empty;
        confirm.text = string.Empty;
    }

    void Update()
    {
        // Example: all four fields filled but the accounts differ, so isCanClick is false and the
        // button stays disabled.
        if(money.text.Length != 0 && name.text.Length != 0 && zhifubao.text.Length !=0&& confirm.text.Length != 0)
		{
			click.interactable = isCanClick;
		}
		else
		{
			click.interactable = false;
        }
    }
    public void OnConfirmEndEdit()
    {
        // Comparison is exact and case-sensitive, so a trailing space counts as a mismatch.
        if (zhifubao.text != confirm.text)
        {
            tip.text = "两次输入的支付宝账号不一致";
            isCanClick = false;
        }
        else
        {
            tip.text = string.Empty;
            isCanClick = true;
        }
    }

    bool isClick = false;
    public void OnClick()
    {
        if (!isClick)
        {
            JsonData data = new JsonData();
            // int.Parse throws FormatException for text like "12.5" or letters; that happens
            // before isClick is set, so the user can try again.
            data["quota"] = int.Parse(money.text);
            // Sends the confirmation text, which equals zhifubao whenever the button could be
            // pressed.
            data["alipay"] = confirm.text;
            data["name"] = name.text;
            HttpControl.Instance.AwardWithdraw(data, RequestSuccess, Failure);
            // Set after the request is sent; it stays true on success and only ResetClick clears
            // it after a failure.
            isClick = true;
        }
    }

    void RequestSuccess()
    {
        // Acknowledging the tip runs BackCallBack, which leaves the view; player info is refreshed
        // to show the new balance.
        RoomTip.Instance.ShowTip(RoomTip.TipType.ALWAYS, DorteviaResultInfo.Instance().message, "我知道了", BackCallBack, 60);
        HttpControl.Instance.GetPlayerInfo();
    }
    void Failure()
    {
        // Acknowledging runs ResetClick, so the form can be submitted again.
        RoomTip.Instance.ShowTip(RoomTip.TipType.ALWAYS, DorteviaResultInfo.Instance().message, "我知道了", ResetClick, 60);
    }

    void ResetClick()
    {
         isClick = false;
    }
    #endregion
}
