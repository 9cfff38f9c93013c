/*
 * Screen that plays Tool's shared enter animation on its GameObject when entered and the matching
 * exit animation when left, in each case after the AnimateView base call; pause, resume and back
 * only defer to the base.
 */
using UnityEngine;

public class AboutView : AnimateView {

    public override void OnEnter(UIFrame.BaseContext context)
    {
        base.OnEnter(context);
        Tool.EnterViewAnimation(gameObject);
    }

    public override void OnExit(UIFrame.BaseContext context)
    {
        base.OnExit(context);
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
