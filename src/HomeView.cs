using UIFrame;
using UnityEngine;

/// <summary>
/// The home page: title bar, broadcaster tabs, banner, the player's bar and the bottom bar. It is the
/// first context, so its Start pushes HomeContext, and entering it sets the pieces up.
/// </summary>
public class HomeView : AnimateView
{
    public UI_Title title;
    public UI_label label;
    public AutoCenter autoCenter;
    public UI_Bananer bananer;
    public UI_Bottom bottom;
    public UI_PlayerInfo playerInfo;

    void Start()
    {
        // GameRoot's Start has made the managers by now.
        Singleton<ContextManager>.Instance.Push(new HomeContext());
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
        title.Init();
        autoCenter.Init();
        label.Init();
        // The All tab is on already, so its listener is invoked by hand to load the first list.
        label.m_All.onValueChanged.Invoke(true);
        bananer.Init();
        playerInfo.Init();
        bottom.Init();
        HttpControl.Instance.GetPlayerInfo(() =>
        {
            playerInfo.Refresh();
            bottom.ShowNewUser();
        }, null);
    }

    /// <summary>
    /// Back on top, the page and the player's bar show again with fresh balances.
    /// </summary>
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        PageChage(true);
        HttpControl.Instance.GetPlayerInfo(playerInfo.Refresh, null);
    }

    public void PageChage(bool isOpen)
    {
        gameObject.SetActive(isOpen);
        playerInfo.gameObject.SetActive(isOpen);
    }

    /// <summary>
    /// Opening pushes the shop page; closing pops it when it is on top.
    /// </summary>
    public void ShopPageChage(bool isOpen)
    {
        if (isOpen)
        {
            ContextManager.Instance.Push(new ShopContext());
        }
        else if (HomeManager.instance.curContext().ViewType == UIType.ShopView)
        {
            HomeManager.instance.Pop();
        }
    }

    /// <summary>
    /// The shop shows the balances itself, so the player's bar goes while it is up.
    /// </summary>
    public void ClosePlayer()
    {
        playerInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reloads the followed broadcasters when their tab is the one shown; a tab is loaded when it is
    /// first turned on.
    /// </summary>
    public void RefreshFllowBroadcaster()
    {
        if (label.m_Follow.isOn)
        {
            label.m_FollowObj.GetComponent<UI_PullToLoadBase>().OnLoadData();
        }
    }
}
