using System;
using System.Diagnostics;
using Server;
using SuperScrollView;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby's list and task rules, through the pages' own classes against the server stand-in:
/// broadcasters two to a row, records ten a page until a page brings nothing, and a finished task
/// claimed once.
/// </summary>
[Collection("scene")]
public class LobbyRulesTests : IDisposable
{
    readonly GameServer server = new GameServer();

    public LobbyRulesTests()
    {
        Host.Reset();
        server.Start();
        HttpConfig.httpPort = server.HttpPort;
        HttpConfig.roomPort = server.RoomPort;
        PlayerPrefs.SetString("token", server.Token);
    }

    public void Dispose()
    {
        Host.Reset();
        server.Dispose();
    }

    /// <summary>The lobby's network managers as the scene holds them, then page; frames run until the replies are in.</summary>
    static void StartLobby(Action page)
    {
        Host.BuildScene(() =>
        {
            new GameObject("HttpControl").AddComponent<HttpControl>();
            new GameObject("LoadSceneAsync").AddComponent<LoadSceneAsync>();
            page();
        });
        Run();
    }

    static void Run()
    {
        Stopwatch watch = Stopwatch.StartNew();
        do
            Host.Frame();
        while (Host.Busy && watch.ElapsedMilliseconds < 10000);
    }

    [Fact]
    public void BroadcastersFillRowsOfTwoAndAnOddOneLeavesTheSecondSlotEmpty()
    {
        UI_PullToLoadBase all = null;
        StartLobby(() =>
        {
            all = new GameObject("All").AddComponent<UI_PullToLoadBase>();
            all.mType = BroadcasterType.AllBroadCaster;
            all.type = -1;
            all.gameObject.AddComponent<UI_PullToRefresh>();
        });
        all.OnInit();
        Run();

        // Three broadcasters: the two tips, then two rows.
        UI_PullToRefresh pull = all.pullToRefresh;
        Assert.Equal(2, pull.number);
        Assert.Equal(4, pull.mLoopListView.ShownItemCount);
        Broadcaster last = pull.mLoopListView.GetShownItemByItemIndex(3).GetComponent<Broadcaster>();
        Assert.Equal("安娜", last.mItemList[0].mName.text);
        Assert.False(last.mItemList[1].gameObject.activeSelf);
    }

    [Fact]
    public void RecordsComeTenAPageAndAnEmptyPageEndsTheLoading()
    {
        UI_GameRecord record = null;
        StartLobby(() =>
        {
            record = new GameObject("GameRecordView").AddComponent<UI_GameRecord>();
            record.gameObject.AddComponent<UI_PullToLoad>();
        });
        UI_PullToLoad pull = record.pullToLoad;
        LoopListView2 list = pull.mLoopListView;
        record.Init();
        Run();
        Assert.Equal(10, pull.number);
        Assert.Equal(10, list.ShownItemCount);

        // Let go at the last row: the next page holds the two older games.
        list.OnEndDrag(null);
        Run();
        Assert.Equal(2, pull.mLoadMoreCount);
        Assert.Equal(12, list.ShownItemCount);
        Assert.Equal("2018-01-02 20:00:00", list.GetShownItemByItemIndex(11).GetComponent<UI_Gamedata>().mTime.text);

        list.OnEndDrag(null);
        Run();
        Assert.Equal(0, pull.mLoadMoreCount);
        list.OnEndDrag(null);
        Assert.False(Host.Busy);
    }

    [Fact]
    public void OnlyAFinishedTaskCanBeClaimedAndOnlyOnce()
    {
        TaskManager manager = null;
        TaskItem item = null;
        // managerConnect (through HomeManager) loads its "waiting" texture.
        Host.Assets["waiting"] = typeof(Texture);
        StartLobby(() =>
        {
            // The task panel opens through HomeManager; the home page itself stays out (inactive).
            GameObject home = new GameObject("HomeView");
            home.SetActive(false);
            home.AddComponent<HomeView>();
            new GameObject("HomePage").AddComponent<HomeManager>();
            GameObject view = new GameObject("TaskView");
            manager = view.AddComponent<TaskManager>();
            view.AddComponent<TaskPanel>().item = view.transform.Find("item").gameObject;
            item = view.transform.Find("item").gameObject.AddComponent<TaskItem>();
        });
        // Each row's button shows its highlight child.
        item.awardBtn.transform.Find("on");
        manager.Initialized();
        Run();

        TaskItem login = manager.taskPanel.dictionary[1];
        TaskItem game = manager.taskPanel.dictionary[3];
        Assert.Equal("领取", login.awardText.text);
        Assert.True(login.awardBtn.interactable);
        Assert.Equal("未完成", game.awardText.text);
        Assert.False(game.awardBtn.interactable);

        double wealth = (double)server.Player["wealth"];
        login.awardBtn.onClick.Invoke();
        Run();
        Assert.Equal("已领取", login.awardText.text);
        Assert.False(login.awardBtn.interactable);
        login.awardBtn.onClick.Invoke();
        Run();
        Assert.Equal(wealth + 20, (double)server.Player["wealth"]);
    }
}
