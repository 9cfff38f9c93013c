/*
 * Switches the room between its phases: live, betting, robot play, result and ranking. Every Show
 * method first calls CloseAllUI and then enables the panels for one phase, reaching each panel
 * through the RoomManager singleton. The branches depend on state shared with other classes:
 * DorteviaResultInfo.toy_type (group room or not), managerConnect.LiveRoomType and
 * RoomModel.STATUS. Update polls the on-screen keyboard and also triggers a barrage every 200
 * frames. The class also shows the level-up tip, the bankruptcy-protection prompts, and the share
 * and follow actions. Delayed steps run through Invoke with method-name strings, so renaming
 * RewardTip, ShareTip or closeSkillOpenTip breaks them.
 */
using System;
using System.Collections;
using cn.sharesdk.unity3d;
using LitJson;
using Pomelo.DotNetClient;
using SimpleJson;
using UIFrame;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

/// <summary>
/// 房间UI
/// </summary>
public class RoomUI : MonoBehaviour
{
    public OrderNum alteration;
    public Transform fly_BPoint;
    public Transform fly_PPoint;
    public GameObject gemstone;
    public GameObject skillOpenTip;
    /// <summary>
    /// Popups that CloseAllPopups deactivates one by one.
    /// </summary>
    public GameObject[] allPopup;

    /// <summary>
    /// Frame counter for the periodic barrage call in Update.
    /// </summary>
    private int totalbarragetime;

    [HideInInspector] public bool playerLevelUp;
    [HideInInspector] public string playerData;

    /// <summary>
    /// 询问主播信息对话框
    /// </summary>
    UI_DealerInfo broadcaster;

    GameObject followBtn;
    
    private static System.Action ur;

    private void Update()
    {
        // Polls the keyboard that LiveUI opened. Clearing it afterwards ensures one finished entry
        // is sent only once.
        if (LiveUI.keyboard != null && LiveUI.keyboard.done)
        {
            if (LiveUI.keyboard.text != string.Empty)
            {
                BarrageCtr.instance.sendMessage(LiveUI.keyboard.text, 0);
            }
            LiveUI.keyboard = null;
        }
        totalbarragetime++;
        // The counter wraps to 0 once it passes 10004. Because 0 % 200 is 0, the barrage fires at
        // 10000 and again at 0, five frames apart. After that it fires every 200 frames as usual.
        if (totalbarragetime > 10004)
            totalbarragetime = 0;
        if (totalbarragetime%200 == 0)
        {
            BarrageCtr.instance.MonkeyPointBarrage();
        }
    }

    /// <summary>
    /// 关闭所有子弹窗
    /// </summary>
    public void CloseAllPopups()
    {
        for (int i = 0; i < allPopup.Length; i++)
        {
            allPopup[i].SetActive(false);
        }
        //幸运礼卡关闭
        RoomManager.Instance().luckyGiftUI.InitUI();


        //礼物关闭
        RoomManager.Instance().giftUI.STATUS(false);

        //用户消息界面关闭
        RoomManager.Instance().userInfo.STATUS(false);

    }

    /// <summary>
    /// 关闭所有UI界面
    /// </summary>
    public void CloseAllUI()
    {
        // Before hiding anything, the live UI's game button is reset through the group or
        // non-group variant, depending on the room type.
        if (DorteviaResultInfo.Instance().toy_type == TOY_TYPE.GROUP)
        {
            RoomManager.Instance().liveUI.GroupGameLiveBtn();
        }
        else
        {
            RoomManager.Instance().liveUI.GameLiveBtn();
        }

   
        // Each panel is hidden only when its gameObject compares as non-null, using Unity's null
        // check.
        if (RoomManager.Instance().roomSetting.gameObject != null)
        {
            RoomManager.Instance().roomSetting.STATUS(false);
        }
        if (RoomManager.Instance().giftUI.gameObject != null)
        {
            RoomManager.Instance().giftUI.STATUS(false);
        }
        if (RoomManager.Instance().userInfo.gameObject != null)
        {
            RoomManager.Instance().userInfo.STATUS(false);
        }
        if (RoomManager.Instance().betUI.gameObject != null)
        {
            RoomManager.Instance().betUI.STATUS(false);
        }
        if (RoomManager.Instance().toy105UI.gameObject != null)
        {
            RoomManager.Instance().toy105UI.STATUS(false);
        }
        if (RoomManager.Instance().resultUI.gameObject != null)
        {
            RoomManager.Instance().resultUI.STATUS(false);
        }

        if (RoomManager.Instance().rankingUI3.gameObject != null)
        {
            RoomManager.Instance().rankingUI3.STATUS(false);
        }
        
        if (RoomManager.Instance().groupBetUI.gameObject != null)
        {
            RoomManager.Instance().groupBetUI.STATUS(false);
        }
    }

