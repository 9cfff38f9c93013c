using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The room's own jobs (20, 21, 25, 28, 29, 30) through the host's commands, then the rules they rest
/// on: what the room refuses to send or enter, how many chat lines it keeps, when a gift or the bust
/// protection changes the balance, and which native values are kept.
/// </summary>
[Collection("scene")]
public class RoomJobsTests
{
    const string Live = "Room/Canvas_Main/UI_Live";
    const string Barrage = "Room/Canvas_Main/Barrage";
    const string Gifts = "Room/Canvas_Main/GiftUI";
    /// <summary>
    /// The trailing space lets a RoomSetting method name be appended to form a full call command.
    /// </summary>
    const string Setting = "call Room/Canvas_Main/RoomSetting RoomSetting ";

    /// <summary>
    /// dataPath passes straight to AppHost; the room id goes both at the end of the stream url and
    /// as the third field of OpenRoom.
    /// </summary>
    static AppHost Enter(string room = "1001", string dataPath = null)
    {
        AppHost app = new AppHost(dataPath);
        app.Run("call managerConnect managerConnect OpenRoom http://live.example/" + room + ",normalLive," + room);
        return app;
    }

    static UniversalMediaPlayer Player()
    {
        return AppHost.Find("managerConnect/sphereObject").GetComponent<UniversalMediaPlayer>();
    }

    /// <summary>
    /// Takes a snapshot of the lines the server stored under "danmu", in the order received.
    /// </summary>
    static JsonNode[] Danmu(AppHost app)
    {
        return ((JsonArray)app.Server.State["danmu"]).ToArray();
    }

    /// <summary>
    /// content and extra are pasted into the JSON unescaped, so extra must begin with a comma, as
    /// in ",\"data\":{\"gift_id\":1}"; the tests push type 0 with chat text, type 2 with a gift_id
    /// and type 6 with no content.
    /// </summary>
    static string Chat(string content, int type, string extra = "")
    {
        return "push DanmuEvent {\"content\":\"" + content + "\",\"type\":" + type + extra
            + ",\"player\":{\"id\":2,\"headimgurl\":\"/avatar/2.png\",\"username\":\"阿哲\",\"level\":4,\"lucky_stage\":7}}";
    }

    [Fact]
    public void ARoomIsEnteredOnTheRoomChannelAndLeftBackToTheHomePage()
    {
        using (AppHost app = Enter())
        {
            string live = app.Run("show " + Live);
            Assert.Contains("broadcasterNames[0] \"琪琪\"", live);
            // Both values must be printed next to each other, in this order.
            Assert.Contains("broadcasterHeart \"88\"\n  broadcasterWealth \"36000\"", live);
            Assert.Contains("liveMagic \"500\"", live);
            Assert.Contains("attendance \"120\"", live);
            Assert.Equal("http://live.example/1001", Player().Path);
            Assert.True(Player().IsPlaying);
            Assert.False(AppHost.Find("HomePage").activeSelf);
            Assert.Contains("/avatar/1.png", app.Run("show " + Live + "/playerHeads[0]"));

            // The head loads, cancelled while under way, set no head.
            managerConnect connect = AppHost.Find("managerConnect").GetComponent<managerConnect>();
            // SetAllHeads starts the head loads and CancelHeads stops them before Settle lets
            // pending work finish; afterwards neither player nor broadcaster heads may hold an
            // avatar path.
            connect.SetAllHeads();
            connect.CancelHeads();
            app.Settle();
            Assert.DoesNotContain("/avatar/", app.Run("show " + Live + "/playerHeads[0]") + app.Run("show " + Live + "/broadcasterHeads[0]"));

            // A 100 car is bought before leaving, so after leaving the home page shows 500 - 100 =
            // 400.
            app.Run("call " + Gifts + " GiftUI STATUS true");
            app.Run("click " + Gifts + "/content/跑车");
            app.Run("call managerConnect managerConnect leaveUnityRoom");
            Assert.False(Player().IsPlaying);
            Assert.False(AppHost.Find("Room").activeSelf);
            Assert.Contains("mWealth \"400\"", app.Run("show HomePage/HomeView/playerInfo"));
            // Opening the convention and pressing Escape must return the frame's current context
            // to the home context.
            app.Run("call HomePage HomeManager OpenConvention");
            app.Run("key Escape");
            Assert.IsType<HomeContext>(UIFrame.ContextManager.Instance.curContext);
        }
    }

