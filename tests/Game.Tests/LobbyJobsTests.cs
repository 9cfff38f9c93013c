/*
 * Drives the lobby end to end through AppHost: each test builds a fresh host in a using block and
 * feeds it text commands (click, call, type, drag, toggle, key, wait). It then checks the
 * hierarchy dump a show command returns, the current context on ContextManager, or the JSON state
 * held by app.Server. The checks rely on the dump's format: an object's name, then " (inactive)"
 * or " (disabled)" when that applies, with text values in quotes. Regexes built from (.|\n)* pin
 * the order of entries across lines. The tests share the "scene" collection, so xUnit runs them
 * one after another rather than in parallel.
 */
using System;
using UIFrame;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The lobby's jobs (1–12, 18, 19), each from its start as its user drives it through the host's
/// commands, read from the screen (show) or from the server stand-in's state.
/// </summary>
[Collection("scene")]
public class LobbyJobsTests
{
    /// <summary>
    /// Hierarchy path of the player page. Tests append child names to it, or pass it to a call
    /// command followed by the component and the method to invoke.
    /// </summary>
    const string Player = "HomePage/UIView/PlayerView";
    const string RedPacket = "HomePage/UIView/RedPacketView";

    [Fact]
    public void StartShowsTheHomePageWithThePlayersBalancesAndBars()
    {
        using (AppHost app = new AppHost())
        {
            // Before any command runs, the home context is already on top of the stack.
            Assert.IsType<HomeContext>(ContextManager.Instance.curContext);
            // The name followed by a newline proves the view is active, because an inactive object
            // prints " (inactive)" right after its name.
            Assert.StartsWith("HomeView\n", app.Run("show HomePage/HomeView"));
            string bar = app.Run("show HomePage/HomeView/playerInfo");
            Assert.Contains("mName \"小鹿\"", bar);
            // These starting balances are the baseline for later tests: for example, wealth 500
            // becomes 720 after an exchange and 520 after a task claim.
            Assert.Contains("mDiamond \"60\"", bar);
            Assert.Contains("mWealth \"500\"", bar);
            Assert.StartsWith("Bottom\n", app.Run("show HomePage/UIView/Bottom"));
            Assert.StartsWith("title\n", app.Run("show HomePage/HomeView/title"));
            // The config's page addresses are kept as plain text, without JSON quotes.
            Config config = DorteviaResultInfo.Instance().config;
            // The expected prefix is built from the host's own HTTP port rather than fixed, so it
            // matches whatever port the server took.
            string page = "http://127.0.0.1:" + app.Server.HttpPort + "/page/";
            Assert.Equal(new[] { page + "rank", page + "activity", page + "share", page + "group" }, new[] { config.rank, config.activity, config.share, config.game_share });
        }
    }

