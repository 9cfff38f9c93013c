/*
 * Drives a betting panel with two modes, chosen by LocalSave.IsWatch: join (join_* objects,
 * JoinBetList, rJoinBetModel) and watch (watch_* objects, watchBetList, rWatchBetModel).
 * GetBetsList loads or reuses the bet tiers, then InitBetUI resets the selection and builds the
 * active mode's panel. AddListener labels the multiplier toggles and wires them to OnValueChanged.
 * click_Bet and SetBetChoose pick a tier after checking wealth and free-bet counts, and
 * click_queRen then stamps multiplier, amount and type onto currentBet and sends it.
 * betSureSucceed or betSureFailed handle the reply. All of these share currentBet, mul, cost and
 * mulCost, which MultipleReset clears.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using System.Collections.Generic;
using System;
using Pomelo.DotNetClient;

public class BetUI : MonoBehaviour
{
    /// <summary>
    /// Unmultiplied wealth of the chosen tier, set only by MultipleReset(string); 0 means no tier
    /// is priced yet.
    /// </summary>
    private double cost = 0; // 下注额
    /// <summary>
    /// Always mul times cost; click_queRen sends this as bet_amount.
    /// </summary>
    private double mulCost = 0;//下注额承 倍数 
    /// <summary>
    /// Starts at 1 and MultipleReset() puts it back to 1; toggle callbacks and DefultMultiple set
    /// other values.
    /// </summary>
    private int mul = 1;//倍数
    /// <summary>
    /// Holds an element of rWatchBetModel or rJoinBetModel. BetModel can be set to null, so it is a
    /// reference type, and the bet_multiple, bet_amount and bet_type writes in click_queRen land on
    /// that shared model entry.
    /// </summary>
    private BetModel currentBet;//当前投注信息
    //参战相关
    [Space(20), Header("参战相关")]    
    public Text join_timeText;//参战下注时间
    public GameObject join_timeBG;//参战横幅
    /// <summary>
    /// Matched to join_toggles by index in AddListener, so it needs an entry for every toggle that
    /// gets a multiplier.
    /// </summary>
    public Text[] join_togNames;//参战开关名字
    public Toggle[] join_toggles;//倍数
    public GameObject join_BetUI;//参战下注界面
    public GameObject join_waitForBet;//等待下注
    public GameObject join_alreadyBet;//已经下注
    public GameObject join_teachBet;//参战下注提示
    public GameObject join_teachYes;//已下注提示
    //观战相关
    [Space(20), Header("观战相关")]
    public Text watch_timeText;//观战下注时间
    /// <summary>
    /// Slot 0 shows type 3 bets, slot 1 type 4 and slot 2 type 2 (see click_queRen); all slots
    /// revert to the default label when a tier is reset.
    /// </summary>
    public Text[] watch_betNum;//观战下注     点击支持
    /// <summary>
    /// Filled by Watch_SetAllBet at fixed slots 0 to 2, so it needs at least three entries.
    /// </summary>
    public Text[] watch_betAllNum;//观战下注总额
    public Text[] watch_togNames;//观战开关名字
    public Toggle[] watch_toggles;//倍数
    public GameObject watch_BetUI;//观战下注界面
    public GameObject watch_waitForBet;//等待下注
    public GameObject watch_alreadyBet;//已下支持
    public GameObject watch_waitForWatch;//等待观战
    public GameObject watch_teachBet;//观战下注提示
    public GameObject watch_teachYes;//已守护提示 

    //观战数据
    public List<BetInfo> JoinBetList = new List<BetInfo>();    
    /// <summary>
    /// Entries line up by index with DorteviaResultInfo rWatchBetModel; JoinBetList likewise with
    /// rJoinBetModel, so both lists must not be longer than those arrays.
    /// </summary>
    public List<BetInfo> watchBetList = new List<BetInfo>();


    /// <summary>
    /// ShowWatchAciton reads this: with a player_value the watch panel opens in BET state,
    /// otherwise in WATCH state.
    /// </summary>
    public RoomModel.Bet_player watcher;
    /// <summary>
    /// Cleared by betSureSucceed, BetReLogin and ShowWatchAciton; nothing in this class sets it
    /// true.
    /// </summary>
    [HideInInspector]
    public bool openWatch;    //是否已经打开观战界面
    /// <summary>
    /// 初始化玩家下注信息和按钮状态
    /// </summary>
    public void InitCurrBet()
    {
        // Drops only the selected tier; cost, mul, toggles and tier highlights stay as they are,
        // which MultipleReset() handles.
        currentBet = null; 
    }
    #region 清理

    /// <summary>
    /// 打开 是否已经进入并打开买乒乓函数
    /// </summary>
    /// <param name="open">true 显示 false 隐藏</param>
    public void STATUS(bool open)
    {
        // Turns the whole GameObject on or off, so both child panels follow it regardless of their
        // own active flags.
        gameObject.SetActive(open);
    }

    #endregion
    

    #region 界面选择状态

    /// <summary>
    /// 显示参战下注界面
    /// </summary>
    public void ShowJoinBets()
    {
        join_BetUI.SetActive(true);
    }

    /// <summary>
    /// 打开 是否打开参战下注界面
    /// </summary>
    /// <param name="open">true 显示 false 隐藏</param>
    public void JOIN_BET(bool open)
    {
        join_BetUI.SetActive(open);
    }

    /// <summary>
    /// 打开 是否打开观战下注界面
    /// </summary>
    /// <param name="open">true 显示 false 隐藏</param>
    public void WATCH_BET(bool open)
    {
        watch_BetUI.SetActive(open);
    }
    /// <summary>
    /// 参战界面状态
    /// </summary>
    /// <param name="finish">true  已下注 false 等待下注</param>
    public void JOIN_STATUS(bool finish)
    {
        // Exactly one of the two join status objects is shown.
        join_waitForBet.SetActive(!finish);
        join_alreadyBet.SetActive(finish);
    }
    
    /// <summary>
    /// Picks which single watch status object WATCH_STATUS shows.
    /// </summary>
    public enum WS
    {
        BET,/*等待下注*/
        WATCH,/*等待观战*/
        ALREADY,/*已经下注*/
    }
    private void Bet(bool status)
    {
        // Skips SetActive when the object is already in the requested state, so repeated
        // WATCH_STATUS calls cost nothing.
        if (watch_waitForBet.activeSelf == status)
            return;
        watch_waitForBet.SetActive(status);
    }
    private void Watch(bool status)
    {
        if (watch_waitForWatch.activeSelf == status)
            return;
        watch_waitForWatch.SetActive(status);
    }
    private void Already(bool status)
    {
        if (watch_alreadyBet.activeSelf == status)
            return;
        watch_alreadyBet.SetActive(status);
    }
    /// <summary>
    /// 观战界面按钮状态
    /// </summary>
    /// <param name="watch_status">WS.BET= 等待下注,WS.WATCH = 等待观战,WS.ALREADY = 已经下注</param>
    public void WATCH_STATUS(WS watch_status)
    {
        // Each case turns one object on and the other two off; any other value leaves all three as
        // they were.
        switch (watch_status)
        {
            case WS.BET:
                Bet(true);
                Watch(false);
                Already(false);
                break;
            case WS.WATCH:
                Bet(false);
                Watch(true);
                Already(false);
                break;
            case WS.ALREADY:
                Bet(false);
                Watch(false);
                Already(true);
                break;
        }
    }
    #endregion
    /// <summary>
    /// 设置当前默认倍数
    /// </summary>
    /// <param name="mul"></param>
    /// <param name="muls"></param>
    public void DefultMultiple(int mul, int[] muls)
    {
        // Each loop visits min(muls.Length, toggle count) entries, and only a toggle whose muls
        // entry equals mul is turned on. Example: mul 2, muls {1,2,5}, four toggles: toggles 0 and
        // 2 go off, 1 goes on, toggle 3 is untouched. If mul is not in muls, every visited toggle
        // goes off and this.mul keeps its old value. Setting isOn fires onValueChanged when the
        // value changes, so any attached listeners run here.
        if (muls.Length > join_toggles.Length)
        {
            for (int i = 0; i < join_toggles.Length; i++)
            {
                if (mul == muls[i])
                {
                    join_toggles[i].isOn = true;
                    this.mul = mul;
                }
                else
                    join_toggles[i].isOn = false;
            }
        }
        else
        {
            for (int i = 0; i < muls.Length; i++)
            {
                if (mul == muls[i])
                {
                    join_toggles[i].isOn = true;
                    this.mul = mul;
                }
                else
                    join_toggles[i].isOn = false;
            }
        }
        // Same pass for the watch toggles; it stores the same mul again.
        if (muls.Length > watch_toggles.Length)
        {
            for (int i = 0; i < watch_toggles.Length; i++)
            {
                if (mul == muls[i])
                {
                    watch_toggles[i].isOn = true;
                    this.mul = mul;
                }
                else
                    watch_toggles[i].isOn = false;
            }
        }
        else
        {
            for (int i = 0; i < muls.Length; i++)
            {
                if (mul == muls[i])
                {
                    watch_toggles[i].isOn = true;
                    this.mul = mul;
                }
                else
                    watch_toggles[i].isOn = false;
            }
        }
    }
    #region 倍数选择
    /// <summary>
    /// Does nothing while rBetMultiple is null. The default multiplier is applied before the
    /// listeners are rewired. Example: muls {1,2,5,10} with three join toggles gives labels x1, x2,
    /// x5 and skips 10; with five toggles it labels four and hides the fifth.
    /// </summary>
    public void AddListener()
    {
        int[] muls = DorteviaResultInfo.Instance().rBetMultiple;
        if (muls == null)
            return;
        DefultMultiple(DorteviaResultInfo.Instance().rBetDefaultMul, muls);
        if (muls.Length > join_toggles.Length)
        {
            for (int i = 0; i < join_toggles.Length; i++)
            {
                // Copies made per iteration so that each lambda keeps its own multiplier instead
                // of the shared loop variable.
                int index = i;
                int multiple = muls[index];
                if (!join_toggles[index].gameObject.activeSelf)
                    join_toggles[index].gameObject.SetActive(true);
                join_togNames[index].text = "x" + muls[index];
                // Clears runtime listeners first, so repeated AddListener calls do not stack
                // handlers; listeners set in the inspector are not removed by this call.
                join_toggles[index].onValueChanged.RemoveAllListeners();
                join_toggles[index].onValueChanged.AddListener((isOn) => { OnValueChanged(isOn, multiple); });
            }
        }
        else
        {
            for (int i = 0; i < muls.Length; i++)
            {
                int index = i;
                int multiple = muls[index];
                if (!join_toggles[index].gameObject.activeSelf)
                    join_toggles[index].gameObject.SetActive(true);
                join_togNames[index].text = "x" + muls[index];
                join_toggles[index].onValueChanged.RemoveAllListeners();
                join_toggles[index].onValueChanged.AddListener((isOn) => { OnValueChanged(isOn, multiple); });
            }
            // Toggles with no matching multiplier are hidden so no stale label remains visible.
            for (int i = muls.Length; i < join_toggles.Length; i++)
            {
                int index = i;
                if (join_toggles[index].gameObject.activeSelf)
                    join_toggles[index].gameObject.SetActive(false);
            }
        }
        // Watch toggles route to the same OnValueChanged, so both toggle sets drive the single mul
        // field.
        if (muls.Length > watch_toggles.Length)
        {
            for (int i = 0; i < watch_toggles.Length; i++)
            {
                int index = i;
                int multiple = muls[index];
                if (!watch_toggles[index].gameObject.activeSelf)
                    watch_toggles[index].gameObject.SetActive(true);
                watch_togNames[index].text = "x" + muls[index];
                watch_toggles[index].onValueChanged.RemoveAllListeners();
                watch_toggles[index].onValueChanged.AddListener((isOn) => { OnValueChanged(isOn, multiple); });
            }
        }
        else
        {
            for (int i = 0; i < muls.Length; i++)
            {
                int index = i;
                int multiple = muls[index];
                if (!watch_toggles[index].gameObject.activeSelf)
                    watch_toggles[index].gameObject.SetActive(true);
                watch_togNames[index].text = "x" + muls[index];
                watch_toggles[index].onValueChanged.RemoveAllListeners();
                watch_toggles[index].onValueChanged.AddListener((isOn) => { OnValueChanged(isOn, multiple); });
            }
            for (int i = muls.Length; i < watch_toggles.Length; i++)
            {
                int index = i;
                if (watch_toggles[index].gameObject.activeSelf)
                    watch_toggles[index].gameObject.SetActive(false);
            }
        }
    }
    //调用LocalSave.IsWatch
    public void OnValueChanged(bool isOn, int multiple)
    {        
        // Only a toggle turning on is handled; the matching off event does nothing.
        if (isOn)
        {
            mul = multiple;
            // Applies only while a tier is selected. Example: wealth 100, tier 30, mul 5 gives 150
            // > 100, so the selection is dropped, toggles reset to the first multiplier and the
            // recharge hint shows. currentBet is nulled before MultipleReset, so if switching
            // toggle 0 on re-enters this method it takes the price-refresh branch.
            if (currentBet != null && mul * currentBet.wealth > ProfileInfo.Instance().player.wealth)
            {
                if (LocalSave.IsWatch)
                {
                    for (int i = 0; i < watchBetList.Count; i++)
                    {
                        watchBetList[i].SELECT_STATUS(false);
                    }
                }
                else
                {
                    for (int i = 0; i < JoinBetList.Count; i++)
                    {
                        JoinBetList[i].SELECT_STATUS(false);
                    }
                }
                currentBet = null;
                MultipleReset();
                RoomManager.Instance().ShowRechargeHint();
                return;
            }
            else
            {
                if (LocalSave.IsWatch)
                {
                    for (int i = 0; i < watchBetList.Count; i++)
                    {
                        // Reprices every tier by index for the new multiplier. Example: mul 3,
                        // tier wealth 20 gives "60". Prohibit state is not recomputed here.
                        watchBetList[i].SET_PRICE( (mul * DorteviaResultInfo.Instance().rWatchBetModel[i].wealth).ToString() );
                    }
                }
                else
                {
                    for (int i = 0; i < JoinBetList.Count; i++)
                    {
                        JoinBetList[i].SET_PRICE( (mul * DorteviaResultInfo.Instance().rJoinBetModel[i].wealth).ToString() );
                    }
                }
            }
            // cost stays 0 until a tier is chosen, so mulCost is 0 too; the overflow branch
            // returns before this line because MultipleReset already zeroed both.
            mulCost = mul * cost;
        }
    }
    /// <summary>
    /// showIndex gets isOn and every other toggle gets the opposite; (true, 0) leaves only the
    /// first toggle on.
    /// </summary>
    private void WatchToggles_IsOn(bool isOn, int showIndex)
    {
        for (int i = 0; i < watch_toggles.Length; i++)
        {
            if (i == showIndex)
                watch_toggles[i].isOn = isOn;
            else
                watch_toggles[i].isOn = !isOn;
        }
    }
    /// <summary>
    /// Sets interactable on every watch toggle alike.
    /// </summary>
    private void WatchToggles_Able(bool interactable)
    {
        for (int i = 0; i < watch_toggles.Length; i++)
        {
            watch_toggles[i].interactable = interactable;
        }
    }
    private void WatchToggles_Able(bool interactable, int showIndex)
    {
        for (int i = 0; i < watch_toggles.Length; i++)
        {
            if (i == showIndex)
                watch_toggles[i].interactable = interactable;
            else
                watch_toggles[i].interactable = !interactable;
        }
    }
    /// <summary>
    /// Join counterpart of WatchToggles_IsOn, with the same rule.
    /// </summary>
    private void JoinToggles_IsOn(bool isOn, int showIndex)
    {
        for (int i = 0; i < join_toggles.Length; i++)
        {
            if (i == showIndex)
                join_toggles[i].isOn = isOn;
            else
                join_toggles[i].isOn = !isOn;
        }
    }
    private void JoinToggles_Able(bool interactable)
    {
        for (int i = 0; i < join_toggles.Length; i++)
        {
            join_toggles[i].interactable = interactable;
        }
    }
    private void JoinToggles_Able(bool interactable, int showIndex)
    {
        for (int i = 0; i < join_toggles.Length; i++)
        {
            if (i == showIndex)
                join_toggles[i].interactable = interactable;
            else
                join_toggles[i].interactable = !interactable;
        }
    }
    #endregion

    #region 获取列表下注信息
    /// <summary>
    /// 获取列表下注信息
    /// </summary>
    public void GetBetsList()
    {
        // Uses the cached tier list when HasBetsList reports one; otherwise it requests it over
        // HTTP. Both paths end in SuccessHandle, and only the request path can reach FailHandle.
        if (!DorteviaResultInfo.Instance().HasBetsList())
            HttpControl.Instance.GetBetsList(SuccessHandle, FailHandle);
        else
            SuccessHandle();
    }
    /// <summary>
    /// 获取成功
    /// </summary>
    void SuccessHandle()
    {
        // The panel is rebuilt before the rank list is initialised.
        InitBetUI();
        RoomManager.Instance().toy105UI.InitRank();
    }
    /// <summary>
    /// 获取失败
    /// </summary>
    void FailHandle()
    {
        //获取失败,返回直播界面,状态恢复初始
        RoomManager.Instance().roomUI.ShowLiveUI();
        // Leaves the panels as they are and only returns to the live view with STATUS set to INIT.
        RoomModel.STATUS = SCENESTATUS.INIT;
    }
    private void InitBetUI()
    {
        // Clears the selection and the player bet display before the mode-specific init, so no
        // earlier round's tier survives.
        currentBet = null;
        RoomManager.Instance().playerBet.InitPlayerBet();
        if (LocalSave.IsWatch)
            Init_Watch();
        else
            Init_Join();
    }
    #endregion
    #region 显示下注界面
    /// <summary>
    /// 初始化参战
    /// </summary>
    private void Init_Join()
    {
        Debug.Log("打开参战");
        // Re-runs SetBetChoose in init mode for every tier, which refreshes the free badge on tier
        // 0, the price mul times wealth, and whether each tier is prohibited.
        JoinToggles_Able(true);
        join_timeBG.SetActive(true);

        for (int i = 0; i < JoinBetList.Count; i++)
        {
            SetBetChoose(i, false, true);
        }
        //新人确定下注
        if (ProfileInfo.Instance().player.config.free_bet_times > 0)
        {
            if (GameStepsCtrl.getGameStepsCtrl().betTime <= 7)
            {
                click_close();
            }
            else
            {
                RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, "恭喜您获得一次免费参战机会！", "立即参战", new Action(ShowJoinAciton), 60);
            }
            Debug.Log("参战引导");
        }
        else
        {
            ShowJoinAciton();
            Debug.Log ("打开物体");
        }

        // The teaching hint follows game_config.new_user; the already-bet hint always starts
        // hidden.
        if (DorteviaResultInfo.Instance().playerInfo.game_config.new_user > 0)
        {
            join_teachBet.SetActive(true);
        }
        else 
        {
            join_teachBet.SetActive(false);
        }
        join_teachYes.SetActive(false);
    }
    /// <summary>
    /// 初始化观战
    /// </summary>
    private void Init_Watch()
    {
        // Resets each side's label and total before any tier is re-initialised.
        for (int i = 0; i < watch_betNum.Length; i++)
        {
            watch_betNum[i].text = "点击支持";
        }
        Watch_InitAllBet();
        WatchToggles_Able(true);
        for (int i = 0; i < watchBetList.Count; i++)
        {
            SetBetChoose(i, false, true);
        }
        WATCH_STATUS(WS.BET);
        watch_timeText.gameObject.SetActive(true);
        //新人确定下注
        if (ProfileInfo.Instance().player.config.watch_game_new_user > 0)
        {
            if (GameStepsCtrl.getGameStepsCtrl().betTime <= 7)
            {
                click_close();
            }
            else
            {
                RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, "恭喜您获得一次免费守护机会！", "立即守护", new Action(ShowWatchAciton), 60);
            }            
            // The teaching hint is switched on even when the panel was just closed for lack of
            // time.
            watch_teachBet.SetActive(true);
        }
        else
        {
            WATCH_BET(true);
            watch_teachBet.SetActive(false);
        }
        watch_teachYes.SetActive(false);
    }
    void Watch_SetBet()        
    {
        for (int i = 0; i < watch_betNum.Length; i++)
        {
            watch_betNum[i].text = "点击支持";
        }
    }
    /// <summary>
    /// The slot at index gets content and every other slot shows the default label; an index
    /// outside the array resets all slots.
    /// </summary>
    void Watch_SetBet(int index,string content)
    {
        for (int i = 0; i < watch_betNum.Length; i++)
        {
            if (i == index)
                watch_betNum[i].text = content;
            else
                watch_betNum[i].text = "点击支持";
        }
    }
    void Watch_InitAllBet()
    {
        for (int i = 0; i < watch_betAllNum.Length; i++)
        {
            watch_betAllNum[i].text = "0";
        }
    }
    public void Watch_SetAllBet(RoomModel.Bet_watch support)
    {
        // Fixed slot order (0 broadcaster, 1 tie, 2 player) matches click_queRen, where type 3
        // writes slot 0, type 4 slot 1 and type 2 slot 2.
        watch_betAllNum[0].text = support.broadcaster.ToString();
        watch_betAllNum[1].text = support.tie.ToString();
        watch_betAllNum[2].text = support.player.ToString();
    }
    #endregion

    #region 选择下注额

    /// <summary>
    /// 选择下注金额
    /// </summary>
    /// <param name="index">从1开始的下注额序号</param>
    public void click_Bet(int index)
    {
        // No selection changes once RoomManager reports a confirmed bet. index arrives 1-based, so
        // click_Bet(2) selects list entry 1 and model entry 1. An index with no matching entry
        // deselects every tier and leaves currentBet unchanged.
        if (RoomManager.Instance().confirmBetting())
        {
            RoomTip.Instance.ShowTip("已经下注了", 2f);
            return;
        }
        index--;
        if (LocalSave.IsWatch)
        {
            for (int i = 0; i < watchBetList.Count; i++)
            {
                if (i == index)
                {
                    // currentBet is set before SetBetChoose because the chosen branch there reads
                    // currentBet.wealth; a prohibited tier yields null and SetBetChoose returns
                    // before using it.
                    currentBet = watchBetList[i].PROHIBIT_STATUS() ? null : DorteviaResultInfo.Instance().rWatchBetModel[index];
                    SetBetChoose(i, true, false);
                }
                else
                    SetBetChoose(i, false, false);
            }
        }
        else
        {
            for (int i = 0; i < JoinBetList.Count; i++)
            {
                if (i == index)
                {
                    currentBet = JoinBetList[i].PROHIBIT_STATUS() ? null : DorteviaResultInfo.Instance().rJoinBetModel[index];
                    SetBetChoose(i, true, false);
                }
                else
                    SetBetChoose(i, false, false);
            }
        }
    }

    /// <summary>
    /// 选中下注金额
    /// </summary>
    /// <param name="index">下注额序号</param>
    /// <param name="isChoose">是否选中</param>
    /// <param name="init">是否初始化</param>
    public void SetBetChoose(int index, bool isChoose, bool init = false)
    {
        // Any exception, such as an index past either list or model array, is caught and reported
        // through errorHandle instead of propagating to the UI event.
        try
        {
            BetInfo info;
            BetModel model;
            if (LocalSave.IsWatch)
            {
                info = watchBetList[index];
                model = DorteviaResultInfo.Instance().rWatchBetModel[index];
            }
            else
            {
                info = JoinBetList[index];
                model = DorteviaResultInfo.Instance().rJoinBetModel[index];
            }
            if (info != null)
            {
                // Init mode: tier 0 shows the free badge when the active mode's free count is
                // positive. Every tier is reset to white, priced at mul times wealth, and given
                // its prohibit state from the affordability check.
                if (init)
                {
                    //第一档显示免费状态
                    if (index == 0)
                    {
                        if (LocalSave.IsWatch)
                        {
                            if (ProfileInfo.Instance().player.config.free_watch_bet_times > 0)
                                info.FREE_STATUS(true);
                            else
                                info.FREE_STATUS(false);
                        }
                        else if (ProfileInfo.Instance().player.config.free_bet_times > 0)
                            info.FREE_STATUS(true);
                        else
                            info.FREE_STATUS(false);
                    }
                    info.SET_COLOR(Color.white);
                    info.SET_PRICE((mul * model.wealth).ToString());
                    MultipleReset(model.wealth.ToString(), info);
                }
                // Prohibited tiers stop here and are neither selected nor deselected.
                if (info.PROHIBIT_STATUS())
                    return;
                if (isChoose)
                {
                    // A tier costing more than the wealth is still allowed when it is tier 0 and a
                    // free bet remains. Example: wealth 0, one free bet, tier 0 passes; tier 1
                    // drops the selection, resets and shows the recharge hint.
                    if (mul * currentBet.wealth > ProfileInfo.Instance().player.wealth)
                    {
                        if (LocalSave.IsWatch)
                        {
                            if (ProfileInfo.Instance().player.config.free_watch_bet_times < 1 || currentBet.wealth != DorteviaResultInfo.Instance().rWatchBetModel[0].wealth)
                            {
                                currentBet = null;
                                MultipleReset();
                                RoomManager.Instance().ShowRechargeHint();
                                return;
                            }
                        }
                        else if (ProfileInfo.Instance().player.config.free_bet_times < 1 || currentBet.wealth != DorteviaResultInfo.Instance().rJoinBetModel[0].wealth)
                        {
                            currentBet = null;
                            MultipleReset();
                            RoomManager.Instance().ShowRechargeHint();
                            return;
                        }
                    }
                    // Sets cost and mulCost and, for the free tier, locks the multiplier toggles
                    // before the tier is highlighted.
                    MultipleReset(currentBet.wealth.ToString());
                    info.SELECT_STATUS(true);
                    info.SET_COLOR(Color.yellow);
                }
                else
                {
                    info.SELECT_STATUS(false);
                    info.SET_COLOR(Color.white);
                }
            }
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("SetBetChoose", "选择下注额出错", e);
        }
    }

    #endregion

    #region 多倍下注

    /// <summary>
    /// 重置下注金额和倍数
    /// </summary>
    public void MultipleReset()
    {
        // Zeros the amounts, forces the first toggle on, re-enables the toggles and clears the
        // active mode's labels and selections. mul is set last, so it ends at 1 even if switching
        // toggle 0 ran OnValueChanged with another multiplier.
        cost = 0;
        mulCost = 0;
        if (LocalSave.IsWatch)
        {
            WatchToggles_IsOn(true, 0);
            WatchToggles_Able(true);
            for (int i = 0; i < watch_betNum.Length; i++)
            {
                watch_betNum[i].text = "点击支持";
            }
            for (int i = 0; i < watchBetList.Count; i++)
            {
                watchBetList[i].SELECT_STATUS(false);
            }
        }
        else
        {
            JoinToggles_IsOn(true, 0);
            JoinToggles_Able(true);
            for (int i = 0; i < JoinBetList.Count; i++)
            {
                JoinBetList[i].SELECT_STATUS(false);
            }
        }
        mul = 1;
    }

    /// <summary>
    /// 指定下注金额,免费下注时锁定倍数
    /// </summary>
    /// <param name="money"></param>
    private void MultipleReset(string money)
    {
        // money is a wealth value as a string. Example: mul 3, money "20" gives cost 20 and
        // mulCost 60. When money equals tier 0's wealth string and a free bet remains, the first
        // toggle is forced on and all toggles are disabled; if that toggle changes, its listener
        // recomputes mul and mulCost.
        cost = double.Parse(money);
        mulCost = mul * double.Parse(money);
        if (LocalSave.IsWatch)
        {
            if (money == DorteviaResultInfo.Instance().rWatchBetModel[0].wealth.ToString() && ProfileInfo.Instance().player.config.free_watch_bet_times > 0)
            {
                WatchToggles_IsOn(true, 0);
                WatchToggles_Able(false);
            }
            else
                WatchToggles_Able(true);
        }
        else if (money == DorteviaResultInfo.Instance().rJoinBetModel[0].wealth.ToString() && ProfileInfo.Instance().player.config.free_bet_times > 0)
        {
            JoinToggles_IsOn(true, 0);
            JoinToggles_Able(false);
        }
        else
            JoinToggles_Able(true);
    }

    /// <summary>
    /// 根据余额设置下注额是否可选
    /// </summary>
    /// <param name="money"></param>
    /// <param name="betInfo"></param>
    private void MultipleReset(string money, BetInfo betInfo)
    {
        // Compares the unmultiplied tier wealth with the player's wealth. Example: wealth 50 with
        // tiers 10 and 100: 10 stays enabled, 100 is deselected and prohibited unless it is tier 0
        // and a free bet remains.
        if (double.Parse(money) <= ProfileInfo.Instance().player.wealth)
        {
            betInfo.PROHIBIT_STATUS(false);
        }
        else if (LocalSave.IsWatch)
        {
            if (money == DorteviaResultInfo.Instance().rWatchBetModel[0].wealth.ToString() && ProfileInfo.Instance().player.config.free_watch_bet_times > 0)
                betInfo.PROHIBIT_STATUS(false);
            else
            {
                betInfo.SELECT_STATUS(false);
                betInfo.PROHIBIT_STATUS(true);
            }
        }
        else if (money == DorteviaResultInfo.Instance().rJoinBetModel[0].wealth.ToString() && ProfileInfo.Instance().player.config.free_bet_times > 0)
        {
            betInfo.PROHIBIT_STATUS(false);
        }
        else
        {
            betInfo.SELECT_STATUS(false);
            betInfo.PROHIBIT_STATUS(true);
        }
    }
    #endregion

    #region 下注

    /// <summary>
    /// 点击确认按钮下注
    /// </summary>
    /// <param name="type">观战:type = 2,3,4</param>
    public void click_queRen(int type)
    {
        try
        {
            // Nothing is sent until a tier is chosen; the multiplier and multiplied amount are
            // then written onto the shared model.
            if (currentBet == null)
            {
                RoomTip.Instance.ShowTip("请选择下注金额。", 3f);
                return;
            }
            currentBet.bet_multiple = mul;
            currentBet.bet_amount = mulCost.ToString();
            if (LocalSave.IsWatch)
            {
                // Watch type 2 writes slot 2, type 3 slot 0 and type 4 slot 1. Any other type
                // resets the slots and shows an error tip.
                if (type == 2)
                {
                    currentBet.bet_type = 2;
                    // The cast to int drops any fractional part before formatting.
                    Watch_SetBet(2, Tool.toPointMiriade((int)mulCost));
                }
                else if (type == 3)
                {
                    currentBet.bet_type = 3;
                    Watch_SetBet(0, Tool.toPointMiriade((int)mulCost));
                }
                else if (type == 4)
                {
                    currentBet.bet_type = 4;
                    Watch_SetBet(1, Tool.toPointMiriade((int)mulCost));
                }
                else
                {
                    Watch_SetBet();
                    RoomTip.Instance.ShowTip("下注类型错误。", 3f);
                }
                //免费支持
                if (currentBet.bet_amount == DorteviaResultInfo.Instance().rWatchBetModel[0].wealth.ToString() && ProfileInfo.Instance().player.config.free_watch_bet_times > 0)
                {
                    ProfileInfo.Instance().player.isUsedFreeBet = true;
                    if (currentBet.bet_type == 3)
                        currentBet.bet_type = 6;
                    else if (currentBet.bet_type == 4)
                        currentBet.bet_type = 7;
                    else if (currentBet.bet_type == 2)
                        currentBet.bet_type = 5;
                }
                // The final type is saved locally; BetReLogin later restores it from the profile
                // instead.
                LocalSave.setPlayerBetType(currentBet.bet_type);
                WATCH_STATUS(WS.ALREADY);
                watch_timeText.gameObject.SetActive(false);
            }
            else
            {
                // Join bets are shown as the player's bet immediately. Type 1 marks a free bet and
                // 0 a paid one, and isUsedFreeBet is reset to false for paid bets.
                RoomManager.Instance().playerBet.UpdateMyBet(mulCost.ToString());
                if (currentBet.bet_amount == DorteviaResultInfo.Instance().rJoinBetModel[0].wealth.ToString() && ProfileInfo.Instance().player.config.free_bet_times > 0)
                {
                    ProfileInfo.Instance().player.isUsedFreeBet = true;
                    currentBet.bet_type = 1;
                }
                else
                {
                    ProfileInfo.Instance().player.isUsedFreeBet = false;
                    currentBet.bet_type = 0;
                }
                JOIN_STATUS(true);//更新按钮状态
                join_timeBG.SetActive(false);
            }
            // The panel has already switched to its placed state; the request itself is sent only
            // when LiveRoomType is not "new".
            if (managerConnect.LiveRoomType != "new")
                GameRequest.Instance.requestBetting(currentBet);
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("click_queRen", "确认下注出错", e);
        }
    }

    /// <summary>
    /// 收到服务器确认投注
    /// </summary>
    public void betSureSucceed()
    {
        // Join mode reads the remaining time and stops the countdown. A free bet lowers the count
        // that the next SetBetChoose and MultipleReset checks read.
        if (!LocalSave.IsWatch)
        {
            GameStepsCtrl.getGameStepsCtrl().bettingRemainTime();
            GameStepsCtrl.getGameStepsCtrl().StopTimeCoroutine();
            if (ProfileInfo.Instance().player.isUsedFreeBet)
                ProfileInfo.Instance().player.config.free_bet_times--;
        }
        else if (ProfileInfo.Instance().player.isUsedFreeBet)
            ProfileInfo.Instance().player.config.free_watch_bet_times--;
        openWatch = false;
    }

    /// <summary>
    /// 投注失败，解锁重新下注
    /// </summary>
    public void betSureFailed()
    {
        // Clears the selection, zeros the shown bet and re-inits every tier of the active list so
        // prohibit and free states follow the current wealth. The status objects set by
        // click_queRen are left as they are.
        currentBet = null;
        MultipleReset();
        RoomManager.Instance().playerBet.UpdateMyBet("0");
        int count;
        if (LocalSave.IsWatch)
            count = watchBetList.Count;
        else
            count = JoinBetList.Count;
        for (int i = 0; i < count; i++)
        {
            SetBetChoose(i, false, true);
        }
    }

    /// <summary>
    /// 投注过程中用户重连
    /// </summary>
    public void BetReLogin()
    {
        // Rebuilds the placed-bet state from server data after a reconnect: the countdown is
        // stopped and the active panel is shown as already bet.
        openWatch = false;
        GameStepsCtrl.getGameStepsCtrl().tipNovice = false;
        GameStepsCtrl.getGameStepsCtrl().bettingRemainTime();
        GameStepsCtrl.getGameStepsCtrl().StopTimeCoroutine();
        if (LocalSave.IsWatch)
        {
            WATCH_BET(true);
            WATCH_STATUS(WS.ALREADY);
            watch_timeText.gameObject.SetActive(false);
            LocalSave.setPlayerBetType(ProfileInfo.Instance().player.player_bet_type);
        }
        else
        {
            JOIN_BET(true);
            JOIN_STATUS(true);//更新按钮状态
            join_timeBG.SetActive(false);

            //更新头彩
            RoomModel.Bet_rank[] ranks = RoomModel.Instance.roomData.bet_rank;
            RoomManager.Instance().playerBet.UpdateMyBet(ProfileInfo.Instance().player.player_bet.ToString());
            RoomManager.Instance().playerBet.UpdateAllBet(RoomModel.Instance.roomData.broadcaster_bet.ToString());
            // Fills at most three rank rows; with fewer ranks the remaining rows keep their text.
            // topThreeBet and topThreeName need three entries.
            for (int i = 0; i < 3; i++)
            {
                if (i < ranks.Length)
                {
                    RoomManager.Instance().playerBet.topThreeBet[i].text = ranks[i].player_bet.ToString();
                    RoomManager.Instance().playerBet.topThreeName[i].text = ranks[i].username;
                }
            }
        }
    }
    #endregion

    #region 按钮操作

    /// <summary>
    /// 跳转至充值界面
    /// </summary>
     public void click_ShowRecharge(int index)
     {
         // Even when click_Bet returns early because a bet is confirmed, the reset and recharge
         // hint still run.
         click_Bet(index);
         MultipleReset();
         RoomManager.Instance().ShowRechargeHint();
     }
    #endregion

    #region 点击下注按钮之后关闭下注界面

    /// <summary>
    /// 点击下注按钮之后关闭下注界面
    /// </summary>
    public void click_close()
    {
        // Hides only the active mode's panel and hints, then returns to the live view with STATUS
        // set to INIT.
        if (LocalSave.IsWatch)
        {
            WATCH_BET(false);
            watch_teachBet.SetActive(false);
            watch_teachYes.SetActive(false);
        }
        else
        {
            JOIN_BET(false);
            join_teachBet.SetActive(false);
            join_teachYes.SetActive(false);
        }
        Debug.Log("关闭");
        RoomManager.Instance().roomUI.ShowLiveUI();
        RoomModel.STATUS = SCENESTATUS.INIT;
    }
    #endregion



    #region 设置当前倒计时
    /// <summary>
    /// 设置当前倒计时
    /// </summary>
    /// <param name="num"></param>
    public void SetTimeText(int num,bool tip)
    {
        // Shows the countdown as "Ns" in the active mode's timer.
        if(LocalSave.IsWatch)
            watch_timeText.text = num + "s";
        else
            join_timeText.text = num + "s";

        if (tip)
        {
            //判断是否要进入下注界面
            if (num >7 || num<=7 && GameStepsCtrl.getGameStepsCtrl().tipTime<3)
            {
                if (LocalSave.IsWatch)
                {
                    ShowWatchFree();
                }
                else
                {
                    ShowJoinFree();
                }
            }
            else 
            {
                GameStepsCtrl.getGameStepsCtrl().tipNovice = false;
                TipUtilty.CloseTips();
                click_close();
            }
        }
    }
    /// <summary>
    /// 显示守护页面的免费提示
    /// </summary>
    public void ShowWatchFree()
    {
        // When tipTime reaches 0 the tip closes and the panel opens. Otherwise the tip shows
        // tipTime and then decrements it, so tipTime 3 displays 3 and leaves 2.
        if (GameStepsCtrl.getGameStepsCtrl().tipTime == 0)
        {
            TipUtilty.CloseTips();
            ShowWatchAciton();
        }
        else
        {
            RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, "恭喜您获得一次免费守护机会！" + GameStepsCtrl.getGameStepsCtrl().tipTime-- + "秒", "立即守护", new Action(ShowWatchAciton), 60);
        }
    }
    /// <summary>
    /// 显示参战页面的免费提示
    /// </summary>
    public void ShowJoinFree()
    {
        // Join counterpart of ShowWatchFree, with the same tipTime countdown.
        if (GameStepsCtrl.getGameStepsCtrl().tipTime == 0)
        {
            TipUtilty.CloseTips();
            ShowJoinAciton();
        }
        else
        {
            RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, "恭喜您获得一次免费参战机会！" + GameStepsCtrl.getGameStepsCtrl().tipTime-- + "秒", "立即参战", new Action(ShowJoinAciton), 60);
        }
    }
    /// <summary>
    /// 显示守护界面
    /// </summary>
    void ShowWatchAciton()
    {
        GameStepsCtrl.getGameStepsCtrl().tipNovice = false;
        // Reads watcher and openWatch through RoomManager's betUI rather than this instance.
        if (RoomManager.Instance().betUI.watcher != null && RoomManager.Instance().betUI.watcher.player_value != null)
        {
            RoomManager.Instance().betUI.openWatch = false;
            WATCH_BET(true);
            WATCH_STATUS(WS.BET);
        }
        else
        {
            WATCH_BET(true);
            WATCH_STATUS(WS.WATCH);
        }
    }
    /// <summary>
    /// 显示参战界面
    /// </summary>
    void ShowJoinAciton()
    {
        // Opens the join panel in its waiting-for-bet state.
        GameStepsCtrl.getGameStepsCtrl().tipNovice = false;
        JOIN_BET(true);
        JOIN_STATUS(false);
    }
    #endregion
}