    [Fact]
    public void ChatIsSentToTheServerAndPushedBarragesShow()
    {
        using (AppHost app = Enter())
        {
            // Entered a second time, the room still shows each pushed line once.
            app.Run("call managerConnect managerConnect leaveUnityRoom");
            app.Run("call managerConnect managerConnect OpenRoom http://live.example/1001,normalLive,1001");
            // Two routes send chat: the input field with OnSumbit, and SendBarrage with "0;text".
            // The server must record both, in order, with the first at group 0.
            app.Run("type " + Barrage + "/inputField 主播好");
            app.Run("call " + Barrage + " BarrageCtr OnSumbit");
            app.Run("call managerConnect managerConnect SendBarrage 0;加油");
            Assert.Equal(new[] { "主播好", "加油" }, Danmu(app).Select(d => (string)d["content"]));
            Assert.Equal(0, (int)Danmu(app)[0]["group"]);
            string chat = app.Run("show " + Barrage + "/ChatContent");
            // The split count minus one counts the cloned chat items: exactly two, one per line
            // sent, despite the second entry.
            Assert.Equal(2, chat.Split("TextItem2(Clone)").Length - 1);
            Assert.Contains("小鹿</size></color><color=#1eddff><size=45>:</size></color><color=#ffffff><size=45>主播好", chat);

            // The gift push names the gift by gift_id 1, and the type 6 push shows the entry tip
            // and the car effect, while the ship effect stays inactive.
            app.Run(Chat("晚上好", 0));
            app.Run(Chat("玫瑰", 2, ",\"data\":{\"gift_id\":1}"));
            app.Run(Chat("", 6));
            app.Run("wait 0.1");
            string shown = app.Run("show " + Barrage);
            Assert.Contains("阿哲</size></color><color=#1eddff><size=45>:</size></color><color=#ffffff><size=45>晚上好", shown);
            Assert.Contains("textGiftItem\n    currentText \"赠送 玫瑰\"\n    nickName \"阿哲\"", shown);
            Assert.Contains("赠送主播玫瑰礼物", shown);
            Assert.Contains("LowHeartTip\n    currentText \"<color=#00f6ff><size=45>阿哲</size></color><color=#ffffff><size=45>进入房间", shown);
            Assert.Contains("\n  LowHeartCarEff\n", shown);
            Assert.Contains("LowHeartShipEff (inactive)", shown);
        }
    }

    [Fact]
    public void AGiftIsPaidForAndTheBalancesFollow()
    {
        using (AppHost app = Enter())
        {
            app.Run("call " + Gifts + " GiftUI STATUS true");
            Assert.Contains("跑车\n      name \"跑车\"\n      price \"100\"", app.Run("show " + Gifts));
            // A 100 car and a rose leave 390, so the rose costs 10: 500 - 100 - 10 = 390.
            app.Run("click " + Gifts + "/content/跑车");
            app.Run("click " + Gifts + "/content/玫瑰");
            Assert.Equal(390, (double)app.Server.Player["wealth"]);
            Assert.Contains("liveMagic \"390\"", app.Run("show " + Live));
            Assert.Contains("wealth \"390\"", app.Run("show " + Gifts));

            // As the printout shows, the first value of "80;1000" goes to diamond and the second
            // to wealth.
            app.Run("call managerConnect managerConnect RefreshRes 80;1000");
            Assert.Contains("wealth \"1000\"\n  diamond \"80\"", app.Run("show " + Gifts));
        }
    }

    [Fact]
    public void SettingsGoToTheServerOrStayOnThePhone()
    {
        // A new temp folder whose stored settings only the second host in this test reads.
        string data = Path.Combine(Path.GetTempPath(), "GameHost-" + Guid.NewGuid().ToString("N"));
        using (AppHost app = Enter("1001", data))
        {
            // Only the join switch reaches the server, which sets accept_game to 0; gyro, music
            // and barrage are checked locally.
            app.Run(Setting + "Click_OnOffJoin");
            Assert.Equal(0, (int)app.Server.Player["accept_game"]);
            app.Run(Setting + "Click_OnOffGyro");
            app.Run(Setting + "Click_OnOffMusic");
            app.Run(Setting + "click_OnOffBarrage");
            Assert.False(CameraControl.Instance().gyinfo);
            // With barrage off, a pushed chat line is not shown at all.
            app.Run(Chat("看不见", 0));
            Assert.DoesNotContain("看不见", app.Run("show " + Barrage));
            app.Run(Setting + "click_OnOffBarrage");
        }
        using (AppHost app = Enter("1001", data))
        {
            // The second host, on the same folder, starts with gyro and music off from what the
            // first stored.
            Assert.False(CameraControl.Instance().gyinfo);
            string shown = app.Run("show Room/Canvas_Main/RoomSetting");
            Assert.Contains("GyroOnOff\n    off\n    on (inactive)", shown);
            Assert.Contains("MusicOnOff\n    off\n    on (inactive)", shown);
            Assert.Contains("GiftOnOff\n    off (inactive)\n    on", shown);
        }
    }