    [Fact]
    public void EachTabListsTheServersBroadcastersTwoToARowAndAPullReloads()
    {
        using (AppHost app = new AppHost())
        {
            string all = app.Run("show HomePage/HomeView/label/m_AllObj/pullToRefresh/mLoopListView/Viewport/Content");
            // Broadcasters fill rows two at a time: left then right, and the third starts a new
            // row's left slot. Because the count is odd, that row's right slot stays inactive.
            Assert.Matches("left(.|\\n)*mName \"琪琪\"(.|\\n)*right(.|\\n)*mName \"小美\"(.|\\n)*left(.|\\n)*mName \"安娜\"(.|\\n)*right \\(inactive\\)", all);

            // A sideways swipe on the list turns to the next tab.
            app.Run("drag HomePage/HomeView/label/m_AllObj/pullToRefresh/mLoopListView -1080 0");
            // The wait lets time pass in the host so the swipe's tab change completes before the
            // toggles are read.
            app.Run("wait 1");
            Assert.Contains("m_Vr [on]", app.Run("show HomePage/HomeView/label/m_Vr"));
            // Exactly one tab toggle is on after the swipe: the VR tab gains it and the all tab
            // loses it.
            Assert.Contains("m_All [off]", app.Run("show HomePage/HomeView/label/m_All"));
            string vr = app.Run("show HomePage/HomeView/label/m_VrObj");
            Assert.Contains("mName \"琪琪\"", vr);
            Assert.Contains("mName \"安娜\"", vr);
            // The VR tab filters the server's list, so the second broadcaster from the all tab is
            // missing here.
            Assert.DoesNotContain("小美", vr);

            app.Run("toggle HomePage/HomeView/label/m_Follow on");
            string list = "HomePage/HomeView/label/m_FollowObj/pullToRefresh/mLoopListView";
            // Before the state changes, the follow list does not include the second broadcaster.
            Assert.DoesNotContain("小美", app.Run("show " + list));
            // The player follows 小美 meanwhile; pulled down past its top and let go, the list reloads.
            app.Server.State["broadcasters"][1]["follow"] = 1;
            // A drag of 2000 downward pulls past the top. On release, the list requests again and
            // shows the success text along with the new row.
            app.Run("drag " + list + " 0 -2000");
            string follow = app.Run("show " + list);
            Assert.Contains("mName \"小美\"", follow);
            Assert.Contains("\"刷新成功\"", follow);
        }
    }

    [Fact]
    public void BackPopsTheTopViewAndTheHomePageLosesNothing()
    {
        using (AppHost app = new AppHost())
        {
            // Clicking the player head opens the player page and makes PlayerContext current.
            app.Run("click HomePage/HomeView/playerInfo/player");
            app.Run("call " + Player + " PlayerView OpenAbout");
            app.Run("key Escape");
            app.Run("wait 1");
            Assert.StartsWith("AboutView (inactive)", app.Run("show " + Player + "/AboutView"));
            // One Escape closed only the top view, so the player page underneath is current again.
            Assert.IsType<PlayerContext>(ContextManager.Instance.curContext);

            // BackCallBack leaves the player page. The Escape key and GameRoot.CallBack that
            // follow are extra backs on the home page, and they must not pop it.
            app.Run("call " + Player + " PlayerView BackCallBack");
            app.Run("wait 1");
            app.Run("key Escape");
            app.Run("call GameRoot GameRoot CallBack");
            Assert.IsType<HomeContext>(ContextManager.Instance.curContext);
            // The player page ends inactive, while the home page stays active with its wealth
            // still 500.
            Assert.StartsWith("PlayerView (inactive)", app.Run("show " + Player));
            string home = app.Run("show HomePage/HomeView");
            Assert.StartsWith("HomeView\n", home);
            Assert.Contains("mWealth \"500\"", home);
        }
    }

    [Fact]
    public void StaticPagesOpenAndClose()
    {
        using (AppHost app = new AppHost())
        {
            // The title's fans button opens ConventionView, whereas FansView is reached through
            // UI_Title.FansCallBack below.
            app.Run("click HomePage/HomeView/title/fans");
            Assert.StartsWith("ConventionView\n", app.Run("show HomePage/UIView/ConventionView"));
            app.Run("key Escape");
            Assert.StartsWith("ConventionView (inactive)", app.Run("show HomePage/UIView/ConventionView"));

            app.Run("call HomePage/HomeView/title UI_Title FansCallBack");
            Assert.StartsWith("FansView\n", app.Run("show HomePage/UIView/FansView"));
            app.Run("key Escape");
            Assert.StartsWith("FansView (inactive)", app.Run("show HomePage/UIView/FansView"));

            app.Run("click HomePage/HomeView/title/follow");
            // The follow view opens with the first broadcaster listed.
            Assert.Matches("^FollowView\n(.|\n)*mName \"琪琪\"", app.Run("show HomePage/UIView/FollowView"));
            app.Run("key Escape");
            Assert.StartsWith("FollowView (inactive)", app.Run("show HomePage/UIView/FollowView"));
            // After three open-and-close rounds, the home context is still current.
            Assert.IsType<HomeContext>(ContextManager.Instance.curContext);

            app.Run("click HomePage/HomeView/playerInfo/player");
            // Each name builds both the PlayerView method (Open plus the name) and the view it
            // shows (the name plus View).
            foreach (string page in new[] { "LvExplain", "About" })
            {
                app.Run("call " + Player + " PlayerView Open" + page);
                app.Run("wait 1");
                Assert.StartsWith(page + "View\n", app.Run("show " + Player + "/" + page + "View"));
                app.Run("key Escape");
                app.Run("wait 1");
                Assert.StartsWith(page + "View (inactive)", app.Run("show " + Player + "/" + page + "View"));
            }
        }
    }

