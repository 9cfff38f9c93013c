/*
 * Checks the rules beneath the lobby flows through the same AppHost command interface. Besides
 * show dumps and the server's player record, it reads component fields and DorteviaResultInfo.
 * Each test builds its own host in a using block, and the shared "scene" collection runs these
 * tests one after another. The red packet tests all start from an award of 20, so each accepted
 * request shows up as a plain subtraction.
 */
using System;
using System.IO;
using UIFrame;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the lobby's jobs rest on, through the app as the host runs it: the context stack's
/// pause and resume, lists that stop loading and show an empty state, the red packet's refusals,
/// and the task panel's claim.
/// </summary>
[Collection("scene")]
public class LobbyRulesTests
{
    const string Player = "HomePage/UIView/PlayerView";
    const string RedPacket = "HomePage/UIView/RedPacketView";

    [Fact]
    public void TheViewBelowIsPausedWhileCoveredAndResumedOnceTheTopExits()
    {
        using (AppHost app = new AppHost())
        {
            app.Run("click HomePage/HomeView/playerInfo/player");
            app.Run("call " + Player + " PlayerView OpenRedPacket");
            // Opening the red packet loads its two award records into DorteviaResultInfo.
            Assert.Equal(2, DorteviaResultInfo.Instance().awardRecList.Count);

            // Covered, the red packet drops its records; uncovered, it loads them again, once.
            app.Run("call " + RedPacket + " RedPacketView OpenExchange");
            // Opening the exchange view covers the red packet, which empties the shared list.
            Assert.Empty(DorteviaResultInfo.Instance().awardRecList);
            app.Run("key Escape");
            app.Run("wait 1");
            Assert.IsType<RedPacketContext>(ContextManager.Instance.curContext);
            Assert.StartsWith("ExchangeView (inactive)", app.Run("show " + RedPacket + "/ExchangeView"));
            // Two records rather than four shows the reload on resume ran once and replaced the
            // list instead of appending to it.
            Assert.Equal(2, DorteviaResultInfo.Instance().awardRecList.Count);
        }
    }

    [Fact]
    public void ARechargeListStopsLoadingAfterAPageThatBroughtNothing()
    {
        using (AppHost app = new AppHost())
        {
            app.Run("click HomePage/HomeView/playerInfo/player");
            app.Run("call " + Player + " PlayerView OpenPayRecord");
            foreach (string tab in new[] { "diamond", "wealth" })
            {
                app.Run("toggle " + Player + "/PayRecordView/" + (tab == "diamond" ? "DiamondCoinToggle" : "WealthCoinToggle") + " on");
                // The pull component is read directly, because its counters do not appear in the
                // show dump.
                UI_PullToLoad pull = AppHost.Find(Player + "/PayRecordView/" + tab).GetComponent<UI_PullToLoad>();
                // A tab that was just opened allows one more load.
                Assert.Equal(1, pull.mLoadMoreCount);
                app.Run("drag " + Player + "/PayRecordView/" + tab + "/mLoopListView 0 500");
                // The load brought nothing, so the counter drops to 0 and the page number stays at
                // 1.
                Assert.Equal(0, pull.mLoadMoreCount);
                Assert.Equal(1, pull.number);
            }
        }
    }

    [Fact]
    public void AListWithNoBroadcastersShowsItsNoOneRow()
    {
        using (AppHost app = new AppHost())
        {
            // Clearing the follow flag that the follow list depends on leaves it with only the
            // NoOne placeholder row.
            app.Server.State["broadcasters"][0]["follow"] = 0;
            app.Run("toggle HomePage/HomeView/label/m_Follow on");
            string list = app.Run("show HomePage/HomeView/label/m_FollowObj/pullToRefresh/mLoopListView/Viewport/Content");
            Assert.Contains("NoOneTip(Clone)\n    NoOne\n", list);
            Assert.DoesNotContain("FollowBroadCaster(Clone)", list);
        }
    }

    [Fact]
    public void AButtonHeldAfterATapIsFreeAgainWhenTheRoomItOpenedIsLeft()
    {
        using (AppHost app = new AppHost())
        {
            string head = "HomePage/HomeView/label/m_AllObj/pullToRefresh/mLoopListView/Viewport/Content/AllBroadCaster(Clone)/left/mButton";
            // Tapping through HomeManager.OnClick marks the head button as held while its room
            // opens.
            app.Run("call HomePage HomeManager OnClick " + head);
            // The argument packs the address, the live type and the room id into one
            // comma-separated string.
            app.Run("call managerConnect managerConnect OpenRoom url,normalLive,1001");
            app.Run("wait 2.1");
            app.Run("call managerConnect managerConnect leaveUnityRoom");
            // Leaving the room frees the button again, so it shows as active.
            Assert.StartsWith("mButton\n", app.Run("show " + head));
        }
    }

