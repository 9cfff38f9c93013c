using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BetJobsTests;

/// <summary>
/// The rules bets and rounds rest on, through the host's commands: stakes priced by the multiple with
/// only the first free, no stake sent over the balance, the watcher's bet types, points and busts from
/// the dealt cards, skills, the ranking in the server's order, a phase's time left on the server's
/// clock, and only a stake the server took making the player part of the round.
/// </summary>
[Collection("scene")]
public class RoomRulesTests
{
    [Fact]
    public void StakesArePricedByTheMultipleAndOnlyTheFirstIsFreeOnce()
    {
        using (AppHost app = Betting())
        {
            app.Run("toggle " + Bets + "/join_toggles[2] on");
            string stakes = app.Run("show " + Bets + "/join_BetUI");
            Assert.Contains("bet0\n    freeBet\n    price \"50\"\n", stakes);
            Assert.Contains("bet5\n    freeBet (inactive)\n    price \"2500\"", stakes);

            // The free stake is sent at x1 as a free bet: the server keeps the balance and counts it.
            app.Run("call " + Bets + " BetUI click_Bet 1");
            Assert.Contains("price \"10\"", app.Run("show " + Bets + "/join_BetUI/bet0"));
            app.Run("call " + Bets + " BetUI click_queRen 0");
            Assert.Equal(500, (double)app.Server.Player["wealth"]);
            Assert.Equal(0, (double)app.Server.Player["config"]["free_bet_times"]);

            app.Run(Status("BetStartEvent", "betting", 30));
            Assert.Contains("bet0\n    freeBet (inactive)\n    price \"10\"\n", app.Run("show " + Bets + "/join_BetUI"));
        }
    }

    [Fact]
    public void NoStakeIsSentOverTheBalanceAndARefusalReopensTheStakes()
    {
        using (AppHost app = Betting(wealth: 150))
        {
            Assert.Contains("bet4\n    freeBet (inactive)\n    price \"200\"\n    selected (inactive)\n    prohibit\n", app.Run("show " + Bets + "/join_BetUI"));

            // A greyed stake is not chosen, so there is nothing to confirm.
            app.Run("call " + Bets + " BetUI click_Bet 5");
            app.Run("call " + Bets + " BetUI click_queRen 0");
            Assert.Contains("请选择下注金额。", app.Run("show RoomTip"));
            // Nor is a stake whose multiple passes the balance, a free bet left or not.
            app.Run("toggle " + Bets + "/join_toggles[3] on");
            app.Run("call " + Bets + " BetUI click_Bet 2");
            Assert.Contains("魔法石不足，是否前往充值？", app.Run("show NewTips"));
            Assert.DoesNotContain("selected\n", app.Run("show " + Bets + "/join_BetUI"));
            app.Run("call " + Bets + " BetUI click_queRen 0");
            Assert.Equal(150, (double)app.Server.Player["wealth"]);

            // Spent elsewhere meanwhile: the server refuses, says why, and the stakes are offered again.
            app.Server.Player["wealth"] = 30.0;
            app.Run("call " + Bets + " BetUI click_Bet 3");
            app.Run("call " + Bets + " BetUI click_queRen 0");
            Assert.Contains("魔法石不足", app.Run("show NewTips/SingTip"));
            Assert.Equal(30, (double)app.Server.Player["wealth"]);
            Assert.Contains("myBetText \"0\"", app.Run("show Room/playerBet"));
            Assert.Contains("bet2\n    freeBet (inactive)\n    price \"50\"\n    selected (inactive)\n    prohibit (inactive)\n", app.Run("show " + Bets + "/join_BetUI"));
        }
    }

    /// <summary>2 backs the player, 3 the broadcaster, 4 a tie; on the free first stake 5, 6 and 7.</summary>
    [Theory]
    [InlineData(2, 2, 2, 2, 480)]
    [InlineData(3, 1, 0, 6, 500)]
    [InlineData(4, 2, 1, 4, 480)]
    public void AWatchersBetTypeIsTheSideBackedAndFreeOnTheFirstStake(int side, int stake, int slot, int type, double wealth)
    {
        using (AppHost app = Betting(true))
        {
            Assert.Contains("watch_waitForWatch\n", app.Run("show " + Bets));
            // A player's bet gives the watcher someone to back.
            app.Run("push BetEvent {\"scene\":{\"broadcaster_bet\":80,\"bet_watch\":{\"player\":0,\"broadcaster\":0,\"tie\":0},"
                + "\"watched\":{\"id\":2,\"username\":\"阿哲\",\"player_bet\":80,\"player_value\":" + Hand(7, 0, 7) + "}},\"player\":{\"id\":2,\"username\":\"阿哲\",\"player_bet\":80}}");
            app.Run("wait 1");
            app.Run("call " + Bets + " BetUI click_Bet " + stake);
            app.Run("call " + Bets + " BetUI click_queRen " + side);

            Assert.Equal(type, LocalSave.getPlayerBetType());
            Assert.Contains("watch_betNum[" + slot + "] \"" + (stake * 10) + "\"", app.Run("show " + Bets));
            Assert.Equal(wealth, (double)app.Server.Player["wealth"]);
            Assert.Equal(type > 4 ? 0 : 1, (double)app.Server.Player["config"]["free_watch_bet_times"]);
        }
    }

