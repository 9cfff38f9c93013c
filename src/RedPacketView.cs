/*
 * Red-packet page. On enter it opens the home page if that is hidden, gets UI_RedPacket from the
 * second child and initialises it. Pause and exit call Resume on it, and resume re-initialises it.
 * On exit the home page is closed again when in a room. Withdrawal opens only when the award
 * reaches 15; otherwise a tip is shown.
 */
using UnityEngine;
using UIFrame;

public class RedPacketView : AnimateView {

	private UI_RedPacket redPacket;
    public override void OnEnter(BaseContext context)
    {
		base.OnEnter(context);
		if(!HomeManager.instance.gameObject.activeSelf)HomeManager.instance.OpenHomePage();
        Tool.EnterViewAnimation(gameObject);
		// GetChild(1) is the second child, which must carry UI_RedPacket.
		redPacket = transform.GetChild(1).GetComponent<UI_RedPacket>();
		redPacket.Init();
    }
	public override void OnExit(BaseContext context)
	{
		base.OnExit(context);
        // Closes the home page only in a room, matching the OpenHomePage call made on enter.
        if (HomeManager.instance.IsRoom()) HomeManager.instance.CloseHomePage();
        redPacket.Resume();
        Tool.ExitViewAnimation(gameObject);
    }
	public override void OnPause(BaseContext context)
	{
		base.OnPause(context);
		redPacket.Resume();
    }
	public override void OnResume(BaseContext context)
	{
		base.OnResume(context);
		gameObject.SetActive(true);
		redPacket.Init();
    }
	public override void BackCallBack()
	{
		base.BackCallBack();
    }

    #region 函数
    public void OpenTip()
    {
        Singleton<ContextManager>.Instance.Push(new RedDetailsContext());
    }
	
    public void OpenExchange()
    {
        Singleton<ContextManager>.Instance.Push(new ExchangeContext());
    }
	public void OpenWithdraw()
	{
        // The threshold is inclusive: an award of 14.9 shows the tip, while 15 opens the withdraw
        // view.
        if (DorteviaResultInfo.Instance().mAward.award >= 15f)
        {
            Singleton<ContextManager>.Instance.Push(new WithdrawContext());
        }
        else
        {
            RoomTip.Instance.ShowTip(RoomTip.TipType.ALWAYS, "红包满15才能提现哦", "确定", null, 60);
        }
	}
    #endregion
}
