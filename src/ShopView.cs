/*
 * ShopContext maps to UIType.ShopView. On enter the view opens the home page if hidden, plays the
 * animation, closes the player through HomeManager and opens the store. On exit it syncs room
 * money through UI_Shop and closes the home page when in a room. Return asks HomeManager to switch
 * the shop page off.
 */
using UnityEngine;
using UIFrame;

public class ShopContext : BaseContext
{
    public ShopContext():base (UIType.ShopView)
    {}
}

public class ShopView : AnimateView {


	private UI_Shop shop;
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
		if(!HomeManager.instance.gameObject.activeSelf)HomeManager.instance.OpenHomePage();
        Tool.EnterViewAnimation(gameObject);
        HomeManager.instance.ClosePlayer();
		shop = GetComponent<UI_Shop>();
		gameObject.SetActive(true);
		shop.OpenStore();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
		// Syncs money before the home page may close, so the room sees the updated balance.
		GetComponent<UI_Shop>().SyncRoomMoney();
        if (HomeManager.instance.IsRoom()) HomeManager.instance.CloseHomePage();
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
    #region 方法
    public void Return()
	{
		HomeManager.instance.ShopPageChange(false);
    }
    #endregion
}