    /// <summary>A GM's pick from the GM's card list (each value once), then the time its card takes to land.</summary>
    static void GmDraw(AppHost app, int code)
    {
        int option = AppHost.Find("Room/Canvas_Main/GMDrawCard").GetComponent<Dropdown>().options.FindIndex(o => o.text == code.ToString());
        app.Run("call Room/Canvas_Main/GMDrawCard Dropdown set_value " + option);
        app.Run("call Room/Canvas_Main/GMDrawCard GMDrawCard DrawCard");
        app.Run("wait 3");
    }

    /// <summary>A GM's picks: three cards of ten bust any first card; the turn ends and the result says so.</summary>
    [Fact]
    public void OverTwentyOneBustsAndEndsTheTurn()
    {
        using (AppHost app = Betting())
        {
            app.Run("call " + Bets + " BetUI click_Bet 2");
            app.Run("call " + Bets + " BetUI click_queRen 0");
            PlayerTurn(app);
            int first = Card.Instance.player_value.platform[0];
            foreach (int code in new[] { 13, 12, 11, 10 }.Where(c => c != first).Take(3))
                if (!Card.Instance.getPlayerBusted())
                    GmDraw(app, code);
            Assert.True(Card.Instance.getPDValue() > 21);
            Assert.Equal(Card.Instance.player_value.platform.Select(c => Tool.numberMapping(c * 5)), Cards(Table + "/playerCardGroup"));
            Assert.Contains("btnUserFinish (inactive)", app.Run("show " + Table));
            app.Run("call Room/BottomPourCtrl BottomPourCtrl RequestDraw");
            Assert.Contains("已经爆掉了", app.Run("show RoomTip"));

            app.Run(Status("PlayerFinishEvent", "broadcaster_turn", 15));
            app.Run("push GameEndEvent {\"broadcaster_value\":" + Hand(17, 0, 10, 7) + ",\"player_rank\":[{\"id\":1,\"username\":\"小鹿\",\"victory\":\"lose\",\"cost_wealth\":-20,\"player_value\":"
                + Hand(Card.Instance.getPDValue(), 0, Card.Instance.player_value.platform) + "}]}");
            app.Run("wait 7");
            Assert.Contains("fewPoint \"爆牌\"", app.Run("show " + Ranking));
        }
    }

    /// <summary>Five cards without busting are a lucky star, and no sixth is drawn.</summary>
    [Fact]
    public void FiveCardsAreALuckyStarAndTheLast()
    {
        using (AppHost app = Betting())
        {
            app.Run("call " + Bets + " BetUI click_Bet 2");
            app.Run("call " + Bets + " BetUI click_queRen 0");
            PlayerTurn(app);
            // 2, 3, 4 and an ace (or a 5 for the one already dealt): 21 at most with any first card.
            int first = Card.Instance.player_value.platform[0];
            foreach (int code in new[] { 2, 3, 4, 14, 5 }.Where(c => c != first).Take(4))
                GmDraw(app, code);
            Assert.Equal(5, Cards(Table + "/playerCardGroup").Length);
            Assert.Contains("user_luck_big\n", app.Run("show " + Table));
            app.Run("call Room/BottomPourCtrl BottomPourCtrl RequestDraw");
            Assert.Contains("不能再抽了", app.Run("show RoomTip"));
        }
    }

