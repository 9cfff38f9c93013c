using System;
using LitJson;
using Pomelo.DotNetClient;
using SimpleJson;
using UnityEngine;
using UIFrame;

/// <summary>
/// 房间管理: holds the room's panels, enters and leaves the room on the room channel, registers
/// the server's pushes and shows the room data it reads into RoomModel and ProfileInfo.
/// </summary>
public class RoomManager : MonoBehaviour
{
    private static RoomManager instance;
    private bool listening;

    public BetUI betUI;
    public GroupBetUI groupBetUI;
    public LiveUI liveUI;
    public RoomUI roomUI;
    public SlotUI slotUI;
    public RankingUI3 rankingUI3;
    public ResultUI resultUI;
    public LuckyGiftUI luckyGiftUI;
    public GiftUI giftUI;
    public UserInfo userInfo;
    public RoomSetting roomSetting;
    public PlayerBet playerBet;
    public UI_Shop Shop;
    public UI_DealerInfo ui_DealerInfo;

    /// <summary>
    /// The table, draws and flow of the room's type, picked by ChangeInstance from the single or the
    /// group set below.
    /// </summary>
    [HideInInspector]
    public Toy105UI toy105UI;
    [HideInInspector]
    public BottomPourCtrl bottomPourCtrl;
    [HideInInspector]
    public GameStepsCtrl gameStepsCtrl;
    [Header("参战/观战")]
    public Toy105UI joinToy105;
    public BottomPourCtrl joinPourCtrl;
    public GameStepsCtrl joinStepsCtrl;
    [Header("团战")]
    public GroupToy105 groupToy105;
    public GroupBottomPourCtrl groupPourCtrl;
    public GroupGameStepsCtrl groupStepsCtrl;

    /// <summary>
    /// 牌局推送: each route is the event's name, which ToyGameData switches on.
    /// </summary>
    private static readonly string[] stepEvents =
    {
        "BetStartEvent", "GameStartEvent", "PlayerFinishEvent",
        "GroupBetStartEvent", "GroupGameStartEvent", "GroupPlayerFinishEvent",
    };

    /// <summary>
    /// Before the first room opens, the scene's room manager is the one managerConnect holds, with the
    /// set of the current room type (the gold game's seats read its table before any room opens).
    /// </summary>
    public static RoomManager Instance()
    {
        if (instance == null)
        {
            FindObjectOfType<managerConnect>().roomManager.ChangeInstance();
        }
        return instance;
    }

    /// <summary>
    /// Makes this the room manager, with the table, draws and flow of the room's type.
    /// </summary>
    public void ChangeInstance()
    {
        instance = this;
        if (DorteviaResultInfo.Instance().toy_type == TOY_TYPE.GROUP)
        {
            toy105UI = groupToy105;
            bottomPourCtrl = groupPourCtrl;
            gameStepsCtrl = groupStepsCtrl;
        }
        else
        {
            toy105UI = joinToy105;
            bottomPourCtrl = joinPourCtrl;
            gameStepsCtrl = joinStepsCtrl;
        }
    }

    //进入房间
    public void login(string roomId)
    {
        Entry(new JsonObject { { "room", roomId } });
    }

    /// <summary>
    /// 新手房间: the matched room, entered as a new player's teaching room.
    /// </summary>
    public void NewPlayerRoomSet()
    {
        Entry(new JsonObject { { "room", DorteviaResultInfo.Instance().room }, { "new_user", 1 } });
    }

    private void Entry(JsonObject data)
    {
        // The room goes on the view stack, so Back (RoomView.OnExit) leaves it.
        if (HomeManager.instance.curContext().ViewType != UIType.RoomView)
        {
            ContextManager.Instance.Push(new RoomContext());
        }
        HomeManager.instance.CloseHomePage();
        AddListener();
        AuthRequest.Request(HttpConfig.room_Entry, data, EntryBack);
    }

