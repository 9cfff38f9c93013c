/*
 * Dealer info popup. On enter it activates itself, resets its scale to one and has iTween grow it
 * from zero over 0.35 seconds, then tells the UI_DealerInfo on the same object to fill its
 * content. On exit it is simply hidden.
 */
using UnityEngine;

public class BroadcasterView : AnimateView
{

    private UI_DealerInfo broadcaster;

    public override void OnEnter(UIFrame.BaseContext context)
    {
        base.OnEnter(context);

        gameObject.SetActive(true);
        transform.localScale = Vector3.one;
        iTween.ScaleFrom(gameObject, Vector3.zero, 0.35f);
        broadcaster = GetComponent<UI_DealerInfo>();
        broadcaster.Init();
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