    /// <summary> 
    /// 显示直播UI 
    /// </summary> 
    public void ShowLiveUI()
    {
        // Everything is closed first, so only the panels switched on below end up visible.
        CloseAllUI();
        RoomManager.Instance().liveUI.STATUS(true);
        RoomManager.Instance().liveUI.DealerTitle_Status(true);

        // Group rooms show the player status and keep settings and the slot hidden. Other rooms
        // show settings, show the slot unless the room type is "new", and reset the group status
        // hint to EMPTY.
        if (DorteviaResultInfo.Instance().toy_type == TOY_TYPE.GROUP)
        {
            //显示Live
            RoomManager.Instance().liveUI.InitGroupLiveBtn();
            RoomManager.Instance().liveUI.PlayerStatus(true);
            //关闭设置
            RoomManager.Instance().roomSetting.STATUS(false);
            RoomManager.Instance().slotUI.ShowSlotStatus(false);
            RoomManager.Instance().liveUI.statusTip.STATUS(false);
        }
        else
        {
            //显示Live
            if (managerConnect.LiveRoomType == "new")
            {
                RoomManager.Instance().slotUI.ShowSlotStatus(false);
            }
            else
            {
                RoomManager.Instance().slotUI.ShowSlotStatus(true);

            }
            ShowHint.Instance.reStart();
            
            RoomManager.Instance().liveUI.InitLiveBtn();
            RoomManager.Instance().liveUI.PlayerStatus(false);
            RoomManager.Instance().roomSetting.STATUS(true);
            RoomManager.Instance().liveUI.groupStatusHint.Top(GroupRoomStatusTipUI.GAMESTATUS.EMPTY);
        }
    }

    /// <summary> 
    /// 显示下注UI 
    /// </summary> 
    public void ShowBetUI()
    {
        CloseAllUI();
        RoomManager.Instance().liveUI.statusTip.STATUS(false);
        RoomManager.Instance().liveUI.DealerTitle_Status(true);
        // In group rooms this panel stays hidden, and only the shared steps above apply.
        if (DorteviaResultInfo.Instance().toy_type == TOY_TYPE.GROUP)
        {
            //打开下注
            RoomManager.Instance().betUI.STATUS(false);
        }
        else
        {
            //打开下注
            RoomManager.Instance().betUI.STATUS(true);
        }
    }

    /// <summary> 
    /// 显示机器人UI 
    /// </summary> 
    public void ShowToyUI()
    {
        CloseAllUI();
        RoomManager.Instance().toy105UI.STATUS(true);
        RoomManager.Instance().liveUI.statusTip.STATUS(false);
        RoomManager.Instance().liveUI.PlayerTime_Status(true);
        RoomManager.Instance().liveUI.DealerTitle_Status(false);
    }

    /// <summary> 
    /// 显示结算UI 
    /// </summary> 
    public void ShowResultUI()
    {
        CloseAllUI();
        //关闭Live
        RoomManager.Instance().liveUI.STATUS(false);
        RoomManager.Instance().resultUI.STATUS(true);
        RoomManager.Instance().liveUI.statusTip.STATUS(false);
    }

    public void ShowRankingUI()
    {
        CloseAllUI();
        RoomManager.Instance().rankingUI3.STATUS(true);
        RoomManager.Instance().liveUI.STATUS(true);
        RoomManager.Instance().liveUI.statusTip.STATUS(false);
        RoomManager.Instance().liveUI.DealerTitle_Status(true);
    }