    [Fact]
    public void PlayerPageShowsThePlayer()
    {
        using (AppHost app = new AppHost())
        {
            app.Run("click HomePage/HomeView/playerInfo/player");
            string me = app.Run("show " + Player + "/Me");
            // Each fragment comes from the server's player record. The invite field starts with
            // empty input.
            foreach (string shown in new[] { "avatar sprite=", "name \"小鹿\"", "mUid \"100001\"", "lv \"LV.2\"", "curExe \"600\"", "nextExe \"1500\"",
                "inviteCode \"100001\"", "mReferrer \"无\"", "mReferrer_count \"2\"", "mAward \"20\"", "mInvite input=\"\"" })
                Assert.Contains(shown, me);
        }
    }

    [Fact]
    public void AnInviteCodeAsksToConfirmTheReferrersNameAndTheServerRecordsIt()
    {
        using (AppHost app = new AppHost())
        {
            app.Run("click HomePage/HomeView/playerInfo/player");
            // Nobody has this code, or it is no number (the field left empty): the field is cleared and nothing is asked.
            foreach (string code in new[] { "999", "abc", "" })
            {
                app.Run("type " + Player + "/Me/mInvite " + code);
                Assert.Contains("mInvite input=\"\"", app.Run("show " + Player + "/Me"));
                // A show of an object that is not found throws ArgumentException, so this proves
                // no confirmation dialog was opened.
                Assert.Throws<ArgumentException>(() => app.Run("show NewTips"));
            }

            // A uid the server knows opens a confirmation naming that user as the referrer.
            app.Run("type " + Player + "/Me/mInvite 100004");
            Assert.Contains("Info \"我的推荐人: 小雨\"", app.Run("show NewTips"));
            // The left button confirms the referrer, and the server then records referrer_uid.
            app.Run("click NewTips/tipsWithClose/tips/LeftBtn");
            Assert.Equal(100004, (int)app.Server.Player["referrer_uid"]);
            string me = app.Run("show " + Player + "/Me");
            Assert.Contains("mReferrer \"小雨\"", me);
            // Once a referrer is set, the invite field is hidden, so a second code can't be
            // entered.
            Assert.Contains("mInvite (inactive)", me);
        }
    }

    [Fact]
    public void ANewNameAndBioAreSavedAndShownAndAnEmptyNameIsRefused()
    {
        using (AppHost app = new AppHost())
        {
            string info = "HomePage/UIView/UserInfoView", editor = info + "/EditorView";
            app.Run("click HomePage/HomeView/playerInfo/player");
            app.Run("call " + Player + " PlayerView OpenUserInfo");
            string shown = app.Run("show " + info);
            Assert.Contains("bio \"写个签名,让大家认识你\"", shown);
            Assert.Contains("mRecommend \"2\"", shown);
            app.Run("call " + info + " UserInfoView OpenEditor");
            app.Run("call " + editor + " EditorView OpenEditorName");
            Assert.Contains("Placeholder \"小鹿\"", app.Run("show " + editor + "/EditorNameView"));

            // Saving with no input shows the empty-name toast, and the server's username stays
            // unchanged.
            app.Run("call " + editor + "/EditorNameView EditorName Save");
            Assert.Contains("\"昵称不能为空\"", app.Run("show Tip"));
            Assert.Equal("小鹿", (string)app.Server.Player["username"]);

            app.Run("type " + editor + "/EditorNameView/input 鹿鹿");
            app.Run("call " + editor + "/EditorNameView EditorName Save");
            app.Run("call " + editor + " EditorView OpenEditorBio");
            app.Run("type " + editor + "/EditorBioView/input 你好呀");
            app.Run("call " + editor + "/EditorBioView EditorBio Save");
            Assert.Equal("鹿鹿", (string)app.Server.Player["username"]);
            Assert.Equal("你好呀", (string)app.Server.Player["bio"]);
            // A successful save closes the name editor; the Escape below then closes the editor
            // view as well.
            Assert.StartsWith("EditorNameView (inactive)", app.Run("show " + editor + "/EditorNameView"));
            app.Run("key Escape");
            string page = app.Run("show " + info);
            // The info page picks up the new name and bio when it becomes visible again.
            Assert.Contains("title \"鹿鹿\"", page);
            Assert.Contains("bio \"你好呀\"", page);
        }
    }

