/*
 * Own-profile page. On enter it gets UI_UserInfoPage from the same object, plays the animation and
 * initialises it. On resume it calls the page's OnResume, so userInfo must already have been set
 * by OnEnter. OpenEditor pushes an EditoContext onto the shared context stack.
 */
using UnityEngine;
using UIFrame;

public class UserInfoView : AnimateView {

	private UI_UserInfoPage userInfo;

	public override void OnEnter(BaseContext context)
	{
		base.OnEnter(context);
		userInfo = GetComponent<UI_UserInfoPage>();
        Tool.EnterViewAnimation(gameObject);
        userInfo.Init();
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
		userInfo.OnResume();

    }
    public override void BackCallBack()
    {
        base.BackCallBack();
    }
    #region 函数
    public void OpenEditor()
	{
        Singleton<ContextManager>.Instance.Push(new EditoContext());
    }
    #endregion
}
