using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Lucky hearts and the slot game (jobs 26 and 27) through the host's commands, then the rules they
/// rest on: the stage picks the tier and the boxes, taps are counted and sent in batches at one
/// multiple, and a win's multiples light the icons of their tier.
/// </summary>
[Collection("scene")]
public class LuckyJobsTests
{
    /// <summary>
    /// Scene paths used with show, call and Find; Banner is the item that a pushed slot win fills.
    /// </summary>
    const string Lucky = "Room/Canvas_Main/LuckyGiftUI";
    const string Slot = "Room/Canvas_Main/SlotUI";
    const string Banner = "Room/Canvas_Main/Barrage/slotGiftItem";

    /// <summary>
    /// lucky_stage and lucky are written to the server's player before the room opens, so the room
    /// reads them on entry; the defaults give stage 0 with 350 lucky.
    /// </summary>
    static AppHost Enter(int luckyStage = 0, double lucky = 350)
    {
        AppHost app = new AppHost();
        app.Server.Player["lucky_stage"] = luckyStage;
        app.Server.Player["lucky"] = lucky;
        // The OpenRoom argument is url, live kind and room id, separated by commas.
        app.Run("call managerConnect managerConnect OpenRoom url,normalLive,1001");
        return app;
    }

    static string Win(string multiples)
    {
        // multiples is spliced raw into the JSON array, so it takes unquoted comma-separated
        // numbers such as "2,30"; the pushing player is id 2 at lucky_stage 3, with user_slot 225.
        return "push DanmuEvent {\"type\":8,\"content\":\"120\",\"player\":{\"id\":2,\"headimgurl\":\"/avatar/2.png\",\"username\":\"阿哲\",\"level\":\"4\",\"lucky_stage\":3},\"data\":{\"multiple\":[" + multiples + "],\"user_slot\":225}}";
    }

    /// <summary>Where a roll's reel has stopped: digit d of 0-9 at d / 9.</summary>
    internal static float Reel(string roll, int reel)
    {
        // Tests compare this value to d / 9 with a tolerance; for example, digit 5 gives 5/9 ≈
        // 0.556 and digit 1 gives ≈ 0.111.
        return AppHost.Find(roll + "/slots[" + reel + "]/rect").GetComponent<ScrollRect>().horizontalNormalizedPosition;
    }

    [Fact]
    public void LuckyHeartsShowAndARewardIsClaimedWithAPhoneNumber()
    {
        using (AppHost app = Enter())
        {
            // At stage 0 the entry shows x2 hearts; the accepted claim below drops it to x1.
            Assert.Contains("heartNumber \"x2\"", app.Run("show Room/Canvas_Main/UI_Live/lucky_entry"));
            app.Run("call " + Lucky + " LuckyGiftUI GetLuckyGift");
            string panel = app.Run("show " + Lucky);
            Assert.Contains("view_lucky \"100 / 100\"", panel);
            // With 350 lucky at stage 0 the current box uses boxSprites[2]; the stage theory,
            // which enters with 0 lucky, expects boxSprites[3] instead.
            Assert.Contains("box sprite=boxSprites[2]", panel);
            app.Run("call " + Lucky + " LuckyGiftUI GetGiftBtn");
            // Ten digits, typed the same in both fields, are refused with a tip, and lucky_stage
            // stays at 0; the eleven-digit number below is accepted.
            app.Run("type " + Lucky + "/write_import 1381234567");
            app.Run("type " + Lucky + "/write_repeat 1381234567");
            app.Run("call " + Lucky + " LuckyGiftUI CommitNumberBtn");
            Assert.Contains("请输入正确的手机号", app.Run("show RoomTip"));
            Assert.Equal(0, (int)app.Server.Player["lucky_stage"]);

            app.Run("type " + Lucky + "/write_import 13812345678");
            app.Run("type " + Lucky + "/write_repeat 13812345678");
            app.Run("call " + Lucky + " LuckyGiftUI CommitNumberBtn");
            // An accepted claim moves the server's stage to 1 and stores the phone number on the
            // player.
            Assert.Equal(1, (int)app.Server.Player["lucky_stage"]);
            Assert.Equal("13812345678", (string)app.Server.Player["phone"]);
            Assert.Contains("heartNumber \"x1\"", app.Run("show Room/Canvas_Main/UI_Live/lucky_entry"));
            // After 4 seconds the entry has settled: its slider reads 50 of 300 (0.167 to three
            // places), and reel 0 stops on digit 1.
            app.Run("wait 4");
            Assert.Equal(50f / 300, AppHost.Find("Room/Canvas_Main/UI_Live/lucky_entry/live_slider").GetComponent<Slider>().value, 3);
            Assert.Equal(1f / 9, Reel("Room/Canvas_Main/UI_Live/lucky_entry/lucky_roll", 0), 2);
            Assert.Contains("恭喜你达到第1阶段", app.Run("show " + Lucky + "/tip"));
        }
    }