    [Fact]
    public void AGuardiansHeadOpensThatUsersPage()
    {
        using (AppHost app = new AppHost())
        {
            string page = "HomePage/UIView/OtherUserView";
            // Clicking the first broadcaster's head opens that broadcaster's room.
            app.Run("click HomePage/HomeView/label/m_AllObj/pullToRefresh/mLoopListView/Viewport/Content/AllBroadCaster(Clone)/left/mButton");
            app.Run("call Room/Canvas_Main RoomUI showBroadcasterInfo");
            // The guardians entry indexed 1 opens the page of the user shown there.
            app.Run("click Room/Canvas_Main/BroadcasterView/guardians[1]/mButton");
            string user = app.Run("show " + page);
            Assert.StartsWith("OtherUserView\n", user);
            Assert.Contains("mName \"小雨\"", user);
            Assert.Contains("mUid \"100004\"", user);
            Assert.Contains("lv \"LV.6\"", user);
            Assert.Contains("bio \"你好\"", user);

            // Left and opened for a user the server doesn't know: nothing of the last one stays.
            app.Run("key Escape");
            app.Run("wait 1");
            // The server does not know uid 77, so the page must not keep any field from the
            // previous user.
            app.Run("call HomePage HomeManager OpenUserInfo 77");
            Assert.DoesNotContain("小雨", app.Run("show " + page));
        }
    }

    [Fact]
    public void RecommendedUsersListARowOpensTheUserAndSharingCarriesTheLink()
    {
        using (AppHost app = new AppHost())
        {
            string view = Player + "/RecommendView";
            app.Run("click HomePage/HomeView/playerInfo/player");
            app.Run("call " + Player + " PlayerView OpenRecommendUser");
            string list = app.Run("show " + view);
            Assert.Contains("mTotal \"2\"", list);
            // Rows follow the server's order, each with its own activity state; the second row
            // also shows its game count out of 10.
            Assert.Matches("mName \"阿哲\"(.|\\n)*mActive \"活跃\"(.|\\n)*mName \"木子\"(.|\\n)*mActive \"审核中\"(.|\\n)*mGame_count \"4/10\"", list);
            // #1 selects the content child by index; clicking its button opens that user's page.
            app.Run("click " + view + "/content/#1/mButton");
            Assert.Contains("mName \"木子\"", app.Run("show HomePage/UIView/OtherUserView"));
            app.Run("key Escape");

            foreach (string to in new[] { "WechetFriend", "WechetCircle" })
            {
                app.Run("call " + view + " RecommendUserView OpenShare");
                app.Run("click " + Player + "/ShareView/" + to);
                // When the share target is not installed, a toast appears and the recommend
                // context stays current.
                Assert.Contains("\"未安装微信\"", app.Run("show Tip"));
                Assert.IsType<RecommendContext>(ContextManager.Instance.curContext);
                // Waiting 2.1 lets the toast disappear before the next round, matching the toast
                // timing checked in the dialogs test.
                app.Run("wait 2.1");
            }
            // The helper runs both commands with the share target available and returns a log,
            // which must contain the configured share page.
            string log = ShopJobsTests.WithWeChat(app, "call " + view + " RecommendUserView OpenShare", "click " + Player + "/ShareView/WechetFriend");
            Assert.Contains("share to WeChat: http://127.0.0.1:" + app.Server.HttpPort + "/page/share", log);
        }
    }

