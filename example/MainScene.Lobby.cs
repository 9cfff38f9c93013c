// The lobby's part of MainScene: the components the scene holds for the lobby's jobs that no code
// adds, how its pages start (hidden until entered) and the inspector values they can't run without.
using System.Collections.Generic;
using UIFrame;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    static partial void Lobby(GameObject home, GameObject room)
    {
        // The bottom bar on its UIType path; the home page and the bar share one set of tabs.
        Put<UI_Bottom>(home, UIType.BottomBtn);
        Put<UI_label>(home, "HomeView/label");
        ToggleGroup tabs = Put<ToggleGroup>(home, "HomeView/label");
        foreach (string tab in new[] { "m_All", "m_Vr", "m_Follow" })
            Put<Toggle>(home, "HomeView/label/" + tab).group = tabs;
        // The pager: three pages a screen wide (its view moves two screens), its scrollbar at 0, 0.5 or 1.
        AutoCenter center = Put<AutoCenter>(home, "HomeView/autoCenter");
        ScrollRect pager = Put<ScrollRect>(home, "HomeView/autoCenter");
        ((RectTransform)pager.transform).sizeDelta = new Vector2(2160, 0);
        pager.horizontalScrollbar = center.m_Scrollbar = Put<Scrollbar>(home, "HomeView/autoCenter/Scrollbar");
        // Each tab's list, and the follow page's own: which list it shows, the type it asks the server
        // for, its scroll view (a screen high) and its row of two. A tab's scroll view hands sideways
        // drags to the pager, whose pages are follow, all and VR.
        UI_PullToLoadBase all = Put<UI_PullToLoadBase>(home, "HomeView/label/m_AllObj");
        all.type = -1;
        UI_PullToLoadBase vr = Put<UI_PullToLoadBase>(home, "HomeView/label/m_VrObj");
        vr.mType = BroadcasterType.VRBroadCaster;
        UI_PullToLoadBase follow = Put<UI_PullToLoadBase>(home, "HomeView/label/m_FollowObj");
        follow.mType = BroadcasterType.FollowBroadCaster;
        follow.type = -2;
        UI_PullToLoadBase followed = Put<UI_PullToLoadBase>(home, UIType.FollowView);
        followed.mType = BroadcasterType.FollowBroadCaster;
        followed.type = -2;
        UI_PullToLoadBase[] pages = { follow, all, vr };
        center.scrollRects = new ScrollRect[pages.Length];
        foreach (UI_PullToLoadBase list in new[] { all, vr, follow, followed })
        {
            GameObject view = list.transform.Find("pullToRefresh/mLoopListView").gameObject;
            ScrollRect scroll = view.AddComponent<ScrollRect>();
            ((RectTransform)scroll.transform).sizeDelta = new Vector2(1080, 1500);
            string row = "pullToRefresh/mLoopListView/" + list.mType;
            list.transform.Find(row).gameObject.AddComponent<Broadcaster>().mItemList = new List<UI_Brdata> { Put<UI_Brdata>(list.gameObject, row + "/left"), Put<UI_Brdata>(list.gameObject, row + "/right") };
            int page = System.Array.IndexOf(pages, list);
            if (page < 0) continue;
            center.scrollRects[page] = scroll;
            DragEventSyn syn = view.AddComponent<DragEventSyn>();
            syn.anotherScrollRect = pager;
            syn.m_Scrollbar = center.m_Scrollbar;
            syn.lists = pages;
        }
        // A title-bar button opens the follow page; the match view's fight button starts a quick game.
        Put<Button>(home, "HomeView/title/follow").onClick.AddListener(home.transform.Find("HomeView/title").GetComponent<UI_Title>().FollowCallBack);
        Put<Button>(home, UIType.MatchGame.Path + "/bFight").onClick.AddListener(home.transform.Find(UIType.MatchGame.Path).GetComponent<MatchGameView>().QuickGame);

        // PlayerView reads its UI_Me on its first child, RedPacketView its UI_RedPacket on its second.
        Put<UI_Me>(home, UIType.PlayerView.Path + "/Me").transform.SetSiblingIndex(0);
        Put<UI_RedPacket>(home, UIType.RedPacketView.Path + "/RedPacketeHome").transform.SetSiblingIndex(1);
        // The editors show the old text in their inputs' placeholders.
        foreach (UIType editor in new[] { UIType.EditorNameView, UIType.EditorBioView })
            Put<InputField>(home, editor.Path + "/input").placeholder = Put<Text>(home, editor.Path + "/input/Placeholder");
        // The recharge records' tabs, diamonds first, one list each.
        string pay = UIType.PayRecordView.Path;
        Toggle diamond = Put<Toggle>(home, pay + "/DiamondCoinToggle");
        Toggle wealth = Put<Toggle>(home, pay + "/WealthCoinToggle");
        diamond.isOn = true;
        diamond.group = wealth.group = Put<ToggleGroup>(home, pay);
        diamond.onValueChanged.AddListener(Put<UI_DiamondRecharge>(home, pay + "/diamond").OnValueChage);
        wealth.onValueChanged.AddListener(Put<UI_WealthRecharge>(home, pay + "/wealth").OnValueChage);
        // The recommended users' row and the withdraw form: the second account is checked as it is
        // left, and the button sends the form.
        home.transform.Find(UIType.RecommendView.Path + "/item").gameObject.SetActive(false);
        WithdrawView withdraw = home.transform.Find(UIType.Withdraw.Path).GetComponent<WithdrawView>();
        Put<InputField>(home, UIType.Withdraw.Path + "/confirm").onEndEdit.AddListener(account => withdraw.OnConfirmEndEdit());
        Put<Button>(home, UIType.Withdraw.Path + "/click").onClick.AddListener(withdraw.OnClick);

        // A task row slides in by its first child; its button lights its first child when the reward
        // can be claimed (the view's rows, and the task panel's).
        string task = UIType.Task.Path;
        Put<UI_Taskdata>(home, task + "/item").awardBtn = Put<Button>(home, task + "/item/row/awardBtn");
        Put<TaskItem>(home, task + "/taskPanel/item").awardBtn = Put<Button>(home, task + "/taskPanel/item/row/awardBtn");
        home.transform.Find(task + "/item/row/awardBtn/on");
        home.transform.Find(task + "/taskPanel/item/row/awardBtn/on");

        // The pages are hidden until entered.
        foreach (UIType page in new[] { UIType.PlayerView, UIType.RecommendView, UIType.ShareView, UIType.GiftRecordView, UIType.GameRecordView, UIType.PayRecordView,
            UIType.LvExplainView, UIType.AboutView, UIType.UserInfoView, UIType.EditorView, UIType.EditorNameView, UIType.EditorBioView, UIType.RedPacketView,
            UIType.RedDetailsView, UIType.Exchange, UIType.Withdraw, UIType.OtherUserView, UIType.Convention, UIType.Fans, UIType.Task, UIType.FollowView, UIType.BroadCasterView })
            home.transform.Find(page.Path).gameObject.SetActive(false);

        // The tips prefab holds the view that the context stack shows it through.
        Resources.Load<GameObject>("Prefab/NewTips").GetComponent<TipBaseView>();
    }
}