    [Fact]
    public void RoomPanelsShowTheServersDataForThisRoom()
    {
        using (AppHost app = Enter())
        {
            // The records of a room with more rounds, left open when the player moves on.
            app.Run("call Room/Canvas_Main/BaccaratRecordsUI BaccaratRecordsUI GetBaccaratRecord");
            app.Run("call managerConnect managerConnect leaveUnityRoom");
            app.Run("call managerConnect managerConnect OpenRoom http://live.example/1002,normalLive,1002");
            app.Run("call Room/Canvas_Main RoomUI showBroadcasterInfo");
            string info = app.Run("show Room/Canvas_Main/BroadcasterView");
            Assert.Contains("dealerName \"小美\"\n  fans \"120\"", info);
            Assert.Contains("guardians[0]\n    _name \"小雨\"", info);
            Assert.Contains("guardians[1] (inactive)", info);
            app.Run("call Room/Canvas_Main RoomUI Follow");
            // Following marks the broadcaster at index 1 of State's list; the view then hides
            // followBtn and shows followed.
            Assert.Equal(1, (int)app.Server.State["broadcasters"][1]["follow"]);
            Assert.Contains("followBtn (inactive)\n  followed\n", app.Run("show Room/Canvas_Main/BroadcasterView"));

            app.Run("call Room/Canvas_Main/UserInfo UserInfo UserInfoRequest");
            Assert.Contains("userName \"小鹿\"\n  level \"2\"\n  joinNum \"12\"", app.Run("show Room/Canvas_Main/UserInfo"));
            app.Run("call Room/Canvas_Main/BaccaratRecordsUI BaccaratRecordsUI GetBaccaratRecord");
            string records = app.Run("show Room/Canvas_Main/BaccaratRecordsUI");
            Assert.Contains("lose\n        win \"2\"", records);
            Assert.Equal(3, records.Split("item\n").Length - 1);
        }
    }

    [Fact]
    public void NativeValuesAreKeptAndAGmsChosenCardIsDrawn()
    {
        string data = Path.Combine(Path.GetTempPath(), "GameHost-" + Guid.NewGuid().ToString("N"));
        using (AppHost app = Enter("1001", data))
        {
            // The second call, with both fields empty, must not overwrite the id and token the
            // first call gave.
            app.Run("call managerConnect managerConnect JPushRegistrationID 1a0018970a,dev-token");
            app.Run("call managerConnect managerConnect JPushRegistrationID ,");
            app.Run("call managerConnect managerConnect RetVersions 2.3.1");
            Assert.Equal("dev-token", managerConnect.deviceToken);
            Assert.Equal("2.3.1", managerConnect.currVersion);

            // A bet is placed and confirmed; the start event then puts the first card on the
            // table.
            app.Run(BetJobsTests.Status("BetStartEvent", "betting", 30));
            app.Run("call Room/Canvas_Main/BetUI BetUI click_Bet 1");
            app.Run("call Room/Canvas_Main/BetUI BetUI click_queRen 0");
            app.Run(BetJobsTests.Status("GameStartEvent", "player_turn", 60, ",\"broadcaster_value\":" + BetJobsTests.Hand(10, 0, 10)));
            // The last card picked before the card on the table leaves the list: the last one left is shown and drawn.
            app.Run("call Room/Canvas_Main/GMDrawCard Dropdown set_value 12");
            app.Run("wait 1.1");
            // getPOIndex(0) is the value of the card already on the table.
            int first = Card.Instance.getPOIndex(0);
            int[] offered = Enumerable.Range(2, 13).Where(v => v != first).ToArray();
            Assert.Contains("Label \"" + offered[11] + "\"", app.Run("show Room/Canvas_Main/GMDrawCard"));
            app.Run("call Room/Canvas_Main/GMDrawCard GMDrawCard DrawCard");
            Assert.Equal(offered[11], Card.Instance.getPOIndex(1));
            // The card on the table is no longer offered; the fourth left is picked.
            app.Run("call Room/Canvas_Main/GMDrawCard Dropdown set_value 3");
            app.Run("call Room/Canvas_Main/GMDrawCard GMDrawCard DrawCard");
            Assert.Equal(offered[3], Card.Instance.getPOIndex(2));
            Assert.Contains("Label \"" + offered[4] + "\"", app.Run("show Room/Canvas_Main/GMDrawCard"));
        }
        // The next start tells the server the phone's registration id.
        using (AppHost app = new AppHost(data))
            Assert.Equal("1a0018970a", (string)app.Server.State["device"]["registration_id"]);
    }

