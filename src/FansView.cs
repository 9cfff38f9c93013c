/*
 * View that only toggles its GameObject: it is activated on enter and deactivated on exit. Pause,
 * resume and back go straight to AnimateView, and no content is loaded here.
 */
using UnityEngine;

public class FansView : AnimateView {

    public override void OnEnter(UIFrame.BaseContext context)
    {
        base.OnEnter(context);

        gameObject.SetActive(true);
        
}

    public override void OnExit(UIFrame.BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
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
