using System;
using System.Diagnostics;
using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// The room's rules, through RoomManager, GameStepsCtrl and BottomPourCtrl against the server
/// stand-in: a phase's time left is the server's, whatever the local clock says; only a stake the
/// server took makes the player part of the round; the ranking is the server's order and its
/// result shows only to a player who bet.
/// </summary>
[Collection("scene")]
public class RoomRulesTests : IDisposable
{
    readonly GameServer server = new GameServer();
    RoomManager room;

    public RoomRulesTests()
    {
        Host.Reset();
        server.Start();
        HttpConfig.httpPort = server.HttpPort;
        HttpConfig.roomPort = server.RoomPort;
        PlayerPrefs.SetString("token", server.Token);
        DorteviaResultInfo.Instance().token = server.Token;
        DorteviaResultInfo.Instance().toy_type = TOY_TYPE.JOIN;
        LocalSave.setAcceptWatchStatus(false);
    }

    public void Dispose()
    {
        Host.Reset();
        server.Dispose();
    }

    static void Run()
    {
        Stopwatch watch = Stopwatch.StartNew();
        do
            Host.Frame();
        while (Host.Busy && watch.ElapsedMilliseconds < 10000);
    }

    /// <summary>The home page and the room as the scene holds them; the app shell then opens room 1001.</summary>
    void EnterRoom()
    {
        managerConnect shell = null;
        Host.BuildScene(() =>
        {
            new GameObject("HttpControl").AddComponent<HttpControl>();
            new GameObject("LoadSceneAsync").AddComponent<LoadSceneAsync>();
            new GameObject("GameRoot").AddComponent<GameRoot>();
            new GameObject("LocalSave").AddComponent<LocalSave>();
            new GameObject("RoomTip").AddComponent<RoomTip>();
            new GameObject("Main Camera").AddComponent<CameraControl>();
            GameObject home = new GameObject("HomePage");
            home.AddComponent<HomeManager>();
            home.transform.Find("HomeView").gameObject.AddComponent<HomeView>();
            GameObject roomRoot = new GameObject("Room");
            room = roomRoot.AddComponent<RoomManager>();
            roomRoot.AddComponent<RoomView>();
            roomRoot.transform.Find("ShowHint").gameObject.AddComponent<ShowHint>();
            roomRoot.transform.Find("IEnumManager").gameObject.AddComponent<IEnumManager>();
            roomRoot.SetActive(false);
            shell = new GameObject("managerConnect").AddComponent<managerConnect>();
            shell.authRequest = new GameObject("AuthRequest").AddComponent<AuthRequest>();
        });
        // The slot panel stays closed until a slot game opens.
        room.slotUI.slotObj.SetActive(false);
        Run();
        shell.OpenRoom("/live/1001,normalLive,1001");
        Run();
    }

    void Push(string route, string json)
    {
        server.Push(route, json);
        Host.Frame();
    }

    /// <summary>A status push ending seconds from now on the server's clock.</summary>
    static string Status(string status, int seconds)
    {
        long now = DateTimeOffset.Now.ToUnixTimeMilliseconds();
        return "{\"status\":\"" + status + "\",\"status_time\":" + now + ",\"status_end_time\":" + (now + seconds * 1000) + "}";
    }

    [Fact]
    public void TheBettingCountdownIsTheServersTimeLeftWhateverTheLocalClock()
    {
        EnterRoom();
        // The app counts its clock from 1970-01-01 08:00 local time, the server from the Unix epoch;
        // entering the room measured the difference.
        Push("BetStartEvent", Status("betting", 30));

        Assert.Equal(SCENESTATUS.BETTING, RoomModel.STATUS);
        Assert.True(room.betUI.gameObject.activeSelf);
        Assert.Equal("30s", room.betUI.join_timeText.text);
    }

    [Fact]
    public void OnlyAStakeTheServerTookMakesThePlayerPartOfTheRound()
    {
        EnterRoom();
        Push("BetStartEvent", Status("betting", 30));
        Assert.False(room.confirmBetting());

        // More than the player's 500 magic stones: refused.
        GameRequest.Instance.requestBetting(new BetModel { id = 4, bet_type = 0, bet_amount = "1000", bet_multiple = 10 });
        Run();
        Assert.False(room.confirmBetting());

        GameRequest.Instance.requestBetting(new BetModel { id = 4, bet_type = 0, bet_amount = "100", bet_multiple = 1 });
        Run();
        Assert.True(room.confirmBetting());
        Assert.Equal(400, ProfileInfo.Instance().player.wealth);

        // The next round starts without a stake.
        Push("BetStartEvent", Status("betting", 30));
        Assert.False(room.confirmBetting());
    }

    [Fact]
    public void TheRankingIsTheServersOrderAndItsResultShowsOnlyToAPlayerWhoBet()
    {
        EnterRoom();
        Push("BetStartEvent", Status("betting", 30));
        Push("GameEndEvent", "{\"broadcaster_value\":{\"value\":18,\"busted\":0,\"special\":0,\"platform\":[10,8]},"
            + "\"player_rank\":[{\"id\":7,\"username\":\"阿哲\",\"victory\":\"win\",\"cost_wealth\":40},"
            + "{\"id\":1,\"username\":\"小鹿\",\"victory\":\"lose\",\"cost_wealth\":-20}]}");

        GameStepsCtrl steps = GameStepsCtrl.getGameStepsCtrl();
        Assert.Equal(2, steps.currentRankingList.Count);
        Assert.Equal(2, steps.currSelfRank.rank);
        // Well past the 3.5 s the result waits for the broadcaster's last card.
        for (int i = 0; i < 300; i++)
            Host.Frame();
        Assert.False(room.resultUI.gameObject.activeSelf);
        Assert.False(room.rankingUI3.gameObject.activeSelf);
    }
}