    private void EntryBack(Message result)
    {
        try
        {
            JsonData r = JsonMapper.ToObject(result.rawString);
            int code = int.Parse(r["code"].ToString());
            if (code == RoomModel.SUCCESS)
            {
                JsonData data = r["data"];
                ReadRoomData(data);
                ProfileInfo.Instance().broadcaster = JsonMapper.ToObject<RoomModel.Broadcaster>(data["broadcaster"].ToJson());
                Card.Instance.player_value = JsonMapper.ToObject<Deck>(data["player_value"].ToJson());
                Card.Instance.broadcaster_value = JsonMapper.ToObject<Deck>(data["broadcaster_value"].ToJson());
                Card.Instance.skills = JsonMapper.ToObject<Skills>(data["skills"].ToJson());

                DorteviaResultInfo dri = DorteviaResultInfo.Instance();
                dri.room = RoomModel.Instance.roomData.room;
                dri.broadcaster_id = ProfileInfo.Instance().broadcaster.id;
                dri.broadcasterHead = ProfileInfo.Instance().broadcaster.headimgurl;
                // Only a group room has a group start time.
                if (RoomModel.Instance.roomData.group_time > 0)
                {
                    dri.toy_type = TOY_TYPE.GROUP;
                }
                else
                {
                    dri.toy_type = LocalSave.IsWatch ? TOY_TYPE.WATCH : TOY_TYPE.JOIN;
                }
                ChangeInstance();
                // 服务器与本地的时间差: the server's now is the local clock less difftime.
                RoomModel.difftime = (int)(gameStepsCtrl.GetTimeStamp() - RoomModel.Instance.roomData.config.timestamp);

                ShowRoomData();
                roomUI.ShowLiveUI();
                gameStepsCtrl.reEntry = true;
                gameStepsCtrl.ToyStartData(RoomModel.Instance.roomData.status, (int)ProfileInfo.Instance().player.player_bet);
            }
            else if (code == 401)
            {
                HomeManager.instance.ReturnLogin();
            }
            else
            {
                // Not let in: the message shows and the room closes again.
                RoomTip.Instance.ShowTip(r["message"].ToString(), 3f);
                HomeManager.instance.Pop();
            }
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("EntryBack", result.rawString, e);
        }
    }

    private void ReadRoomData(JsonData data)
    {
        RoomModel.Instance.roomData = JsonMapper.ToObject<RoomModel.RoomData>(data["room"].ToJson());
        ProfileInfo.Instance().player = JsonMapper.ToObject<RoomModel.Player>(data["player"].ToJson());
    }

    private void ShowRoomData()
    {
        liveUI.InitLiveProfile();
        liveUI.SetLiveProfile();
        HomeManager.instance.managerconnect.SetAllHeads();
        liveUI.AttendanceUpdate(RoomModel.Instance.roomData.viewer_count);
        roomUI.SyncUserProperty();
        if (DorteviaResultInfo.Instance().toy_type == TOY_TYPE.GROUP)
        {
            liveUI.GroupAttendanceUpdate(RoomModel.Instance.roomData.show_count);
        }
        else
        {
            liveUI.lucky_entry.GetLuckyAll();
        }
    }

    /// <summary>
    /// 注册推送, once for the room channel's connection (this scene's): each registration adds a handler.
    /// </summary>
    private void AddListener()
    {
        if (listening)
        {
            return;
        }
        listening = true;
        AuthRequest.On("DanmuEvent", delegate (Message m) { BarrageCtr.instance.BarrageQueue(m); });
        AuthRequest.On("BetEvent", delegate (Message m) { playerBet.UpdateBetInfo(m.rawString); });
        AuthRequest.On("GroupBetEvent", GameRequest.Instance.groupBetEvent);
        foreach (string route in stepEvents)
        {
            string eventName = route;
            AuthRequest.On(eventName, delegate (Message m) { gameStepsCtrl.ToyGameData(m.rawString, eventName); });
        }
        AuthRequest.On("GameEndEvent", delegate (Message m) { gameStepsCtrl.ToyGameEnd(m.rawString); });
        AuthRequest.On("GroupGameEndEvent", delegate (Message m) { gameStepsCtrl.ToyGameEnd(m.rawString); });
        AuthRequest.On("GameRankEvent", delegate (Message m) { bottomPourCtrl.GameRankData(m.rawString); });
        AuthRequest.On("GroupGameRankEvent", delegate (Message m) { bottomPourCtrl.GameRankData(m.rawString); });
        AuthRequest.On("BroadcasterDrawEvent", BroadcasterDraw);
        AuthRequest.On("WatchedDrawEvent", WatchedDraw);
        AuthRequest.On("LevelUpEvent", LevelUp);
    }