    public void ShowGameHint()
    {
        // No status tip is shown in group rooms or in rooms of type "new". Otherwise BETTING,
        // PLAYER_TURN and BROADCASTER_TURN each pass their own value with true, and any other
        // status hides the tip.
        if (DorteviaResultInfo.Instance().toy_type == TOY_TYPE.GROUP)
        {
            return;
        }
        if (managerConnect.LiveRoomType == "new")
            return;
        if (RoomModel.STATUS == SCENESTATUS.BETTING)
        {
            RoomManager.Instance().liveUI.statusTip.GameStatueTip(true, 70000);
        }
        else if (RoomModel.STATUS == SCENESTATUS.PLAYER_TURN)
        {
            RoomManager.Instance().liveUI.statusTip.GameStatueTip(true, 40000);
        }
        else if (RoomModel.STATUS == SCENESTATUS.BROADCASTER_TURN)
        {
            RoomManager.Instance().liveUI.statusTip.GameStatueTip(true, 15000);
        }
        else
        {
            RoomManager.Instance().liveUI.statusTip.GameStatueTip(false, 0);
        }
    }

    /// <summary>
    /// 同步财富数值
    /// </summary>
    public void SyncUserProperty()
    {
        //显示财富值 魔石
        String val = Tool.toPointMiriade((long) ProfileInfo.Instance().player.wealth);
        // The wealth text is formatted once and shared by the live UI and the gift UI. The gift UI
        // also gets the formatted diamond count.
        RoomManager.Instance().liveUI.InitLiveWealth(val);
        RoomManager.Instance().giftUI.InitWealth(val, Tool.toPointMiriade((long) ProfileInfo.Instance().player.diamond));
    }

    /// <summary>
    /// 玩家升级
    /// </summary>
    public void levelUp(string result)
    {
        try
        {
            // Clears the four text fields first, so a skill of 0, or one outside 2 to 5, leaves
            // the unused fields empty.
            ClearSkillText();
            JsonData jsonObj = JsonMapper.ToObject(result);
            string Level = jsonObj["level"].ToString();
            string Skill = jsonObj["skill"].ToString();

            skillOpenTip.SetActive(true);
            skillOpenTip.transform.Find("Level").GetComponent<Text>().text = "恭喜你已升至 " + Level + " 级";
            // The "Skill" value is a skill id. Only a positive id fills the unlock line, and ids 2
            // to 5 each get their own intro line.
            if (int.Parse(Skill) > 0)
            {
                skillOpenTip.transform.Find("Skill").GetComponent<Text>().text = "已解锁 " + Tool.skillName(int.Parse(Skill)) + " 特权";
                if (int.Parse(Skill) == 2)
                {
                    //冰封
                    skillOpenTip.transform.Find("Intro").GetComponent<Text>().text = "使用双倍特权，游戏结算翻倍哦!";
                }
                else if (int.Parse(Skill) == 3)
                {
                    //零点
                    skillOpenTip.transform.Find("Intro").GetComponent<Text>().text ="使用投降特权，仅扣除一半魔法石!";
                }
                else if (int.Parse(Skill) == 4)
                {
                    //破茧
                    skillOpenTip.transform.Find("Intro").GetComponent<Text>().text = "使用突破特权，110点不算爆掉哦!";
                }
                else if (int.Parse(Skill) == 5)
                {
                    //重生
                    skillOpenTip.transform.Find("Intro").GetComponent<Text>().text =  "使用换牌特权，可置换掉已有卡牌哦!";
                }
                skillOpenTip.transform.Find("Tip").GetComponent<Text>().text = "[具体的使用规则可在任务中心查看]";
            }
            ProfileInfo.Instance().player.level = int.Parse(Level);
            // The tip hides itself three seconds later through the method name
            // "closeSkillOpenTip".
            Invoke("closeSkillOpenTip", 3f);
        }
        catch (Exception ex)
        {
            // Any parse or lookup failure in the JSON is passed to errorHandle together with the
            // raw result.
            AuthRequest.Instance.errorHandle("PlayerLevelUp", result, ex);
        }

    }

