// The host example's MainScene: no scene file is written. These are the roots and the components the
// scene holds on its named objects and that no code adds (the managers on their roots, each view on
// its UIType path); the engine stand-in fills the rest. Inspector values are set only where a job
// can't run on the code's own default.
using UIFrame;
using UnityEngine;

public static partial class MainScene
{
    public static void Build()
    {
        Host.Assets["waiting"] = typeof(Texture2D);
        Host.Assets["Cards/big/"] = typeof(Texture2D);
        Host.Assets["Material/"] = typeof(Material);

        // GameRoot first: its Start makes the UI and context managers that HomeView's Start uses.
        new GameObject("GameRoot").AddComponent<GameRoot>();
        new GameObject("HttpControl").AddComponent<HttpControl>();
        new GameObject("AuthRequest").AddComponent<AuthRequest>();
        new GameObject("LoadSceneAsync").AddComponent<LoadSceneAsync>();
        new GameObject("RoomTip").AddComponent<RoomTip>();
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraControl>();
        new GameObject("managerConnect").AddComponent<managerConnect>();

        GameObject home = new GameObject("HomePage");
        home.AddComponent<HomeManager>();
        Put<HomeView>(home, UIType.HomeView);
        Put<ElementView>(home, UIType.Bananer);
        Put<MatchGameView>(home, UIType.MatchGame);
        Put<RankListView>(home, UIType.RankList);
        Put<TaskView>(home, UIType.Task);
        Put<AcitivityView>(home, UIType.Acitivity);
        Put<FansView>(home, UIType.Fans);
        Put<ConventionView>(home, UIType.Convention);
        Put<GoldGameView>(home, UIType.GoldGameEnter);
        Put<FollowView>(home, UIType.FollowView);
        Put<ShopView>(home, UIType.ShopView);
        Put<PlayerView>(home, UIType.PlayerView);
        Put<UserInfoView>(home, UIType.UserInfoView);
        Put<EditorView>(home, UIType.EditorView);
        Put<EditorName>(home, UIType.EditorNameView);
        Put<EditorBio>(home, UIType.EditorBioView);
        Put<RecommendUserView>(home, UIType.RecommendView);
        Put<ShareView>(home, UIType.ShareView);
        Put<RedPacketView>(home, UIType.RedPacketView);
        Put<RedDetailsView>(home, UIType.RedDetailsView);
        Put<ExchangeView>(home, UIType.Exchange);
        Put<WithdrawView>(home, UIType.Withdraw);
        Put<GiftRecordView>(home, UIType.GiftRecordView);
        Put<GameRecordView>(home, UIType.GameRecordView);
        Put<PayRecordView>(home, UIType.PayRecordView);
        Put<AboutView>(home, UIType.LvExplainView);
        Put<AboutView>(home, UIType.AboutView);
        Put<BroadcasterView>(home, UIType.BroadCasterView);
        Put<OtherUserView>(home, UIType.OtherUserView);

        // The room starts closed: managerConnect.OpenRoom shows it.
        GameObject room = new GameObject("Room");
        room.AddComponent<RoomManager>();
        room.AddComponent<RoomView>();
        Put<BroadcasterView>(room, UIType.BroadCasterRoomView);

        Lobby(home, room);
        Shop(home, room);
        RoomJobs(home, room);
        Bets(home, room);
        Group(home, room);
        LuckyAndSlot(home, room);
        room.SetActive(false);
    }

    // What each part of the app needs beside the above, one file each (MainScene.*.cs).
    static partial void Lobby(GameObject home, GameObject room);
    static partial void Shop(GameObject home, GameObject room);
    static partial void RoomJobs(GameObject home, GameObject room);
    static partial void Bets(GameObject home, GameObject room);
    static partial void Group(GameObject home, GameObject room);
    static partial void LuckyAndSlot(GameObject home, GameObject room);

    /// <summary>A component on a scene path under a root (the objects on the way are made).</summary>
    static T Put<T>(GameObject root, string path) where T : Component
    {
        return root.transform.Find(path).gameObject.AddComponent<T>();
    }

    static T Put<T>(GameObject root, UIType type) where T : Component
    {
        return Put<T>(root, type.Path);
    }
}