    //主播抽牌
    private void BroadcasterDraw(Message result)
    {
        try
        {
            JsonData r = JsonMapper.ToObject(result.rawString);
            Card.Instance.broadcaster_value = JsonMapper.ToObject<Deck>(r["broadcaster_value"].ToJson());
            toy105UI.DealerDraw(Card.Instance.getBCValue());
            toy105UI.HeadZoom(Round.DEALER, Card.Instance.getBDValue());
            toy105UI.specialCardsEff(Card.Instance.broadcaster_value.special, false);
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("BroadcasterDraw", result.rawString, e);
        }
    }

    //观战对象抽牌
    private void WatchedDraw(Message result)
    {
        try
        {
            JsonData r = JsonMapper.ToObject(result.rawString);
            Card.Instance.player_value = JsonMapper.ToObject<Deck>(r["player_value"].ToJson());
            toy105UI.WatchedDraw(Card.Instance.getPCValue());
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("WatchedDraw", result.rawString, e);
        }
    }

    /// <summary>
    /// 玩家升级: kept until the round's result has shown (RankingUI3 shows it then).
    /// </summary>
    private void LevelUp(Message result)
    {
        roomUI.playerData = result.rawString;
        roomUI.playerLevelUp = true;
    }

    /// <summary>
    /// 离开房间: the room is closed as the app shell closes it, which also tells the server.
    /// </summary>
    public void playerRequestLeave()
    {
        HomeManager.instance.managerconnect.leaveUnityRoom();
    }

    /// <summary>
    /// Called as the room closes: leaves it on the server and drops what this visit showed, so the
    /// next entry starts from the server's data again.
    /// </summary>
    public void reEntryRoom()
    {
        AuthRequest.Request(HttpConfig.room_Leave, LeaveBack);
        joinStepsCtrl.StopAllCoroutines();
        groupStepsCtrl.StopAllCoroutines();
        RoomModel.STATUS = SCENESTATUS.INIT;
        playerBet.InitPlayerBet();
        if (BarrageCtr.instance)
        {
            BarrageCtr.instance.DestroyItems();
        }
        DorteviaResultInfo.Instance().ClearRoomData();
        HomeManager.instance.OpenHomePage();
    }

    private void LeaveBack(Message result)
    {
        Debug.Log("离开房间 " + result.rawString);
    }

    /// <summary>
    /// 团战每局结束后: the room's and the player's group state (turns, outed, tickets, winnings).
    /// </summary>
    public void requestGroupRoomData()
    {
        AuthRequest.Request(HttpConfig.room_GroupData, GroupRoomDataBack);
    }

    private void GroupRoomDataBack(Message result)
    {
        try
        {
            JsonData r = JsonMapper.ToObject(result.rawString);
            int code = int.Parse(r["code"].ToString());
            if (code == RoomModel.SUCCESS)
            {
                ReadRoomData(r["data"]);
                roomUI.SyncUserProperty();
            }
            else if (code == 401)
            {
                HomeManager.instance.ReturnLogin();
            }
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("GroupRoomDataBack", result.rawString, e);
        }
    }

    /// <summary>
    /// 本局是否已下注: true once the server has taken a stake from this player this round.
    /// </summary>
    public bool confirmBetting()
    {
        return gameStepsCtrl.betStatus;
    }

    //魔法石不足
    public void ShowRechargeHint()
    {
        RoomTip.Instance.ShowHint("魔法石不足，是否前往充值？", "去充值", "取消", OpenShop, null, true);
    }

    private void OpenShop()
    {
        HomeManager.instance.OpenShop(0);
    }

    /// <summary>
    /// Seconds rounded to the nearest whole one.
    /// </summary>
    public int GetInt(float time)
    {
        return (int)Math.Round(time);
    }
}