    /// <summary>
    /// 清空文本
    /// </summary>
    private void ClearSkillText()
    {
        skillOpenTip.transform.Find("Level").GetComponent<Text>().text = string.Empty;
        skillOpenTip.transform.Find("Skill").GetComponent<Text>().text = string.Empty;
        skillOpenTip.transform.Find("Intro").GetComponent<Text>().text = string.Empty;
        skillOpenTip.transform.Find("Tip").GetComponent<Text>().text = string.Empty;
        
    }
    /// <summary>
    /// 关闭升级提示
    /// </summary>
    private void closeSkillOpenTip()
    {
        skillOpenTip.SetActive(false);
    }

    /// <summary>
    /// 破产保护
    /// </summary>
    public void BustProtectShow()
    {
        // Applies only when wealth is below 40 and protection uses remain. With 2 or more uses
        // left it asks to share to Moments; with exactly 1 it offers the direct claim. For
        // example, wealth 30 and 2 uses gives the share prompt.
        if (ProfileInfo.Instance().player.wealth < 40 && ProfileInfo.Instance().player.config.bust_protect_times > 0)
        {
            //第一次是分享
            if (ProfileInfo.Instance().player.config.bust_protect_times >= 2)
            {
                RoomTip.Instance.ShowHint("分享即可获得100魔法石奖励哦！", "朋友圈", "暂不分享",
                    shareToCircleAndGetWealth, null, true);
            }
            else if (ProfileInfo.Instance().player.config.bust_protect_times == 1)
            {
                RoomTip.Instance.ShowHint("系统送你100魔法石! 领取后,     今日领取机会将会消耗完毕。", "马上领取", "一会再说", SendUserUsedBustProtect, null, true);
            }
        }
    }

    /// <summary>
    /// 分享到微信可以获取财富
    /// </summary>
    private void shareToCircleAndGetWealth()
    {
        //分享到微信
        HttpControl.Instance.OnShareClick(1, "噜噜VR，好看又好玩，快来和我一起吧！", HttpControl.ShareEnum.bust);
    }

    /// <summary>
    /// 破产保护
    /// </summary>
    public void SendUserUsedBustProtect()
    {
        // After the protection call succeeds, the player info is fetched again, and the shop's
        // room money is synced on both success and failure.
        HttpControl.Instance.GetProtect(() =>
        {
            HttpControl.Instance.GetPlayerInfo(RoomManager.Instance().Shop.SyncRoomMoney,
                RoomManager.Instance().Shop.SyncRoomMoney);
        }, null);
    }
    public void Testss()
    {
        HttpControl.Instance.GetPlayerInfo(RoomManager.Instance().Shop.SyncRoomMoney, RoomManager.Instance().Shop.SyncRoomMoney);
    }

    /// <summary>
    /// 解锁微信
    /// </summary>
    public void unlockWeChat()
    {

        // The two handlers are added so ShowHint receives one combined delegate holding both. They
        // are then removed in reverse order, which returns funBtnHandle to its previous value
        // while the hint keeps the delegate it was given.
        RoomTip.Instance.funBtnHandle += showBroadcasterInfo;
        RoomTip.Instance.funBtnHandle += RoomManager.Instance().ui_DealerInfo.UnLockDealerWecht;
        RoomTip.Instance.ShowHint("恭喜你解锁了主播微信，   快去主播个人信息查看吧！", "马上查看", "看会直播", RoomTip.Instance.funBtnHandle, null, true);
        RoomTip.Instance.funBtnHandle -= RoomManager.Instance().ui_DealerInfo.UnLockDealerWecht;
        RoomTip.Instance.funBtnHandle -= showBroadcasterInfo;

    }