    [Fact]
    public void SlotTapsAreSentWithTheMultipleAndAPushedWinRolls()
    {
        using (AppHost app = Enter())
        {
            // Starting the game shows a consume cost of 10 at the default multiple.
            app.Run("call " + Slot + " SlotUI GameStart");
            Assert.Contains("consume \"10\"", app.Run("show " + Slot));
            // The three taps go as one batch once the wait passes the first second: 500 less 3 ×
            // 10 leaves 470.
            for (int i = 0; i < 3; i++)
                app.Run("call " + Slot + " SlotUI SlotUnderway");
            app.Run("wait 1.1");
            Assert.Equal(470, (double)app.Server.Player["wealth"]);
            Assert.Contains("liveMagic \"470\"", app.Run("show Room/Canvas_Main/UI_Live"));

            // At multiple 999 one tap costs more than the 470 left, so the batch is refused,
            // wealth stays at 470 and the top-up prompt shows.
            app.Run("toggle " + Slot + "/slotObj/999 on");
            app.Run("call " + Slot + " SlotUI SlotUnderway");
            app.Run("wait 1.1");
            Assert.Equal(470, (double)app.Server.Player["wealth"]);
            Assert.Contains("魔法石不足，是否前往充值？", app.Run("show NewTips"));
            // After 16 more seconds with no taps, the slot panel has closed itself.
            app.Run("wait 16");
            Assert.Contains("slotObj (inactive)", app.Run("show " + Slot));

            // A pushed win with multiples 2 and 30 fills the banner with the winner's name, the
            // second multiple as "30倍", and reel 2 stopped on digit 5.
            app.Run(Win("2,30"));
            app.Run("wait 3");
            string banner = app.Run("show " + Banner);
            Assert.Contains("nickName \"阿哲\"", banner);
            // A node printed with no "(inactive)" tag and followed directly by a newline is
            // active, so slots[2] shows and slots[3] does not.
            Assert.Contains("slots[2]\n", banner);
            Assert.Contains("slots[3] (inactive)", banner);
            Assert.Contains("multipleTexts[1] \"30倍\"", banner);
            Assert.Equal(5f / 9, Reel(Banner + "/slotRoll", 2), 2);
        }
    }

    /// <summary>Once a win's multiple has shown, the roll plays each of its frames from the first.</summary>
    [Fact]
    public void AWinsMultipleRollPlaysFromItsFirstFrame()
    {
        using (AppHost app = Enter())
        {
            UGUITextAnimation roll = AppHost.Find(Banner + "/slotStar/multipleRoll").GetComponent<UGUITextAnimation>();
            // The frames are replaced before the win, so the check depends only on these three
            // strings.
            roll.TextFrames = new List<string> { "x1", "x2", "x3" };
            app.Run(Win("2"));
            List<string> shown = new List<string>();
            // Samples every 0.02 s for 0.6 s; Distinct keeps first-seen order, so the sequence
            // proves that "2" shows first and the frames then begin at x1, not part-way through.
            for (int i = 0; i < 30; i++)
            {
                app.Run("wait 0.02");
                shown.Add(roll.TextSource.text);
            }
            Assert.Equal(new[] { "2", "x1", "x2", "x3" }, shown.Distinct());
        }
    }

    /// <summary>stage / 10 is the tier, stage % 10 the current box; the top tier has only the last stages' boxes.</summary>
    [Theory]
    [InlineData(0, "spriteBG[0]", "1", 0, 10)]
    [InlineData(13, "spriteBG[1]", "14", 3, 10)]
    [InlineData(32, "spriteBG[3]", "33", 2, 3)]
    [InlineData(33, "spriteBG[3]", "33", 2, 3)]
    public void TheStagePicksTheTierAndTheCurrentBox(int stage, string background, string current, int box, int shown)
    {
        // Examples: stage 13 gives spriteBG[1] with box 3 current and labelled 14, one more than
        // the stage; stages 32 and 33 both land on the top tier with three boxes, box 2 current
        // and labelled 33.
        using (AppHost app = Enter(stage, 0))
        {
            app.Run("call " + Lucky + " LuckyGiftUI GetLuckyGift");
            Assert.Contains("LuckyBG sprite=" + background, app.Run("show " + Lucky));
            Assert.Contains("number \"" + current + "\"", app.Run("show " + Lucky + "/box[" + box + "]"));
            // The current box uses boxSprites[3], and the boxes before it use boxSprites[0].
            Assert.Contains("box sprite=boxSprites[3]", app.Run("show " + Lucky + "/box[" + box + "]"));
            // Every box index at or past "shown" must be inactive: all ten are checked, so the
            // lower tiers show 10 boxes and the top tier shows 3.
            for (int i = 0; i < 10; i++)
                Assert.Equal(i < shown, AppHost.Find(Lucky + "/box[" + i + "]").activeSelf);
            for (int i = 0; i < box; i++)
                Assert.Contains("box sprite=boxSprites[0]", app.Run("show " + Lucky + "/box[" + i + "]"));
        }
    }

