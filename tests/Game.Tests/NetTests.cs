using System;
using System.Diagnostics;
using LitJson;
using Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// DorteviaResultInfo's handling of the replies the lobby's jobs rest on, through HttpControl
/// against the server stand-in.
/// </summary>
[Collection("scene")]
public class NetTests : IDisposable
{
    readonly GameServer server = new GameServer();
    string called;

    public NetTests()
    {
        Host.Reset();
        server.Start();
        HttpConfig.httpPort = server.HttpPort;
        HttpConfig.roomPort = server.RoomPort;
    }

    public void Dispose()
    {
        Host.Reset();
        server.Dispose();
    }

    /// <summary>The lobby's network part as the scene holds it, with the token the login scene saved.</summary>
    void StartLobby(string token)
    {
        PlayerPrefs.SetString("token", token);
        Host.BuildScene(() =>
        {
            new GameObject("HttpControl").AddComponent<HttpControl>();
            new GameObject("HomePage").AddComponent<HomeManager>();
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

    void Succeeded()
    {
        called = "success";
    }

    void Failed()
    {
        called = "failure";
    }

    [Fact]
    public void PlayerInfoWithDataFillsThePlayerAndCallsSuccess()
    {
        StartLobby(server.Token);
        HttpControl.Instance.GetPlayerInfo(Succeeded, Failed);
        Run();

        Assert.Equal("success", called);
        DorteviaPlayerInfo info = DorteviaResultInfo.Instance().playerInfo;
        Assert.Equal((string)server.Player["username"], info.username);
        Assert.Equal((double)server.Player["wealth"], info.wealth);
        Assert.Equal((int)server.Player["game_config"]["recharge_first"], info.game_config.recharge_first);
        // The player has no referrer: the reply leaves it out and the model keeps an empty one.
        Assert.Equal(0, info.referrer.uid);
    }

    [Fact]
    public void RefusedRequestKeepsTheServersMessageAndCallsFailure()
    {
        StartLobby(server.Token);
        double award = (double)server.Player["award"];
        JsonData data = new JsonData();
        data["quota"] = 10;
        data["alipay"] = "someone@example.com";
        data["name"] = "张三";
        HttpControl.Instance.AwardWithdraw(data, Succeeded, Failed);
        Run();

        Assert.Equal("failure", called);
        Assert.Equal("红包满15才能提现", DorteviaResultInfo.Instance().message);
        Assert.Equal(award, (double)server.Player["award"]);
    }

    [Fact]
    public void RefusedDataRequestCallsFailure()
    {
        StartLobby(server.Token);
        JsonData data = new JsonData();
        data["uid"] = 1;
        HttpControl.Instance.GetOtherUserInfo(Succeeded, Failed, data);
        Run();

        Assert.Equal("failure", called);
    }

    [Fact]
    public void UnauthorizedReplyLogsOut()
    {
        StartLobby("expired-token");

        Assert.False(PlayerPrefs.HasKey("token"));
        Assert.Null(DorteviaResultInfo.Instance().token);
        Assert.Equal(ScenesModel.LoginScene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ReplyThatIsNotJsonCallsFailure()
    {
        StartLobby(server.Token);
        string route = HttpConfig.user_Record;
        // This path answers 200 with an image.
        HttpConfig.user_Record = "avatar/1.png";
        try
        {
            HttpControl.Instance.GetUserRecord(Succeeded, Failed);
            Run();
        }
        finally
        {
            HttpConfig.user_Record = route;
        }

        Assert.Equal("failure", called);
    }
}
