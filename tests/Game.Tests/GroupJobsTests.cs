/*
 * Drives the app through AppHost's text commands (call, click, push, wait, key and show) and
 * checks the text dumps that show returns, along with the fake server's player record and state.
 * Pushes are built as JSON text: BetJobsTests.Status gives the phase and its end time counted from
 * now, Dealer adds the broadcaster's hand, and End and Ranks give the round's end and the team's
 * ranking. PlayARound is shared by the tests that need a played round: it enters room 1003 and
 * runs the betting into the player's turn. Each test builds its own AppHost in a using block and
 * changes the server's data before or while the app runs. The xUnit "scene" collection keeps these
 * tests from running in parallel with the other tests in that collection.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 16, 17 and 24: the quick match and the match view, the gold game's lobby, and the group game's
/// rounds, through the host's commands; then the rules they rest on: the group's time left, who is out
/// (the revive, the prize, the watch), the pushed stake and the draw's refusals.
/// </summary>
[Collection("scene")]
public class GroupJobsTests
{
    /// <summary>
    /// The tests read this hint's state from which of its children, written UI[n] in the dump, is
    /// shown: UI[3] on entry and after a revive, UI[0] while betting or ready, UI[2] when out with
    /// tickets, UI[1] when out with only a prize, and UI[4] when back in the room after being out.
    /// </summary>
    const string Banner = "Room/Canvas_Main/UI_Live/groupStatusHint";
    /// <summary>
    /// Starts with a comma so that it can be passed as Status's more argument and be appended
    /// inside the push's JSON. It gives the broadcaster one card, a 10.
    /// </summary>
    const string Dealer = ",\"broadcaster_value\":{\"value\":10,\"busted\":0,\"special\":0,\"platform\":[10]}";

    /// <summary>The round's end: 阿哲 won; the player (id 1) is out or not, with a prize of 5.</summary>
    static string End(int outed)
    {
        // Only the player's entry changes with outed. With 0 it reads "win" and player_win [1],
        // and with anything else "lose" and [-1]. cost_award stays 5 either way.
        return "{\"broadcaster_value\":{\"value\":19,\"busted\":0,\"special\":0,\"platform\":[10,9]},\"player_rank\":["
            + "{\"id\":2,\"username\":\"阿哲\",\"outed\":0,\"player_point\":20,\"victory\":\"win\",\"cost_award\":0,\"player_win\":[1]},"
            + "{\"id\":1,\"username\":\"小鹿\",\"outed\":" + outed + ",\"player_point\":17,\"victory\":\"" + (outed == 0 ? "win" : "lose") + "\",\"cost_award\":5,\"player_win\":[" + (outed == 0 ? 1 : -1) + "]}]}";
    }

    /// <summary>The team's rank push: the first count of seven players, best first.</summary>
    static string Ranks(int count)
    {
        string[] names = { "小鹿", "阿哲", "木子", "小雨", "琪琪", "小美", "安娜" };
        // Ids run from 1 and points fall from 20. Ranks(3), for example, gives ids 1 to 3 with 20,
        // 19 and 18, which is why the second seat shows 19. A count above seven still yields only
        // the seven names.
        return "{\"game_rank\":[" + string.Join(",", names.Take(count).Select((n, i) => "{\"id\":" + (i + 1) + ",\"username\":\"" + n + "\",\"headimgurl\":\"/avatar/" + (i + 1) + ".png\",\"player_point\":" + (20 - i) + "}")) + "]}";
    }

    static JsonNode GroupRoom(AppHost app)
    {
        // First throws if no broadcaster has room "1003", so the server's state must list that
        // room.
        return ((JsonArray)app.Server.State["broadcasters"]).First(b => (string)b["room"] == "1003");
    }

    /// <summary>Enters the group room, bets in its first round (the automatic bet) and starts the player's turn.</summary>
    static void PlayARound(AppHost app)
    {
        app.Run("call managerConnect managerConnect OpenRoom /live/1003,normalLive,1003");
        app.Run(BetJobsTests.Status("GroupBetStartEvent", "betting", 10));
        // The automatic bet comes at a random second of the betting's ten, so the wait covers the
        // whole phase.
        app.Run("wait 10");
        app.Run(BetJobsTests.Status("GroupGameStartEvent", "player_turn", 30, Dealer));
        // The turn keeps three seconds for the deal (see the playerTime test below), so this wait
        // lets the cards arrive before a draw is asked for.
        app.Run("wait 3");
    }

    [Fact]
    public void QuickGame_TheServersMatchPutsThePlayerIntoARoom()
    {
        using (AppHost app = new AppHost())
        {
            app.Run("click HomePage/UIView/Bottom/quickGame");

            Assert.StartsWith("Room\n", app.Run("show Room"));
            // Either of two broadcasters is accepted, so the test does not depend on which room
            // the server's match picks.
            Assert.Matches("broadcasterNames\\[0\\] \"(琪琪|小美)\"", app.Run("show Room/Canvas_Main/UI_Live"));
            Assert.DoesNotContain("showSlot (inactive)", app.Run("show Room/Canvas_Main/SlotUI"));
        }
    }

    [Fact]
    public void MatchView_FightPutsThePlayerIntoTheMatchedRoomPlaying()
    {
        using (AppHost app = new AppHost())
        {
            LocalSave.setAcceptWatchStatus(true);
            app.Run("call HomePage/UIView/Bottom UI_Bottom MatchGameCallBack");
            app.Run("click HomePage/UIView/Bottom/MatchGameView/bFight");

            Assert.Matches("broadcasterNames\\[0\\] \"(琪琪|小美)\"", app.Run("show Room/Canvas_Main/UI_Live"));
            // Fighting from the match view enters the room as a joining player, not as a watcher.
            Assert.Equal(TOY_TYPE.JOIN, DorteviaResultInfo.Instance().toy_type);
        }
    }

    [Fact]
    public void GoldGame_MatchingSwapsThePanelsTheSeatsFillAndTheInviteCarriesTheUid()
    {
        using (AppHost app = new AppHost())
        {
            app.Run("click HomePage/UIView/Bottom/home");
            app.Run("call HomePage/UIView/GoldGameEnter GoldGameView MatchGame");
            Assert.Equal("m_Matching\n", app.Run("show HomePage/UIView/GoldGameEnter/m_Matching"));
            Assert.Equal("m_Match (inactive)\n", app.Run("show HomePage/UIView/GoldGameEnter/m_Match"));
            // The matching panel gives way to the match panel only after this wait.
            app.Run("wait 10");
            Assert.Equal("m_Matching (inactive)\n", app.Run("show HomePage/UIView/GoldGameEnter/m_Matching"));
            Assert.Equal("m_Match\n", app.Run("show HomePage/UIView/GoldGameEnter/m_Match"));

            app.Run("push GroupGameRankEvent " + Ranks(3));
            string seats = app.Run("show HomePage/UIView/GoldGameEnter");
            // The avatar path from the push is served from the fake server's port, with a resize
            // query appended by the app. The score 19 is the second rank's 20 - 1.
            Assert.Contains("playerList[1]\n    head sprite=http://127.0.0.1:" + app.Server.HttpPort + "/avatar/2.png?&imageView2/1/w/128/h/128/\n    mName \"阿哲\"\n    mPoint \"19\"", seats);
            // Only three players are ranked, so the fourth seat is empty: its name and score are
            // blank and it shows waiting.
            Assert.Contains("playerList[3]\n    head\n    mName\n    mPoint\n    waiting\n", seats);

            string log = ShopJobsTests.WithWeChat(app, "call HomePage/UIView/GoldGameEnter GoldGameView Share");
            // The line comes from the ShareSDK stub's log of the shared url, which carries the
            // player's uid both as the invite and as uid.
            Assert.Contains("ShareSDK share to WeChat: http://127.0.0.1:" + app.Server.HttpPort + "/page/group?invite=100001&uid=100001", log);
        }
    }

    [Fact]
    public void GroupGame_ABetADrawAndTheTeamBannerThroughARoundThenATicketRevives()
    {
        using (AppHost app = new AppHost())
        {
            app.Run("call managerConnect managerConnect OpenRoom /live/1003,normalLive,1003");
            string banner = app.Run("show " + Banner);
            // Before any phase is pushed, the room's entry state already shows UI[3] and the
            // bonus.
            Assert.Contains(" UI[3]\n", banner);
            Assert.Contains("packet4 (inactive)\n    bonus \"¥2000\"", banner);

            app.Run(BetJobsTests.Status("GroupBetStartEvent", "betting", 10));
            Assert.Contains(" UI[0]\n", app.Run("show " + Banner));
            // The automatic bet comes at a random second of the ten; its stake is the group bets' second (30).
            app.Run("wait 10");
            // The automatic bet must have taken the 30 stake from the balance on the server within
            // the wait.
            Assert.Equal(470, (double)app.Server.Player["wealth"]);

            app.Run(BetJobsTests.Status("GroupGameStartEvent", "player_turn", 30, Dealer));
            app.Run("wait 3");
            // During the player's turn the whole banner is hidden.
            Assert.StartsWith(Banner.Split('/').Last() + " (inactive)", app.Run("show " + Banner));
            app.Run("call Room/GroupBottomPourCtrl GroupBottomPourCtrl RequestDraw");
            app.Run("wait 3");
            Assert.Equal(2, AppHost.Find("Room/Canvas_Main/GroupToy105/playerCardGroup").transform.childCount);
            // The reel's first position shows the first digit of the hand's points over 9,
            // compared to two decimals. For 15 points it reads '1' and expects 1/9, about 0.11;
            // for 7 points it expects 7/9, about 0.78.
            Assert.Equal((Card.Instance.getPDValue().ToString()[0] - '0') / 9f, LuckyJobsTests.Reel("Room/Canvas_Main/GroupToy105/playerPower", 0), 2);
            app.Run("push GroupGameRankEvent " + Ranks(2));
            // The second rank pushed by Ranks(2) scores 19.
            Assert.Contains("pointRank[1]\n    bet \"19\"", app.Run("show Room/Canvas_Main/GroupToy105"));

            app.Run(BetJobsTests.Status("GroupPlayerFinishEvent", "broadcaster_turn", 20));
            // The player is out (outed 1) and the round ends while it is the broadcaster's turn.
            app.Run("push GroupGameEndEvent " + End(1));
            app.Run("wait 5");
            Assert.Contains("group_bg\n", app.Run("show Room/Canvas_Main/RankingUI3"));
            // Out, with two tickets and none used: ten seconds to revive.
            banner = app.Run("show " + Banner);
            Assert.Contains(" UI[2]\n", banner);
            // The server's default player holds two tickets, shown as "x 2".
            Assert.Contains("revive_num \"x 2\"", banner);

            app.Run("call Room/groupBetUI GroupBetUI UseTicket");
            banner = app.Run("show " + Banner);
            Assert.StartsWith("groupStatusHint\n", banner);
            Assert.Contains(" UI[3]\n", banner);
            // Using a ticket takes one from the server's count and clears outed. ToJsonString
            // gives the numbers as JSON text.
            Assert.Equal("1", app.Server.Player["ticket"].ToJsonString());
            Assert.Equal("0", app.Server.Player["outed"].ToJsonString());
        }
    }

    [Fact]
    public void ANewUserIsSentToTheNewPlayerRoomAndLeavingTheMatchViewClearsTheFlag()
    {
        // The second argument changes the server's player before the app starts, here marking a
        // new user.
        using (AppHost app = new AppHost(null, s => s.Player["game_config"]["new_user"] = 1))
        {
            // This gives the app time to route the new user into a room on its own, with no click.
            app.Run("wait 1.5");
            Assert.Equal("new", managerConnect.LiveRoomType);
            // The player component's stream path must end with the room the app chose.
            Assert.EndsWith("/live/" + DorteviaResultInfo.Instance().room, AppHost.Find("managerConnect/sphereObject").GetComponent<UniversalMediaPlayer>().Path);
            Assert.Contains("lucky_btn (disabled)", app.Run("show Room/Canvas_Main/UI_Live/lucky_entry"));
            Assert.Contains("showSlot (inactive)", app.Run("show Room/Canvas_Main/SlotUI"));
            // Escape leaves the room so that the home page's match view can be opened.
            app.Run("key Escape");

            app.Run("call HomePage/UIView/Bottom UI_Bottom MatchGameCallBack");
            // Opening the match view leaves the flag set; only leaving it with Escape clears it on
            // the server.
            Assert.Equal(1, (int)app.Server.Player["game_config"]["new_user"]);
            app.Run("key Escape");
            Assert.Equal(0, (int)app.Server.Player["game_config"]["new_user"]);
        }
    }

    [Fact]
    public void TheGoldGameSeatsAreTheTopFiveAndAFreeSeatWaitsOnlyWhileTheTeamIsShort()
    {
        using (AppHost app = new AppHost())
        {
            app.Run("click HomePage/UIView/Bottom/home");
            app.Run("call HomePage/UIView/GoldGameEnter GoldGameView MatchGame");

            // Seven ranked players fill five seats, indices 0 to 4. The sixth seat stays hidden,
            // and with the team full no seat waits.
            app.Run("push GroupGameRankEvent " + Ranks(7));
            string seats = app.Run("show HomePage/UIView/GoldGameEnter");
            Assert.Contains("playerList[4]\n    head sprite=http://127.0.0.1:" + app.Server.HttpPort + "/avatar/5.png?&imageView2/1/w/128/h/128/\n    mName \"琪琪\"", seats);
            Assert.Contains("playerList[5] (inactive)", seats);
            Assert.DoesNotContain("    waiting\n", seats);

            app.Run("push GroupGameRankEvent " + Ranks(1));
            seats = app.Run("show HomePage/UIView/GoldGameEnter");
            // With one player ranked, only the next seat waits and the one after it is hidden.
            // [^\n]* accepts a head line with or without a sprite.
            Assert.Matches("playerList\\[1\\]\n    head[^\n]*\n    mName\n    mPoint\n    waiting\n", seats);
            Assert.Contains("playerList[2] (inactive)", seats);
        }
    }

    [Fact]
    public void TheGroupsTimeLeftIsTheServersTheEntryCountDropsThePartSecondAndTheTurnKeepsThreeForTheDeal()
    {
        using (AppHost app = new AppHost())
        {
            lock (app.Server.State)
                GroupRoom(app)["group_time"] = DateTimeOffset.Now.ToUnixTimeMilliseconds() + 20000;
            app.Run("call managerConnect managerConnect OpenRoom /live/1003,normalLive,1003");
            // Time passes between setting group_time and entering, so the remainder is just under
            // 20 s (19.98 s, say), and dropping the part second shows 19.
            Assert.Equal("timeText \"19s\"\n", app.Run("show Room/Canvas_Main/ShowHint/timeText"));

            app.Run(BetJobsTests.Status("GroupBetStartEvent", "betting", 10));
            Assert.Contains("start_time \"10\"", app.Run("show " + Banner));

            app.Run(BetJobsTests.Status("GroupGameStartEvent", "player_turn", 30, Dealer));
            // Of the turn's 30 seconds, 3 are kept for the deal, so the player gets 27.
            Assert.Equal(27, GameStepsCtrl.getGameStepsCtrl().playerTime);
        }
    }

    [Fact]
    public void WhoIsOut_WithoutATicketThePrizeShowsTheTicketIsRefusedAndBackInTheRoomThePlayerWatches()
    {
        // The server's player starts with no tickets, so being out leaves only the prize.
        using (AppHost app = new AppHost(null, s => s.Player["ticket"] = 0))
        {
            PlayARound(app);
            app.Run("push GroupGameEndEvent " + End(1));
            app.Run("wait 5");
            string banner = app.Run("show " + Banner);
            Assert.Contains(" UI[1]\n", banner);
            // The prize is End's cost_award of 5.
            Assert.Contains("end_money \"¥ 5\"", banner);

            app.Run("call Room/groupBetUI GroupBetUI UseTicket");
            // With no ticket, the refusal appears as a NewTips message and the player stays out.
            Assert.Contains("Info \"补充币不足\"", app.Run("show NewTips"));

            app.Run("key Escape");
            app.Run("call managerConnect managerConnect OpenRoom /live/1003,normalLive,1003");
            // Entering the room again after being out shows the watching state, UI[4].
            Assert.Contains(" UI[4]\n", app.Run("show " + Banner));
            Assert.Equal("True", app.Run("call HomePage HomeManager IsGroupRoom"));
        }
    }

    [Fact]
    public void WhoIsOut_APlayerWhoStaysInGetsReadyForTheNextRound()
    {
        using (AppHost app = new AppHost())
        {
            PlayARound(app);
            app.Run("push GroupGameEndEvent " + End(0));
            app.Run("wait 5");
            string banner = app.Run("show " + Banner);
            Assert.Contains(" UI[0]\n", banner);
            // A player who stays in sees the ready label in place of a countdown.
            Assert.Contains("start_time \"准备\"", banner);
            Assert.Equal("False", app.Run("call HomePage HomeManager IsGroupRoom"));
        }
    }

    [Fact]
    public void AfterTheFirstRoundOnlyAPushedGroupBetIsAStakeSoOnlyThenTheTableOpensForTheTurn()
    {
        using (AppHost app = new AppHost())
        {
            PlayARound(app);
            Assert.StartsWith("GroupToy105\n", app.Run("show Room/Canvas_Main/GroupToy105"));

            app.Run(BetJobsTests.Status("GroupBetStartEvent", "betting", 10));
            // Only waiting through this second betting phase places no stake, unlike the first
            // round's automatic bet, so the next turn keeps the table closed.
            app.Run("wait 10");
            app.Run(BetJobsTests.Status("GroupGameStartEvent", "player_turn", 30, Dealer));
            Assert.StartsWith("GroupToy105 (inactive)", app.Run("show Room/Canvas_Main/GroupToy105"));

            app.Run(BetJobsTests.Status("GroupBetStartEvent", "betting", 10));
            // A pushed group bet with a stake and a hand counts as the stake, so the turn that
            // follows opens the table.
            app.Run("push GroupBetEvent {\"player_bet\":30,\"player_value\":{\"value\":9,\"busted\":0,\"special\":0,\"platform\":[9]}}");
            app.Run(BetJobsTests.Status("GroupGameStartEvent", "player_turn", 30, Dealer));
            Assert.StartsWith("GroupToy105\n", app.Run("show Room/Canvas_Main/GroupToy105"));
        }
    }

    [Fact]
    public void TheGroupDrawIsRefusedOutsideThePlayersTurnAfterABustAndAtFiveCards()
    {
        using (AppHost app = new AppHost())
        {
            app.Run("call managerConnect managerConnect OpenRoom /live/1003,normalLive,1003");
            app.Run(BetJobsTests.Status("GroupBetStartEvent", "betting", 10));
            // It is still the betting phase, not the player's turn, so the draw is refused with a
            // tip.
            app.Run("call Room/GroupBottomPourCtrl GroupBottomPourCtrl RequestDraw");
            Assert.Equal("tipText \"不在玩家回合\"\n", app.Run("show RoomTip/tipText"));

            // A hand pushed as busted (24 points, busted 1), followed by the player's turn, makes
            // the draw refuse for the bust.
            app.Run("push GroupBetEvent {\"player_bet\":30,\"player_value\":{\"value\":24,\"busted\":1,\"special\":0,\"platform\":[10,9,5]}}");
            app.Run(BetJobsTests.Status("GroupGameStartEvent", "player_turn", 30, Dealer));
            app.Run("call Room/GroupBottomPourCtrl GroupBottomPourCtrl RequestDraw");
            Assert.Equal("tipText \"已经爆掉了\"\n", app.Run("show RoomTip/tipText"));

            // The next push replaces the hand with five cards that are not busted. The turn is
            // still on, so the refusal now comes from the card count.
            app.Run("push GroupBetEvent {\"player_bet\":30,\"player_value\":{\"value\":17,\"busted\":0,\"special\":2,\"platform\":[2,3,4,3,5]}}");
            app.Run("call Room/GroupBottomPourCtrl GroupBottomPourCtrl RequestDraw");
            Assert.Equal("tipText \"不能再抽了\"\n", app.Run("show RoomTip/tipText"));
        }
    }
}
