/*
 * Room screen that logs each lifecycle step. On exit it asks RoomManager to leave only while
 * HomeManager reports being in a room.
 */
using UnityEngine;
using UIFrame;

public class RoomView : AnimateView
{
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Debug.Log("____Enter");
    }
    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // Returns early when not in a room, so no leave request is sent and the exit log line is
        // skipped.
        if(!HomeManager.instance.IsRoom())return;
        RoomManager.Instance().playerRequestLeave();
        Debug.Log("____OnExit");
    }
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        Debug.Log("____OnPause");
    }
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        Debug.Log("____OnResume");
    }

    public override void BackCallBack()
    {
        Debug.Log("____Back");
        base.BackCallBack();
    }
}
