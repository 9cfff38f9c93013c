using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Betting and the card game (jobs 22 and 23) through the host's commands: a stake is chosen with a
/// multiple, sent and taken, and others' bets show from pushes; a pushed round runs from the bet
/// through the draws to the result, the ranking and its share.
/// </summary>
[Collection("scene")]
public class BetJobsTests
{
    internal const string Bets = "Room/Canvas_Main/BetUI";
    internal const string Table = "Room/Canvas_Main/Toy105UI";
    internal const string Ranking = "Room/Canvas_Main/RankingUI3";

    /// <summary>
    /// The room entered with the player's balance (as a watcher too, set in the room's settings) and its
    /// betting phase pushed. The app's data outlives a test's scene: no bet list is kept from an earlier
    /// room, as leaving it clears them.
    /// </summary>
    internal static AppHost Betting(bool watch = false, double wealth = 500)
    {
        AppHost app = new AppHost();
        DorteviaResultInfo.Instance().ClearRoomData();
        app.Server.Player["wealth"] = wealth;
        app.Run("call managerConnect managerConnect OpenRoom url,normalLive,1001");
        if (watch)
            app.Run("call Room/Canvas_Main/RoomSetting RoomSetting Click_OnOffWatch");
        app.Run(Status("BetStartEvent", "betting", 30));
        return app;
    }

    /// <summary>A status push ending seconds from now on the server's clock, with more of the push's fields.</summary>
    internal static string Status(string route, string status, int seconds, string more = "")
    {
        long now = DateTimeOffset.Now.ToUnixTimeMilliseconds();
        return "push " + route + " {\"status\":\"" + status + "\",\"status_time\":" + now + ",\"status_end_time\":" + (now + seconds * 1000) + more + "}";
    }

    /// <summary>
    /// The player's turn pushed with the broadcaster's first card, one the player does not hold (each
    /// card is on the table once), 9 or 10; the card is returned.
    /// </summary>
    internal static int PlayerTurn(AppHost app)
    {
        int dealer = Card.Instance.player_value.platform[0] == 10 ? 9 : 10;
        app.Run(Status("GameStartEvent", "player_turn", 40, ",\"broadcaster_value\":" + Hand(dealer, 0, dealer)));
        app.Run("wait 3");
        return dealer;
    }

    /// <summary>A hand as the server sends it (card codes 2-14).</summary>
    internal static string Hand(int value, int special, params int[] cards)
    {
        return "{\"value\":" + value + ",\"busted\":" + (value > 21 ? 1 : 0) + ",\"special\":" + special + ",\"platform\":[" + string.Join(",", cards) + "]}";
    }

