/*
 * Plain view that shows itself by activating its GameObject when entered and hides by deactivating
 * it when left, with no animation; pause, resume and back only defer to AnimateView.
 */
using UnityEngine;

public class ConventionView : AnimateView {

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
