/*
 * Game record screen. On enter it plays Tool's enter animation and initializes the UI_GameRecord
 * on the same object; on exit it closes that record before the exit animation. The record is
 * fetched in OnEnter, so OnExit needs OnEnter to have run.
 */
using UnityEngine;

public class GameRecordView : AnimateView {

    UI_GameRecord record;

    public override void OnEnter(UIFrame.BaseContext context)
    {
        base.OnEnter(context);
        Tool.EnterViewAnimation(gameObject);
       
        record = GetComponent<UI_GameRecord>();
        record.Init();
    }

    public override void OnExit(UIFrame.BaseContext context)
    {
        base.OnExit(context);
        record.Close();
        Tool.ExitViewAnimation(gameObject);
      

    }

    public override void OnPause(UIFrame.BaseContext context)
    {
        base.OnPause(context);

    }
    public override void OnResume(UIFrame.BaseContext context)
    {
        base.OnResume(context);
    }

    public override void BackCallBack()
    {
        base.BackCallBack();
    }
}