    [Fact]
    public void RecordsShowWhatThePlayerDidNewestFirstAndLoadMoreAppendsTheNextPage()
    {
        using (AppHost app = new AppHost())
        {
            string list = Player + "/GameRecordView/pullToLoad/mLoopListView";
            app.Run("click HomePage/HomeView/playerInfo/player");
            app.Run("call " + Player + " PlayerView OpenGameRecord");
            string games = app.Run("show " + list);
            // The first page holds 10 records, newest first, so the two oldest are not yet shown.
            Assert.Equal(10, Count(games, "Gamedata(Clone)"));
            Assert.Matches("mTime \"2018-01-05 22:05:00\"(.|\\n)*mTime \"2018-01-05 22:00:00\"", games);
            Assert.DoesNotContain("2018-01-02 20:00:00", games);

            // Let go at the last row: the next page holds the two oldest games.
            app.Run("drag " + list + " 0 500");
            games = app.Run("show " + list);
            // The count is 12: the first page's 10 plus the 2 from the page just loaded.
            Assert.Equal(12, Count(games, "Gamedata(Clone)"));
            Assert.Matches("2018-01-02 20:05:00(.|\\n)*2018-01-02 20:00:00", games);

            app.Run("key Escape");
            app.Run("wait 1");
            app.Run("call " + Player + " PlayerView OpenGiftRecord");
            Assert.Contains("mGift \"玫瑰\"", app.Run("show " + Player + "/GiftRecordView"));
            app.Run("key Escape");
            app.Run("wait 1");
            app.Run("call " + Player + " PlayerView OpenPayRecord");
            Assert.Contains("mQuantity \"300钻石\"", app.Run("show " + Player + "/PayRecordView/diamond"));
            // Switching to the wealth tab shows wealth records and hides the diamond rows.
            app.Run("toggle " + Player + "/PayRecordView/WealthCoinToggle on");
            Assert.Contains("mQuantity \"1000魔法石\"", app.Run("show " + Player + "/PayRecordView/wealth"));
            Assert.Contains("Paydata(Clone) (inactive)", app.Run("show " + Player + "/PayRecordView/diamond"));
        }
    }

