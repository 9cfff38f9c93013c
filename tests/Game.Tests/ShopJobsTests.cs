/*
 * Drives the app through AppHost's text commands against its in-process server to check the shop's
 * rows, diamond exchanges, payment callbacks against the server's orders, and the web pages'
 * messages. Start clears a singleton's shop flag before each host starts. WithWeChat marks the
 * payment client as installed and captures standard error, where the app's native calls show up as
 * text. Orders reads the server's order map by id. Singletons such as ShareSDK, UniWebViewControl
 * and ContextManager outlive each host, so WithWeChat puts back what it changes in a finally
 * block.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using cn.sharesdk.unity3d;
using UIFrame;
using Xunit;

/// <summary>
/// The shop, the payment callbacks and the web pages (jobs 13-15) through the host's commands, then
/// the rules they rest on: an unpaid order credits nothing, a paid one is credited once, the shop's
/// balances reach the room, and a page acts only on its own messages, once per visit.
/// </summary>
[Collection("scene")]
public class ShopJobsTests
{
    /// <summary>
    /// Scene paths for show, click and toggle; under Diamonds and Magic, "#n" addresses the n-th
    /// row from zero.
    /// </summary>
    const string Shop = "HomePage/UIView/ShopPanel";
    const string Diamonds = Shop + "/diamondPanel/diamondParent";
    const string Magic = Shop + "/magicPanel/magicParent";
    /// <summary>
    /// An object and component pair for the call command, so get_Url and HostSend act on the page
    /// view itself.
    /// </summary>
    const string WebView = "UniWebViewControl UniWebView";

    /// <summary>
    /// The app as just logged in: the shop builds its rows once a login (ReturnLogin clears the
    /// flag), and the apps of other tests have run in this process.
    /// </summary>
    static AppHost Start()
    {
        // The singleton outlives each AppHost, so a flag left set by an earlier test's login would
        // stop this login's shop from building its rows.
        DorteviaResultInfo.Instance().LoadShop = false;
        return new AppHost();
    }

    /// <summary>Runs the lines with WeChat installed and returns what the app logged meanwhile.</summary>
    internal static string WithWeChat(AppHost app, params string[] lines)
    {
        // Keep the current error writer before redirecting, so it can be put back afterwards.
        StringWriter log = new StringWriter();
        TextWriter error = Console.Error;
        ShareSDK.ClientInstalled = true;
        Console.SetError(log);
        try
        {
            foreach (string line in lines)
                app.Run(line);
        }
        finally
        {
            // Restored in finally so that a failing command still leaves later tests with the
            // usual writer and no client installed.
            Console.SetError(error);
            ShareSDK.ClientInstalled = false;
        }
        return log.ToString();
    }

    static JsonObject Orders(AppHost app)
    {
        // The server keys orders by id, so callers can take Key as the id or use Single() when one
        // purchase was made.
        return (JsonObject)app.Server.State["orders"];
    }

    [Fact]
    public void ShopListsBothPacksExchangesDiamondsAndWithoutWeChatBuysNothing()
    {
        using (AppHost app = Start())
        {
            app.Run("click HomePage/UIView/Bottom/shop");
            string shop = app.Run("show " + Shop);
            // "(.|\n)*" lets a match span lines, so this checks the order of the rows: 60, the
            // first-pay sprite, then 300 at ¥30, then 980.
            Assert.Matches("mName \"60钻石\"(.|\\n)*sprite=firstPay(.|\\n)*mName \"300钻石\"(.|\\n)*mCost \"¥30\"(.|\\n)*mName \"980钻石\"", shop);
            Assert.Matches("mName \"全部兑换\"(.|\\n)*mCost \"60钻石\"(.|\\n)*mName \"100魔法石\"(.|\\n)*mCost \"10钻石\"(.|\\n)*mName \"500魔法石\"", shop);
            Assert.Contains("playerWealth \"500\"\n  playerDiamond \"60\"", shop);

            // Row #1 is the 300-diamond pack; with no client installed, the purchase stops at a
            // tip and no order reaches the server.
            app.Run("click " + Diamonds + "/#1/mButton");
            Assert.Contains("\"未安装微信\"", app.Run("show Tip"));
            Assert.Empty(Orders(app));

            app.Run("toggle " + Shop + "/magic on");
            Assert.StartsWith("diamondPanel (inactive)", app.Run("show " + Shop + "/diamondPanel"));
            // Row #1 buys 100 magic stones for 10 diamonds: wealth goes 500 → 600 and diamonds 60
            // → 50.
            app.Run("click " + Magic + "/#1/mButton");
            Assert.Equal("playerWealth \"600\"\n", app.Run("show " + Shop + "/playerWealth"));
            app.Run("click " + Magic + "/firstPerfab(Clone)/mButton");
            Assert.Contains("\"确定要把当前账户所有钻石转换为魔法石吗?\"", app.Run("show NewTips"));
            // Confirming converts the remaining 50 diamonds at 10 each: 600 + 500 = 1100 on both
            // the server and the panel.
            app.Run("click NewTips/tipsWithClose/tips/LeftBtn");
            Assert.Equal("playerDiamond \"0\"\n", app.Run("show " + Shop + "/playerDiamond"));
            Assert.Equal(1100, (double)app.Server.Player["wealth"]);

            // Escape closes the shop; after a second the home panel shows the balances the shop
            // left.
            app.Run("key Escape");
            app.Run("wait 1");
            Assert.Contains("mDiamond \"0\"\n  mWealth \"1100\"", app.Run("show HomePage/HomeView/playerInfo"));
        }
    }

    [Fact]
    public void NativePayCallbacksQueryTheOrderAndAnUnpaidOneShowsTheMessage()
    {
        using (AppHost app = Start())
        {
            app.Run("click HomePage/UIView/Bottom/shop");
            // With the client installed, one click creates one server order, and the app's native
            // call to start the payment activity appears in the captured log.
            string log = WithWeChat(app, "click " + Diamonds + "/#1/mButton");
            JsonObject order = (JsonObject)Orders(app).Single().Value;
            Assert.Equal(300, (int)order["quantity"]);
            Assert.Contains("StartActivity0(wx", log);

            // The shop is closed when the payment's callback comes.
            app.Run("key Escape");
            app.Run("wait 1");
            Assert.StartsWith("ShopPanel (inactive)", app.Run("show " + Shop));
            // The callback comes while the shop is inactive; the query finds the order unpaid, so
            // only the tip changes.
            app.Run("call managerConnect managerConnect IOSWXPayCallBack 0");
            Assert.Contains("\"订单未支付\"", app.Run("show Tip"));
            // Each wait lets the current tip go before the next callback's tip is read.
            app.Run("wait 3");
            app.Run("call managerConnect managerConnect IOSWXPayCallBack -2");
            Assert.Contains("\"用户点击取消并返回\"", app.Run("show Tip"));
            app.Run("wait 3");
            app.Run("call managerConnect managerConnect IOSPayCallBack false,购买失败");
            Assert.Contains("\"购买失败\"", app.Run("show Tip"));
            app.Run("wait 3");
            app.Run("call " + Shop + " UI_Shop WXPayCallBack");
            Assert.Contains("\"订单未支付\"", app.Run("show Tip"));
            // After all four callbacks nothing is credited: 60 diamonds on the panel and on the
            // server.
            Assert.Equal("playerDiamond \"60\"\n", app.Run("show " + Shop + "/playerDiamond"));
            Assert.Equal(60, (double)app.Server.Player["diamond"]);
        }
    }

    [Fact]
    public void EachPageOpensItsUrlWithTheTokenAndActsOnItsMessages()
    {
        using (AppHost app = Start())
        {
            // Pages are served by the test server, so each expected URL starts with its port.
            string page = "http://127.0.0.1:" + app.Server.HttpPort + "/page/";
            app.Run("click HomePage/HomeView/title/acitivity");
            Assert.Equal(page + "activity?unity=true&token=token-100001", app.Run("call " + WebView + " get_Url"));
            string shared = WithWeChat(app, "call " + WebView + " HostSend uniwebview://pridetia.example?action=share");
            Assert.Contains("share to WeChat: " + page + "share", shared);
            // Sharing closes the view and returns to the home context.
            Assert.Null(UniWebViewControl.Instance().webView);
            Assert.IsType<HomeContext>(ContextManager.Instance.curContext);

            app.Run("click HomePage/HomeView/title/rankList");
            Assert.Equal(page + "rank?token=token-100001", app.Run("call " + WebView + " get_Url"));
            StringWriter log = new StringWriter();
            TextWriter error = Console.Error;
            Console.SetError(log);
            // Standard error is redirected around this one command only, to catch the native
            // clipboard call that copy makes.
            try { app.Run("call " + WebView + " HostSend uniwebview://pridetia.com?action=copy&code=100001"); }
            finally { Console.SetError(error); }
            Assert.Contains("copyTextToClipboard(com.unity3d.player.UnityPlayer.currentActivity, 100001)", log.ToString());
            app.Run("call " + WebView + " HostSend uniwebview://pridetia.com?action=back");
            Assert.Null(UniWebViewControl.Instance().webView);

            // The banner's second handler opens the banner3 page, whose URL carries the token like
            // the others.
            app.Run("call HomePage/HomeView/bananer UI_Bananer OnClick2");
            Assert.Equal(page + "banner3?unity=true&token=token-100001", app.Run("call " + WebView + " get_Url"));
            app.Run("call " + WebView + " HostSend uniwebview://pridetia.example?action=back");
            Assert.Null(UniWebViewControl.Instance().webView);
            Assert.IsType<HomeContext>(ContextManager.Instance.curContext);
        }
    }

    [Fact]
    public void AnUnpaidOrderCreditsNothingAndAPaidOneIsCreditedOnce()
    {
        using (AppHost app = Start())
        {
            app.Run("click HomePage/UIView/Bottom/shop");
            // No order yet: the server knows no such order.
            app.Run("call " + Shop + " UI_Shop WXPayCallBack");
            Assert.Contains("\"订单不存在\"", app.Run("show Tip"));
            app.Run("wait 3");

            // Row #0 is the 60-diamond pack; its order stays unpaid until MarkPaid.
            WithWeChat(app, "click " + Diamonds + "/#0/mButton");
            string id = Orders(app).Single().Key;
            // Querying an unpaid order credits nothing: still 60.
            app.Run("call " + Shop + " UI_Shop WXPayCallBack");
            Assert.Equal(60, (double)app.Server.Player["diamond"]);
            app.Run("wait 3");

            app.Server.MarkPaid(id);
            // Once the order is paid, one query credits 60: 60 → 120.
            app.Run("call " + Shop + " UI_Shop WXPayCallBack");
            Assert.Contains("\"充值成功\"", app.Run("show Tip"));
            Assert.Equal("playerDiamond \"120\"\n", app.Run("show " + Shop + "/playerDiamond"));
            app.Run("wait 3");
            // A repeated query reports the order as completed and credits nothing more, so the
            // balance stays 120.
            app.Run("call " + Shop + " UI_Shop WXPayCallBack");
            Assert.Contains("\"订单已完成\"", app.Run("show Tip"));
            Assert.Equal("playerDiamond \"120\"\n", app.Run("show " + Shop + "/playerDiamond"));
            Assert.Equal(120, (double)app.Server.Player["diamond"]);
        }
    }

    [Fact]
    public void TheShopOpenedInARoomLeavesItsBalancesInTheRoom()
    {
        using (AppHost app = Start())
        {
            // The room arguments travel as a single comma-separated string, the form the call
            // command passes on.
            app.Run("call managerConnect managerConnect OpenRoom url,normalLive,1001");
            app.Run("call Room RoomManager ShowRechargeHint");
            // The recharge hint's left button opens the shop from inside the room.
            app.Run("click NewTips/tipsWithClose/tips/LeftBtn");
            app.Run("toggle " + Shop + "/magic on");
            // Row #2 trades 50 diamonds for 500 magic stones: wealth 500 → 1000 and diamonds 60 →
            // 10, both shown in the room after Escape.
            app.Run("click " + Magic + "/#2/mButton");
            app.Run("key Escape");
            app.Run("wait 1");
            Assert.StartsWith("HomePage (inactive)", app.Run("show HomePage"));
            Assert.Equal("liveMagic \"1000\"\n", app.Run("show Room/Canvas_Main/UI_Live/liveMagic"));
            Assert.Contains("wealth \"1000\"\n  diamond \"10\"", app.Run("show Room/Canvas_Main/GiftUI"));
        }
    }

    [Fact]
    public void APageIgnoresOtherHostsAndActionsAndActsOncePerVisit()
    {
        using (AppHost app = Start())
        {
            // Opening the player page first puts a PlayerContext under the web pages, so each
            // return can be checked against it.
            app.Run("click HomePage/HomeView/playerInfo/player");
            app.Run("click HomePage/HomeView/title/acitivity");
            // This page ignores the back from the other host and the copy action alike, so its
            // view stays open.
            app.Run("call " + WebView + " HostSend uniwebview://pridetia.com?action=back");
            app.Run("call " + WebView + " HostSend uniwebview://pridetia.example?action=copy");
            Assert.NotNull(UniWebViewControl.Instance().webView);
            // The back key closes the shown page; on a second visit the page's back pops that visit alone.
            app.Run("key Escape");
            Assert.IsType<PlayerContext>(ContextManager.Instance.curContext);
            app.Run("click HomePage/HomeView/title/acitivity");
            app.Run("call " + WebView + " HostSend uniwebview://pridetia.example?action=back");
            Assert.IsType<PlayerContext>(ContextManager.Instance.curContext);
            Assert.Null(UniWebViewControl.Instance().webView);

            // Left by the native back instead, a page closes with its view, and the next visit's back pops once.
            foreach (string open in new[] { "click HomePage/HomeView/title/acitivity", "call HomePage/HomeView/bananer UI_Bananer OnClick2" })
            {
                app.Run(open);
                // The native back path closes the page together with its view; reopening and
                // sending back must still return to PlayerContext just once.
                app.Run("call GameRoot GameRoot CallBack");
                Assert.Null(UniWebViewControl.Instance().webView);
                app.Run(open);
                app.Run("call " + WebView + " HostSend uniwebview://pridetia.example?action=back");
                Assert.IsType<PlayerContext>(ContextManager.Instance.curContext);
            }
        }
    }
}