    /// <summary>双倍 takes the stake again with a card, 投降 ends the turn without one, 换牌 replaces the card, 突破 lifts the limit to 22.</summary>
    [Theory]
    [InlineData("Room/BottomPourCtrl BottomPourCtrl SkillDraw 2", 460, 2, "doubleE")]
    [InlineData("Room/BottomPourCtrl BottomPourCtrl SkillDraw 3", 480, 1, "surrenderE")]
    [InlineData("Room/BottomPourCtrl BottomPourCtrl SkillDraw 5", 480, 1, null)]
    [InlineData("Room/Canvas_Main/Toy105UI/skill Toy105Skill USE_BREAK", 480, 1, "max_power \"22\"")]
    public void ASkillAppliesOnce(string use, double wealth, int cards, string shown)
    {
        using (AppHost app = Betting())
        {
            app.Run("call " + Bets + " BetUI click_Bet 2");
            app.Run("call " + Bets + " BetUI click_queRen 0");
            PlayerTurn(app);
            Assert.Contains("doubleS\n", app.Run("show " + Table + "/skill"));
            app.Run("call " + use);
            app.Run("wait 4");

            string skill = app.Run("show " + Table + "/skill");
            Assert.Contains("doubleS (inactive)", skill);
            if (shown != null)
                Assert.Contains(shown + "\n", skill);
            Assert.Equal(wealth, (double)app.Server.Player["wealth"]);
            Assert.Equal(cards, Card.Instance.getPCCount());
        }
    }

    /// <summary>
    /// The rows keep the server's order and the player's own place; a broadcaster's special beats the
    /// player's points in the reason given.
    /// </summary>
    [Fact]
    public void TheRankingKeepsTheServersOrderAndTheBroadcastersSpecialIsTheReason()
    {
        using (AppHost app = Betting())
        {
            app.Run("call " + Bets + " BetUI click_Bet 2");
            app.Run("call " + Bets + " BetUI click_queRen 0");
            app.Run("push GameEndEvent {\"broadcaster_value\":" + Hand(21, 1, 14, 13) + ",\"player_rank\":["
                + "{\"id\":4,\"username\":\"小雨\",\"victory\":\"win\",\"cost_wealth\":100,\"player_value\":" + Hand(20, 0, 10, 10) + "},"
                + "{\"id\":1,\"username\":\"小鹿\",\"victory\":\"lose\",\"cost_wealth\":-20,\"player_value\":" + Hand(12, 0, 3, 9) + "},"
                + "{\"id\":2,\"username\":\"阿哲\",\"victory\":\"lose\",\"cost_wealth\":-60,\"player_value\":" + Hand(17, 0, 10, 7) + "}]}");
            app.Run("wait 7");

            string ranking = app.Run("show " + Ranking);
            string[] rows = ranking.Split('\n').Where(l => l.Contains("userName \"") && l.StartsWith("      ")).ToArray();
            Assert.Equal(new[] { "小雨", "小鹿", "阿哲" }, rows.Select(l => l.Trim().Split('"')[1]));
            Assert.Contains("userTN\n    list[0] sprite=2\n", ranking);
            Assert.Contains("fewPoint \"主播获得奇迹\"", ranking);
        }
    }

    /// <summary>
    /// The app counts its clock from 1970-01-01 08:00 local time, the server from the Unix epoch;
    /// entering the room measured the difference, so the countdown is the server's time left.
    /// </summary>
    [Fact]
    public void TheBettingCountdownIsTheServersTimeLeftWhateverTheLocalClock()
    {
        using (AppHost app = Betting())
        {
            Assert.Contains("join_timeText \"30s\"", app.Run("show " + Bets));
            app.Run("wait 2.5");
            Assert.Contains("join_timeText \"28s\"", app.Run("show " + Bets));
        }
    }

    /// <summary>Without a stake the server took, the round runs on the live view and its result does not show.</summary>
    [Fact]
    public void WithoutAStakeTheRoundGoesOnWithoutThePlayer()
    {
        using (AppHost app = Betting())
        {
            app.Run(Status("GameStartEvent", "player_turn", 40, ",\"broadcaster_value\":" + Hand(10, 0, 10)));
            Assert.Contains("Toy105UI (inactive)", app.Run("show " + Table));
            Assert.Contains("statusText \"玩家回合\"", app.Run("show Room/Canvas_Main/UI_Live/statusTip"));

            app.Run("push GameEndEvent {\"broadcaster_value\":" + Hand(18, 0, 10, 8) + ",\"player_rank\":[{\"id\":2,\"username\":\"阿哲\",\"victory\":\"win\",\"cost_wealth\":60,\"player_value\":" + Hand(20, 0, 10, 10) + "}]}");
            app.Run("wait 7");
            Assert.Contains("resultUI (inactive)", app.Run("show Room/resultUI"));
            Assert.Contains("RankingUI3 (inactive)", app.Run("show " + Ranking));
        }
    }
}