    [Fact]
    public void RedPacketExchangesAwardForMagicStonesAndWithdrawsOnlyToMatchingAccounts()
    {
        using (AppHost app = new AppHost())
        {
            string exchange = RedPacket + "/ExchangeView", withdraw = RedPacket + "/WithdrawView";
            app.Run("click HomePage/HomeView/playerInfo/player");
            app.Run("call " + Player + " PlayerView OpenRedPacket");
            Assert.Contains("mAward \"20\"", app.Run("show " + RedPacket + "/RedPacketeHome"));

            app.Run("call " + RedPacket + " RedPacketView OpenExchange");
            app.Run("type " + exchange + "/exchange 21");
            // The preview is computed before the balance is checked: 21 units give 2310 magic
            // stones, or 110 per unit.
            Assert.Contains("magic \"2310\"", app.Run("show " + exchange));
            app.Run("call " + exchange + " ExchangeView OnClick");
            // Asking for 21 against an award of 20 is refused, and the server's award stays at 20.
            Assert.Contains("\"余额不足，无法兑换魔法石\"", app.Run("show Tip"));
            Assert.Equal(20, (double)app.Server.Player["award"]);

            app.Run("type " + exchange + "/exchange 2");
            app.Run("call " + exchange + " ExchangeView OnClick");
            // Exchanging 2 units gives 2 × 110 = 220 stones: the award drops from 20 to 18, and
            // wealth rises from 500 to 720.
            Assert.Contains("Info \"兑换成功，获得220魔法石\"", app.Run("show NewTips"));
            Assert.Equal(18, (double)app.Server.Player["award"]);
            Assert.Equal(720, (double)app.Server.Player["wealth"]);
            app.Run("click NewTips/SingTip/tips/Confirm");
            app.Run("wait 1");
            // Once the dialog is confirmed, the red packet home reloads and shows the new award of
            // 18.
            Assert.Contains("mAward \"18\"", app.Run("show " + RedPacket + "/RedPacketeHome"));

            app.Run("call " + RedPacket + " RedPacketView OpenWithdraw");
            app.Run("type " + withdraw + "/money 16");
            app.Run("type " + withdraw + "/name 张三");
            app.Run("type " + withdraw + "/zhifubao a@example.com");
            app.Run("type " + withdraw + "/confirm b@example.com");
            string form = app.Run("show " + withdraw);
            Assert.Contains("tip \"两次输入的支付宝账号不一致\"", form);
            // When the two account fields differ, the form shows a mismatch tip and disables its
            // button, so the click below sends nothing.
            Assert.Contains("click (disabled)", form);
            app.Run("click " + withdraw + "/click");
            Assert.Equal(18, (double)app.Server.Player["award"]);

            app.Run("type " + withdraw + "/confirm a@example.com");
            app.Run("click " + withdraw + "/click");
            Assert.Contains("Info \"提现申请已提交\"", app.Run("show NewTips"));
            // With matching accounts, the 16 withdrawn leave 18 − 16 = 2.
            Assert.Equal(2, (double)app.Server.Player["award"]);
        }
    }

    [Fact]
    public void AFinishedTaskIsClaimedOnceThenReadsAsClaimed()
    {
        using (AppHost app = new AppHost())
        {
            string rows = "HomePage/UIView/TaskView/content";
            app.Run("click HomePage/HomeView/title/task");
            string tasks = app.Run("show " + rows);
            // The daily-login row comes first, with its award button enabled, a value of 20 and
            // the claim text.
            Assert.Matches("awardBtn\\n.*on\\n.*caption \"每日登录\"\\n.*value \"20\"\\n.*awardText \"领取\"", tasks);
            // An unfinished task keeps its button disabled and shows progress as 0/3.
            Assert.Matches("awardBtn \\(disabled\\)(.|\\n)*caption \"参与3局游戏\"(.|\\n)*awardText \"未完成\"\\n.*schedule \"0/3\"", tasks);

            app.Run("click " + rows + "/item(Clone)/row/awardBtn");
            // The claim adds the row's 20 to 500, giving 520. The second click then changes
            // nothing.
            Assert.Equal(520, (double)app.Server.Player["wealth"]);
            app.Run("click " + rows + "/item(Clone)/row/awardBtn");
            Assert.Equal(520, (double)app.Server.Player["wealth"]);

            // Back on the page later, the server still reads it as claimed.
            app.Run("key Escape");
            app.Run("wait 1");
            // The page is reopened from the bottom bar, so the row states are read again rather
            // than kept from before.
            app.Run("click HomePage/UIView/Bottom/task");
            tasks = app.Run("show " + rows);
            Assert.Matches("awardBtn \\(disabled\\)\\n.*on \\(inactive\\)\\n.*caption \"每日登录\"(.|\\n)*awardText \"已领取\"", tasks);
            // Three task rows are listed, the same as on the first visit.
            Assert.Equal(3, Count(tasks, "item(Clone)"));
        }
    }