    [Fact]
    public void AnExchangeOfNothingSendsNothingAndLeavesTheNextOneFree()
    {
        using (AppHost app = new AppHost())
        {
            string exchange = RedPacket + "/ExchangeView";
            app.Run("click HomePage/HomeView/playerInfo/player");
            app.Run("call " + Player + " PlayerView OpenRedPacket");
            app.Run("call " + RedPacket + " RedPacketView OpenExchange");
            // Nothing, zero, a lone minus sign or a number beyond int sends nothing; the preview takes each without an error.
            StringWriter log = new StringWriter();
            TextWriter error = Console.Error;
            Console.SetError(log);
            try
            {
                foreach (string amount in new[] { "", "0", "-", "99999999999" })
                {
                    app.Run("type " + exchange + "/exchange " + amount);
                    app.Run("call " + exchange + " ExchangeView OnClick");
                }
            }
            finally { Console.SetError(error); }
            Assert.DoesNotContain("Exception", log.ToString());
            // None of the odd amounts reached the server, so the award is still 20.
            Assert.Equal(20, (double)app.Server.Player["award"]);
            Assert.StartsWith("ExchangeView\n", app.Run("show " + exchange));

            app.Run("type " + exchange + "/exchange 1");
            app.Run("call " + exchange + " ExchangeView OnClick");
            // A valid exchange right afterwards still goes through: 20 − 1 = 19.
            Assert.Equal(19, (double)app.Server.Player["award"]);
        }
    }

    [Fact]
    public void AWithdrawIsRefusedBelowFifteenAndCanBeSentAgain()
    {
        using (AppHost app = new AppHost())
        {
            string withdraw = RedPacket + "/WithdrawView";
            app.Run("click HomePage/HomeView/playerInfo/player");
            app.Run("call " + Player + " PlayerView OpenRedPacket");
            app.Run("call " + RedPacket + " RedPacketView OpenWithdraw");
            app.Run("type " + withdraw + "/money 10");
            app.Run("type " + withdraw + "/name 张三");
            app.Run("type " + withdraw + "/zhifubao a@example.com");
            app.Run("type " + withdraw + "/confirm a@example.com");
            app.Run("click " + withdraw + "/click");
            // An amount of 10 is below the minimum of 15, so the request is refused with a dialog
            // and the award stays at 20.
            Assert.Contains("Info \"红包满15才能提现\"", app.Run("show NewTips"));
            Assert.Equal(20, (double)app.Server.Player["award"]);

            app.Run("click NewTips/SingTip/tips/Confirm");
            app.Run("type " + withdraw + "/money 15");
            app.Run("click " + withdraw + "/click");
            // Sending exactly 15 again on the same form is accepted: 20 − 15 = 5.
            Assert.Equal(5, (double)app.Server.Player["award"]);

            // With less than 15 left the form does not open at all.
            app.Run("click NewTips/SingTip/tips/Confirm");
            app.Run("wait 1");
            app.Run("call " + RedPacket + " RedPacketView OpenWithdraw");
            // Opening is refused with a dialog of its own, so the form stays inactive.
            Assert.Contains("Info \"红包满15才能提现哦\"", app.Run("show NewTips"));
            Assert.StartsWith("WithdrawView (inactive)", app.Run("show " + withdraw));
        }
    }

    [Fact]
    public void TheTaskPanelClaimsAFinishedTaskThroughTheTaskManagerOnce()
    {
        using (AppHost app = new AppHost())
        {
            string view = "HomePage/UIView/TaskView", rows = view + "/taskPanel/content";
            app.Run("click HomePage/HomeView/title/task");
            // Initialized is called directly on TaskManager before the rows under taskPanel are
            // read.
            app.Run("call " + view + " TaskManager Initialized");
            Assert.Matches("caption \"每日登录\"\\n.*value \"20\"\\n.*awardText \"领取\"", app.Run("show " + rows));

            app.Run("click " + rows + "/item(Clone)/row/awardBtn");
            app.Run("click " + rows + "/item(Clone)/row/awardBtn");
            // The second click adds nothing, so wealth stays at 500 + 20 = 520.
            Assert.Equal(520, (double)app.Server.Player["wealth"]);
            string claimed = app.Run("show " + rows);
            Assert.Matches("awardBtn \\(disabled\\)(.|\\n)*caption \"每日登录\"(.|\\n)*awardText \"已领取\"", claimed);
            Assert.Equal(3, claimed.Split("item(Clone)").Length - 1);
        }
    }
}
