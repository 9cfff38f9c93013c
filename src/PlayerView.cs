/*
 * Personal page. On enter it finds UI_Me on the first child and initialises it, and on resume it
 * asks UI_Me to refresh. The Open methods each push a new context onto the shared ContextManager
 * stack. Logout goes through a confirm dialog whose confirm callback calls
 * HomeManager.ReturnLogin, while cancel passes null and does nothing.
 */
using UnityEngine;
using UIFrame;

public class PlayerView : AnimateView {

	private UI_Me me;

    public override void OnEnter(BaseContext context) {
		base.OnEnter(context);
        Tool.EnterViewAnimation(gameObject);
		// The first child must carry UI_Me. me is assigned only here, so OnResume depends on
		// OnEnter having run first.
		me = transform.GetChild(0).GetComponent<UI_Me>();
		me.Initialize();
    }
	public override void OnExit(BaseContext context) {
		base.OnExit(context);
        Tool.ExitViewAnimation(gameObject);

    }
	public override void OnPause(BaseContext context) {
		base.OnPause(context);
	}
	public override void OnResume(BaseContext context) {
		base.OnResume(context);
		me.UIResumeInfo();
    }

    public override void BackCallBack() {
        base.BackCallBack();
    }

    #region 函数
    public void OpenRedPacket() {
        Singleton<ContextManager>.Instance.Push(new RedPacketContext());
    }
    public void OpenRecommendUser() {
        Singleton<ContextManager>.Instance.Push(new RecommendContext());
    }
    public void OpenGiftRecord() {
        Singleton<ContextManager>.Instance.Push(new GiftRecordContext());
    }
    public void OpenGameRecord() {
        Singleton<ContextManager>.Instance.Push(new GameRecordContext());
    }
    public void OpenPayRecord() {
        Singleton<ContextManager>.Instance.Push(new PayRecordContext());
    }
    public void OpenUserInfo() {
        Singleton<ContextManager>.Instance.Push(new UserInfoContext());
    }
    public void OpenLvExplain() {
        Singleton<ContextManager>.Instance.Push(new LvExplainContext());
    }
    public void OpenAbout() {
        Singleton<ContextManager>.Instance.Push(new AboutContext());
    }
    public void ExitLogin() {
        // Forwards to ReturnLogin, which shows the confirmation dialog instead of logging out at
        // once.
        ReturnLogin();
    }
    public void ReturnLogin() {
        // OnClick is the confirm action; the null second action means cancel just closes the hint.
        RoomTip.Instance.ShowHint("确定退出登录吗?", "确定", "取消", OnClick, null);
    }

    void OnClick() {
        HomeManager.instance.ReturnLogin();
    }
    #endregion
}