    [Fact]
    public void DialogsShowAndCallBackAndAToastShowsAndGoes()
    {
        using (AppHost app = new AppHost())
        {
            app.Run("click HomePage/HomeView/playerInfo/player");
            app.Run("call " + Player + " PlayerView ExitLogin");
            string tips = app.Run("show NewTips");
            // The confirm dialog puts its message in Info, with the confirm text on the left
            // button and the cancel text on the right.
            Assert.Matches("m_NewTips\\n.*tips\\n.*Info \"确定退出登录吗\\?\"\\n.*LeftBtn\\n.*Text \"确定\"\\n.*RightBtn\\n.*Text \"取消\"", tips);
            app.Run("click NewTips/m_NewTips/tips/RightBtn");
            // The right button cancels: the dialog hides and the player context stays current.
            Assert.StartsWith("NewTips (inactive)", app.Run("show NewTips"));
            Assert.IsType<PlayerContext>(ContextManager.Instance.curContext);

            string typed = null;
            // The callback receives the input field's text when Confirm is clicked.
            TipUtilty.ShowInput(new TipsInfo("填写邀请码", "确定", text => typed = text, null));
            app.Run("type NewTips/inputCode/tips/InputField 100002");
            app.Run("click NewTips/inputCode/tips/Confirm");
            Assert.Equal("100002", typed);
            Assert.IsType<PlayerContext>(ContextManager.Instance.curContext);

            bool pressed = false;
            // A SHORT tip closes by itself and runs its callback without any click, within the 3.1
            // seconds waited below.
            RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, "恭喜", "我知道了", () => pressed = true, 60);
            Assert.Contains("Info \"恭喜\"", app.Run("show NewTips/SingTip"));
            app.Run("wait 3.1");
            Assert.True(pressed);
            Assert.StartsWith("NewTips (inactive)", app.Run("show NewTips"));

            TipUtilty.ShowToast("网络连接失败");
            app.Run("wait 1");
            // The toast is still shown after 1 second; by 2.1 seconds it is gone and show throws.
            Assert.Contains("\"网络连接失败\"", app.Run("show Tip"));
            app.Run("wait 1.1");
            Assert.Throws<ArgumentException>(() => app.Run("show Tip"));

            // The loading overlay is gone within 0.1 seconds after CloseLoading.
            LoadingUtilty.ShowLoading();
            Assert.StartsWith("Loading\n", app.Run("show Loading"));
            LoadingUtilty.CloseLoading();
            app.Run("wait 0.1");
            Assert.Throws<ArgumentException>(() => app.Run("show Loading"));
        }
    }

    [Fact]
    public void LogOutClearsTheTokenAndRoomDataAndLoadsTheLoginScene()
    {
        using (AppHost app = new AppHost())
        {
            // A value is placed in room data first, so the logout can be seen clearing it.
            DorteviaResultInfo.Instance().rBetMultiple = new[] { 1, 2 };
            app.Run("click HomePage/HomeView/playerInfo/player");
            app.Run("call " + Player + " PlayerView ExitLogin");
            // The left button confirms the logout, which switches to the login scene.
            app.Run("click NewTips/m_NewTips/tips/LeftBtn");

            Assert.Equal(ScenesModel.LoginScene, SceneManager.GetActiveScene().name);
            Assert.False(PlayerPrefs.HasKey("token"));
            Assert.Null(DorteviaResultInfo.Instance().token);
            Assert.Null(DorteviaResultInfo.Instance().rBetMultiple);
            // The home page no longer exists after the scene change.
            Assert.Throws<ArgumentException>(() => app.Run("show HomePage"));

            // On the login scene a tip shown is closed again, and no other is opened.
            TipUtilty.ShowSingTip(new TipsInfo("网络连接失败", "确定", false, null));
            Assert.Contains("Info \"网络连接失败\"", app.Run("show NewTips"));
            TipUtilty.CloseTips();
            // The check runs over the host's roots, so it fails if any active NewTips remains,
            // including a second one.
            Assert.DoesNotContain(Host.Roots(), r => r.name == "NewTips" && r.activeSelf);
        }
    }

    /// <summary>
    /// Counts the occurrences of part, because splitting yields one more piece than there are
    /// matches. For example, "aXbX" split on "X" gives three pieces, so the result is 2.
    /// </summary>
    static int Count(string text, string part)
    {
        return text.Split(part).Length - 1;
    }
}
