/*
 * Followed-broadcasters view. On enter it fetches the UI_PullToLoadBase on its own object,
 * activates itself and initializes that list. On resume it reopens the home page, reactivates
 * itself and has HomeManager's home refresh the followed broadcasters. On exit it is only hidden.
 */
using UnityEngine;

public class FollowView : AnimateView {
    UI_PullToLoadBase follow;
    public UI_Bottom mBottom;
  

    public override void OnEnter(UIFrame.BaseContext context)
    {
        base.OnEnter(context);
        follow = transform.GetComponent<UI_PullToLoadBase>();
        gameObject.SetActive(true);
  

        follow.OnInit();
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
        HomeManager.instance.OpenHomePage();
        Debug.Log (111);
        this.gameObject.SetActive(true);
        HomeManager.instance.home.RefreshFllowBroadcaster();

    }

    public override void BackCallBack()
    {
        base.BackCallBack();
       
    }

    

}