    /// <summary>The names of the cards laid in a hand's group, in order.</summary>
    internal static string[] Cards(string group)
    {
        Transform t = AppHost.Find(group).transform;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name).ToArray();
    }

    [Fact]
    public void AStakeWithAMultipleIsTakenAndOthersBetsShow()
    {
        using (AppHost app = Betting())
        {
            app.Run("call " + Bets + " BetUI click_Bet 3");
            app.Run("toggle " + Bets + "/join_toggles[1] on");
            Assert.Contains("price \"100\"\n  selected\n", app.Run("show " + Bets + "/join_BetUI/bet2"));
            app.Run("call " + Bets + " BetUI click_queRen 0");

            Assert.Equal(400, (double)app.Server.Player["wealth"]);
            Assert.Contains("liveMagic \"400\"", app.Run("show Room/Canvas_Main/UI_Live/liveMagic"));
            Assert.Contains("join_alreadyBet\n", app.Run("show " + Bets));
            app.Run("push BetEvent {\"scene\":{\"broadcaster_bet\":160,\"bet_rank\":[{\"player_bet\":100,\"username\":\"小鹿\"},{\"player_bet\":60,\"username\":\"阿哲\"}]},"
                + "\"player\":{\"id\":2,\"username\":\"阿哲\",\"headimgurl\":\"/avatar/2.png\",\"player_bet\":60}}");
            app.Run("wait 3");
            string feed = app.Run("show Room/playerBet");
            Assert.Contains("allBet \"160\"", feed);
            Assert.Contains("myBetText \"100\"", feed);
            Assert.Contains("topThreeName[1] \"阿哲\"", feed);
        }
    }

    [Fact]
    public void AWatchersFeedWithoutAWatchedPlayerSetsTheWatchTotals()
    {
        using (AppHost app = Betting(true))
        {
            app.Run("push BetEvent {\"scene\":{\"broadcaster_bet\":160,\"bet_watch\":{\"broadcaster\":30,\"tie\":20,\"player\":50}}}");
            app.Run("wait 0.1");
            Assert.Contains("watch_betAllNum[0] \"30\"\n  watch_betAllNum[1] \"20\"\n  watch_betAllNum[2] \"50\"", app.Run("show " + Bets));
        }
    }

    [Fact]
    public void APushedRoundRunsFromTheBetToTheRankingAndItsShare()
    {
        using (AppHost app = Betting())
        {
            app.Run("call " + Bets + " BetUI click_Bet 2");
            app.Run("call " + Bets + " BetUI click_queRen 0");
            int dealer = PlayerTurn(app);
            app.Run("call Room/BottomPourCtrl BottomPourCtrl RequestDraw");
            app.Run("wait 3");
            // The server's first card and the one it dealt now, laid as the cards named after them.
            int[] hand = Card.Instance.player_value.platform;
            Assert.Equal(2, hand.Length);
            Assert.Equal(hand.Select(c => Tool.numberMapping(c * 5)), Cards(Table + "/playerCardGroup"));
            Assert.Equal((Card.Instance.getPDValue().ToString()[0] - '0') / 9f, LuckyJobsTests.Reel(Table + "/playerPower", 0), 2);
            app.Run("call " + Table + " Toy105UI ClickFinishBtn");
            Assert.Contains("btnUserFinish (inactive)", app.Run("show " + Table));

            app.Run(Status("PlayerFinishEvent", "broadcaster_turn", 15));
            int next = new[] { 8, 7, 6 }.First(c => !hand.Contains(c));
            string dealt = Hand(dealer + next, 0, dealer, next);
            app.Run("push BroadcasterDrawEvent {\"broadcaster_value\":" + dealt + "}");
            app.Run("wait 1");
            Assert.Equal(new[] { dealer, next }.Select(c => Tool.numberMapping(c * 5)), Cards(Table + "/dealerCardGroup"));
            Assert.Contains("dealerPowerText \"" + (dealer + next) + "\"", app.Run("show " + Table));

            int points = Card.Instance.getPDValue();
            app.Run("push GameEndEvent {\"broadcaster_value\":" + dealt + ",\"player_rank\":["
                + "{\"id\":2,\"username\":\"阿哲\",\"victory\":\"win\",\"cost_wealth\":60,\"player_value\":" + Hand(20, 0, 10, 10) + "},"
                + "{\"id\":1,\"username\":\"小鹿\",\"victory\":\"lose\",\"cost_wealth\":-20,\"player_value\":" + Hand(points, 0, hand) + "}]}");
            app.Run("wait 5");
            Assert.Contains("text_point \"" + points + "\"", app.Run("show Room/resultUI"));
            app.Run("wait 2");
            string ranking = app.Run("show " + Ranking);
            Assert.Matches("user\\(Clone\\)\\n(.*\\n)*?\\s+userName \"阿哲\"(.|\\n)*user\\(Clone\\)\\n(.*\\n)*?\\s+userName \"小鹿\"", ranking);
            Assert.Contains("mofashi \"-20\"", ranking);
            // The end settled the stake on the server, and the room reads the balance again.
            Assert.Equal(480, (double)app.Server.Player["wealth"]);
            Assert.Contains("liveMagic \"480\"", app.Run("show Room/Canvas_Main/UI_Live/liveMagic"));

            app.Run("call " + Ranking + " RankingUI3 ShowShareUI");
            app.Run("click NewTips/tipsWithClose/tips/LeftBtn");
            Assert.Contains("\"未安装微信\"", app.Run("show Tip"));
        }
    }
}
