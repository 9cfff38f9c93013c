/*
 * Recommended-users page. On enter it plays the entry animation and initialises the
 * UI_RecommendUser on the same object, and on exit it closes that component before the exit
 * animation. OpenShare pushes a ShareContext onto the shared context stack.
 */
using UnityEngine;
using UIFrame;

public class RecommendUserView : AnimateView {

	private UI_RecommendUser mRecommendUser;
	public override void OnEnter(BaseContext context)
	{
		base.OnEnter(context);
        Tool.EnterViewAnimation(gameObject);
        mRecommendUser = GetComponent<UI_RecommendUser>();
		mRecommendUser.Init();
    }
	public override void OnExit(BaseContext context)
	{
		base.OnExit(context);
		mRecommendUser.Close();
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

    #region 函数
    public void OpenShare()
    {
        Singleton<ContextManager>.Instance.Push(new ShareContext());
    }
    #endregion
}