    [Fact]
    public void AnUnknownRoomShowsTheServersRefusalAndAnEmptyOneOpensNothing()
    {
        using (AppHost app = Enter("9999"))
        {
            // Room 9999 is refused with the server's tip, and the home page stays up.
            Assert.Contains("tipText \"房间不存在\"", app.Run("show RoomTip"));
            Assert.False(AppHost.Find("Room").activeSelf);
            Assert.True(AppHost.Find("HomePage").activeSelf);

            // An empty room string sends nothing: the player keeps the 9999 url left by the
            // refused room and stays stopped.
            AppHost.Find("managerConnect").GetComponent<managerConnect>().OpenRoom("");
            app.Settle();
            Assert.False(AppHost.Find("Room").activeSelf);
            Assert.False(Player().IsPlaying);
            Assert.Equal("http://live.example/9999", Player().Path);
        }
    }

    [Fact]
    public void ChatIsRefusedEmptyOrOverAHundredBytesAndAGroupRoomSendsOnItsOwnRoute()
    {
        using (AppHost app = Enter("1003"))
        {
            // Submitting with an empty input shows a tip instead of sending anything.
            app.Run("call " + Barrage + " BarrageCtr OnSumbit");
            Assert.Contains("和大家说点什么吧", app.Run("show RoomTip"));
            // 34 Chinese characters are 102 bytes; 33 are 99.
            string text = string.Concat(Enumerable.Repeat("一二三四五六七八九十一", 3));
            app.Run("type " + Live + "/barrage_Win " + text + "加");
            app.Run("call " + Live + " LiveUI SendWantTalk");
            Assert.Contains("字数超出限制！", app.Run("show RoomTip"));
            app.Run("type " + Live + "/barrage_Win " + text);
            app.Run("call " + Live + " LiveUI SendWantTalk");
            // Only the 99-byte line reaches the server, and room 1003 sends it with group 1, where
            // 1001 used 0.
            JsonNode sent = Assert.Single(Danmu(app));
            Assert.Equal(text, (string)sent["content"]);
            Assert.Equal(1, (int)sent["group"]);
        }
    }

    [Fact]
    public void TheChatKeepsItsThirtyNewestLines()
    {
        using (AppHost app = Enter())
        {
            // Pushing 31 lines, one over the 30 kept, must drop only the oldest.
            for (int i = 1; i <= 31; i++)
                app.Run(Chat("第" + i + "句", 0));
            string chat = app.Run("show " + Barrage + "/ChatContent");
            Assert.Equal(30, chat.Split("TextItem2(Clone)").Length - 1);
            Assert.DoesNotContain("第1句", chat);
            Assert.Contains("第2句", chat);
        }
    }

    [Fact]
    public void AGiftTooDearIsRefusedAndBelowFortyTheBustProtectionIsOffered()
    {
        using (AppHost app = Enter())
        {
            // At 130 the first car costs 100 and leaves 30, below forty, which brings up the share
            // offer; the second click, at 30, is refused.
            app.Server.Player["wealth"] = 130;
            app.Run("call " + Gifts + " GiftUI STATUS true");
            app.Run("click " + Gifts + "/content/跑车");
            // Two chances left: a share is offered first, and there is no WeChat here.
            Assert.Contains("Info \"分享即可获得100魔法石奖励哦！\"", app.Run("show NewTips/tipsWithClose"));
            app.Run("click NewTips/tipsWithClose/tips/LeftBtn");
            Assert.Contains("未安装微信", app.Run("show Tip"));
            app.Run("click " + Gifts + "/content/跑车");
            Assert.Contains("Info \"魔法石不足\"", app.Run("show NewTips/SingTip"));
            Assert.Equal(30, (double)app.Server.Player["wealth"]);

            // Using the bust protection adds 100 back (30 → 130) on the server, and the live panel
            // follows.
            app.Run("call Room/Canvas_Main RoomUI SendUserUsedBustProtect");
            Assert.Equal(130, (double)app.Server.Player["wealth"]);
            Assert.Contains("liveMagic \"130\"", app.Run("show " + Live));
        }
    }

    [Fact]
    public void AcceptingGamesOutsideARoomFailsAndSaysSo()
    {
        using (AppHost app = Enter())
        {
            // Outside a room the join switch fails with a tip, and the server keeps accept_game at
            // 1.
            app.Run("call managerConnect managerConnect leaveUnityRoom");
            app.Run(Setting + "Click_OnOffJoin");
            Assert.Contains("游戏设置失败", app.Run("show RoomTip"));
            Assert.Equal(1, (int)app.Server.Player["accept_game"]);
        }
    }

    [Fact]
    public void AMalformedPayCallbackClosesTheLoading()
    {
        using (AppHost app = new AppHost())
        {
            // Find throws ArgumentException when the object is absent, so this call only checks
            // that the loading exists, and the later Throws checks that the malformed callback
            // closed it.
            LoadingUtilty.ShowLoading();
            AppHost.Find("Loading");
            app.Run("call managerConnect managerConnect IOSPayCallBack false");
            Assert.Throws<ArgumentException>(() => AppHost.Find("Loading"));
        }
    }
}