    public void showBroadcasterInfo()
    {
        Debug.Log(HomeManager.instance.curContext().ViewType.Name);
        // Pushes the broadcaster context only when that view is not already the current one, so no
        // duplicate copy is stacked.
        if (HomeManager.instance.curContext().ViewType.Name != "BroadcasterView")
        {
            UIFrame.Singleton<ContextManager>.Instance.Push(new BroadcasterRoomContext());
        }
    }
    /// <summary>
    /// 关注
    /// </summary>
    public void Follow()
    {
        broadcaster = transform.Find("BroadcasterView").GetComponent<UI_DealerInfo>();
        broadcaster.OnClickFollowOnHead();
        // After following, the Follow button's local x-scale is animated to 0 over 0.3 s with
        // easeOutBack.
        followBtn = transform.Find("UI_Live/Btn_Dealer/BottomBG/Follow").gameObject;
        Hashtable ht = new Hashtable();
        ht.Add("x", 0);
        ht.Add("islocal", true);
        ht.Add("easetype", iTween.EaseType.easeOutBack);
        ht.Add("time", 0.3f);
        iTween.ScaleTo(followBtn, ht);    
    }

    /// <summary>
    /// 取消游戏
    /// </summary>
    public void cancelGame()
    {
        if (RoomManager.Instance().groupBetUI.isBet)
        {
            RoomManager.Instance().groupBetUI.isBet = false;
        }

        // A cancelled free bet is returned to the matching counter: the watch counter when watch
        // mode is on, otherwise the normal counter.
        if (ProfileInfo.Instance().player.isUsedFreeBet)
        {
            ProfileInfo.Instance().player.isUsedFreeBet = false;
            if (LocalSave.IsWatch)
            {
                ProfileInfo.Instance().player.config.free_watch_bet_times++;
            }
            else
            {
                ProfileInfo.Instance().player.config.free_bet_times++;
            }
            
        }
        ShowLiveUI();
        // The status is set to INIT after ShowLiveUI. Because of this, ShowGameHint below takes
        // its last branch and hides the status tip.
        RoomModel.STATUS = SCENESTATUS.INIT;
        if (DorteviaResultInfo.Instance().toy_type == TOY_TYPE.GROUP)
        {
            RoomManager.Instance().liveUI.groupStatusHint.Top(GroupRoomStatusTipUI.GAMESTATUS.PREPARE);
        }
        else
        {
            // While the slot object is visible, no game hint is shown.
            if (RoomManager.Instance().slotUI.slotObj.activeSelf)
                return;
            ShowGameHint();
        }

    }

    public void ShowHeartTip()
    {
        // A nonzero lucky_stage leads to the reward panel. Zero leads to the share prompt. Either
        // way it appears 3.5 s later, and both are invoked by method name.
        if (ProfileInfo.Instance().player.lucky_stage != 0)
        {
            Invoke("RewardTip", 3.5f);
        }
        else
        {
            Invoke("ShareTip", 3.5f);
        }
    }

    private void RewardTip()
    {
        //幸运领取
        RoomManager.Instance().luckyGiftUI.ShowReward();
    }

    private void ShareTip()
    {
        RoomTip.Instance.ShowHint("恭喜你赠送给了主播爱心，    赶快和朋友分享你的喜悦吧。", "朋友圈", "微信好友", shareToCircle,
            shareToFriend, true);
    }

    private void shareToFriend()
    {
        HttpControl.Instance.OnShareClick(0, "历经艰辛，我终于拯救了美女主播，获得了现金红包，快来一起闯关吧。",
            HttpControl.ShareEnum.heart);
    }

    private void shareToCircle()
    {
        HttpControl.Instance.OnShareClick(1, "历经艰辛，我终于拯救了美女主播，获得了现金红包，快来一起闯关吧。",
            HttpControl.ShareEnum.heart);
    }

    public void clickShareWechatAndroid(int type)
    {
        // Before sharing, checks through ShareSDK that the WeChat client is present. type is
        // passed on unchanged, the same way shareToFriend uses 0 and shareToCircle uses 1.
        if (!HttpControl.Instance.shareSDK.IsClientValid(PlatformType.WeChat))
        {
            RoomTip.Instance.ShowTip("未安装微信", 1f);
            return;
        }
        HttpControl.Instance.OnShareClick(type, "神奇的裸眼VR直播，还有刺激的真人互动游戏，等你来玩！",
            HttpControl.ShareEnum.normal);
    }
}
