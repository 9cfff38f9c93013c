/*
 * Recharge-record screen with a diamond list and a wealth list, switched by a toggle. On enter it
 * invokes the toggle's onValueChanged with true directly, so the diamond list loads even when the
 * toggle is already on. Setting isOn to the value it already has would not raise the event.
 */
using UnityEngine;
using UIFrame;
using UnityEngine.UI;

//充值记录界面
public class PayRecordView : AnimateView {


	public Toggle DiamondCoinToggle;
	public UI_DiamondRecharge diamond;
	public UI_WealthRecharge wealth;
	public override void OnEnter(BaseContext context)
	{
		base.OnEnter(context);
        Tool.EnterViewAnimation(gameObject);
        DiamondCoinToggle.onValueChanged.Invoke(true);
    }
	public override void OnExit(BaseContext context)
	{
		base.OnExit(context);
		// Leaves the toggle on for the next entry, then closes both lists.
		DiamondCoinToggle.isOn = true;
        Tool.ExitViewAnimation(gameObject);
        diamond.Close();
        wealth.Close();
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



}
