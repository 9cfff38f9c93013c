/*
 * Shows another user's profile. On enter it plays the entry animation and initialises the
 * UI_OtherUserInfo on the same object with the public id, so id must be set before the view
 * enters. While HomeManager reports being in a room, the home manager object is shown on enter and
 * resume and hidden again on exit.
 */
using UnityEngine;
using UIFrame;

public class OtherUserView : AnimateView {

	private UI_OtherUserInfo otherUser;
	public int id;

	public override void OnEnter(BaseContext context)
	{
		base.OnEnter(context);
        Tool.EnterViewAnimation(gameObject);
		otherUser = GetComponent<UI_OtherUserInfo>();
		otherUser.Init(id);
		if(HomeManager.instance.IsRoom())HomeManager.instance.gameObject.SetActive(true);
    }
	public override void OnExit(BaseContext context)
	{
		base.OnExit(context);
        Tool.ExitViewAnimation(gameObject);
		otherUser.Close();
        if (HomeManager.instance.IsRoom()) HomeManager.instance.gameObject.SetActive(false);
    }
	public override void OnPause(BaseContext context)
	{
		base.OnPause(context);
	}
	public override void OnResume(BaseContext context)
	{
		base.OnResume(context);
        if (HomeManager.instance.IsRoom()) HomeManager.instance.gameObject.SetActive(true);
    }
    public override void BackCallBack()
    {
        base.BackCallBack();
    }
    
}