    [Fact]
    public void BeforeTheFirstTopUpTheQuickPayOrdersIt()
    {
        using (AppHost app = Enter())
        {
            // Setting lucky_lock to 1 on the server makes the panel show its lucky_rechange part.
            app.Server.Player["lucky_lock"] = 1;
            app.Run("call " + Lucky + " LuckyGiftUI GetLuckyGift");
            Assert.Contains("lucky_rechange\n", app.Run("show " + Lucky));
            // Single throws unless exactly one order exists; QuickPay through the WeChat helper
            // must leave one order of quantity 60 that is still unpaid.
            ShopJobsTests.WithWeChat(app, "call " + Lucky + " LuckyGiftUI QuickPay");
            JsonObject order = (JsonObject)((JsonObject)app.Server.State["orders"]).Single().Value;
            Assert.Equal(60, (int)order["quantity"]);
            Assert.False((bool)order["paid"]);
        }
    }

    /// <summary>
    /// Taps wait a second after the first one and go as one batch; a switch of multiple first sends
    /// the taps at the old one; a refused batch is taken off the round's total.
    /// </summary>
    [Fact]
    public void TapsAreSentInBatchesAtOneMultiple()
    {
        using (AppHost app = Enter())
        {
            // The component is read directly, so its pending tap count (number) and its round
            // total (user_slot) can be checked between commands.
            SlotUI slot = AppHost.Find(Slot).GetComponent<SlotUI>();
            app.Run("call " + Slot + " SlotUI GameStart");
            app.Run("call " + Slot + " SlotUI SlotUnderway");
            app.Run("call " + Slot + " SlotUI SlotUnderway");
            // Half a second after the first tap nothing is charged yet; by 1.1 s both taps have
            // gone as one batch of 20, and number is back to 0.
            app.Run("wait 0.5");
            Assert.Equal(500, (double)app.Server.Player["wealth"]);
            app.Run("wait 0.6");
            Assert.Equal(480, (double)app.Server.Player["wealth"]);
            Assert.Equal(0, slot.number);

            // The two taps at 9 are sent when the switch to 99 happens, before any wait: 480 - 2 ×
            // 90 = 300. user_slot adds each tap's multiple, giving 2 + 18 = 20, and the cost shown
            // becomes 10 × 99 = 990.
            app.Run("toggle " + Slot + "/slotObj/9 on");
            app.Run("call " + Slot + " SlotUI SlotUnderway");
            app.Run("call " + Slot + " SlotUI SlotUnderway");
            app.Run("toggle " + Slot + "/slotObj/99 on");
            Assert.Equal(300, (double)app.Server.Player["wealth"]);
            Assert.Equal(2 + 2 * 9, slot.user_slot);
            Assert.Contains("consume \"990\"", app.Run("show " + Slot));

            // One tap at 99 costs 990, more than the 300 left; the refused batch leaves wealth at
            // 300 and takes its 99 back off user_slot, which stays at 20.
            app.Run("call " + Slot + " SlotUI SlotUnderway");
            app.Run("wait 1.1");
            Assert.Equal(300, (double)app.Server.Player["wealth"]);
            Assert.Equal(20, slot.user_slot);

            // A slow server: taps made while a batch's reply is on its way go in the next batch, each once.
            app.Run("toggle " + Slot + "/slotObj/1 on");
            lock (app.Server.State)
            {
                slot.SlotUnderway();
                slot.SlotUnderway();
                for (int i = 0; i < 55; i++) Host.Frame();
                slot.SlotUnderway();
                for (int i = 0; i < 55; i++) Host.Frame();
            }
            // Once the lock is released, one more tap and a wait send the rest: four taps at
            // multiple 1 cost 40 (300 - 40 = 260) and raise user_slot to 24, so no tap was sent
            // twice or dropped.
            app.Run("call " + Slot + " SlotUI SlotUnderway");
            app.Run("wait 1.1");
            Assert.Equal(260, (double)app.Server.Player["wealth"]);
            Assert.Equal(24, slot.user_slot);
        }
    }

    /// <summary>Each tier has three multiples lighting one to three of its icons; 0.3-0.8 light one star; others show nothing.</summary>
    [Theory]
    [InlineData("0.5", "Stars", 0, 1)]
    [InlineData("8", "Stars", 0, 3)]
    [InlineData("30", "Golds", 1, 2)]
    [InlineData("1000", "Crowns", 3, 3)]
    public void AWinLightsTheIconsOfItsTier(string multiple, string icons, int effect, int lit)
    {
        // For example, 30 is a Golds multiple, so only Effects[1] is active and two Golds icons
        // light; 0.5 lies within 0.3-0.8, so Effects[0] shows with a single star.
        using (AppHost app = Enter())
        {
            app.Run(Win(multiple));
            app.Run("wait 0.6");
            // All ten effects are compared, so any other active effect fails the test, as does a
            // missing one.
            Assert.Equal(Enumerable.Range(0, 10).Select(i => i == effect), Enumerable.Range(0, 10).Select(i => AppHost.Find(Banner + "/slotStar/Effects[" + i + "]").activeSelf));
            Assert.Equal(lit, Enumerable.Range(0, 10).Count(i => AppHost.Find(Banner + "/slotStar/" + icons + "[" + i + "]").activeSelf));
        }
    }
}
