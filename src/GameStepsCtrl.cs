using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Single-player flow: runs each pushed phase (betting, player turn, broadcaster turn, end) on
/// Toy105UI, BetUI, ResultUI and RankingUI3. A phase's countdown is the server's end time less the
/// local clock, corrected by RoomModel.difftime. GroupGameStepsCtrl overrides the phase handlers.
/// </summary>
public class GameStepsCtrl : MonoBehaviour
{
    [HideInInspector] public float betTime;         //下注剩余秒数
    [HideInInspector] public float playerTime;      //玩家回合秒数
    [HideInInspector] public float dealerTime;      //主播回合秒数
    [HideInInspector] public int tipTime;           //免费下注提示倒数
    [HideInInspector] public bool tipNovice;        //倒计时中是否提示免费下注
    [HideInInspector] public bool reEntry;          //是否中途进入房间
    [HideInInspector] public bool betStatus;        //本局是否已下注
    [HideInInspector] public List<RoomModel.Player_rank> currentRankingList = new List<RoomModel.Player_rank>();
    [HideInInspector] public RoomModel.Player_rank currSelfRank;

    //观战对象的结算
    private RoomModel.Player_rank watchedRank;

    private WaitForSeconds countWait = new WaitForSeconds(1f);

    /// <summary>
    /// The flow of the room's current type, picked by RoomManager.ChangeInstance.
    /// </summary>
    public static GameStepsCtrl getGameStepsCtrl()
    {
        return RoomManager.Instance().gameStepsCtrl;
    }

    /// <summary>
    /// Local time in ms, counted like Tool.GetTimeStamp from 1970-01-01 08:00.
    /// </summary>
    public long GetTimeStamp()
    {
        return (long)(DateTime.Now - new DateTime(1970, 1, 1, 8, 0, 0)).TotalMilliseconds;
    }

    /// <summary>
    /// Seconds left in the current status: the server's end time less the server's now (the local
    /// clock less difftime), rounded by GetInt. End 1,000,000, local 990,000 and difftime 500 give
    /// 10.5 s, which rounds to 10.
    /// </summary>
    private float RemainTime()
    {
        return RoomManager.Instance().GetInt((RoomModel.Instance.roomData.status_end_time - GetTimeStamp() + RoomModel.difftime) / 1000f);
    }

    public void RoomStatus(string status)
    {
        switch (status)
        {
            case "betting":
                RoomModel.STATUS = SCENESTATUS.BETTING;
                break;
            case "player_turn":
                RoomModel.STATUS = SCENESTATUS.PLAYER_TURN;
                break;
            case "broadcaster_turn":
                RoomModel.STATUS = SCENESTATUS.BROADCASTER_TURN;
                break;
            default:
                RoomModel.STATUS = SCENESTATUS.INIT;
                break;
        }
    }

    /// <summary>
    /// 开始下注: a new round, so the last round's stake, ranking and re-entry are dropped before the
    /// bet panel opens. count is the stake the server already holds for this player (0 for none).
    /// </summary>
    public void BetStart(SHOW_BET type, int count = 0)
    {
        reEntry = false;
        betStatus = false;
        currSelfRank = null;
        watchedRank = null;
        currentRankingList.Clear();
        BetStatus(type, count);
    }

    public virtual void BetStatus(SHOW_BET type, int count)
    {
        // 不接受游戏: the round runs without this player, who keeps the live view and its hint.
        if (!LocalSave.IsWatch && !LocalSave.acceptGameStatus())
        {
            RoomManager.Instance().roomUI.ShowLiveUI();
            RoomManager.Instance().roomUI.ShowGameHint();
            return;
        }
        RoomManager.Instance().roomUI.ShowBetUI();
        // 重连: the server already holds a stake, which the panel shows as placed.
        if (type == SHOW_BET.INTO && count > 0)
        {
            updataBetStatus(count);
            RoomManager.Instance().betUI.BetReLogin();
            return;
        }
        tipTime = 3;
        if (LocalSave.IsWatch)
        {
            tipNovice = betTime > 7 && ProfileInfo.Instance().player.config.watch_game_new_user > 0;
            // Waits for a player to watch; PlayerBet opens the stakes when one has bet.
            RoomManager.Instance().betUI.watcher = null;
            RoomManager.Instance().betUI.openWatch = true;
            RoomManager.Instance().betUI.WATCH_BET(true);
            RoomManager.Instance().betUI.WATCH_STATUS(BetUI.WS.WATCH);
        }
        else
        {
            // The same condition under which BetUI.Init_Join shows the free-stake prompt.
            tipNovice = betTime > 7 && ProfileInfo.Instance().player.config.free_bet_times > 0;
            RoomManager.Instance().betUI.GetBetsList();
        }
        StartCoroutine("bettingTimeCount");
    }

    //  倒计时  下注结束
    public virtual IEnumerator bettingTimeCount()
    {
        while (betTime > 0)
        {
            RoomManager.Instance().betUI.SetTimeText((int)betTime, tipNovice);
            betTime--;
            yield return countWait;
        }
        // Time is up without a stake: the panel closes and the round goes on without this player.
        if (!RoomManager.Instance().confirmBetting())
        {
            RoomManager.Instance().betUI.click_close();
        }
    }

    public void StopTimeCoroutine()
    {
        StopCoroutine("bettingTimeCount");
    }

    /// <summary>
    /// Sets betTime to the seconds the server still allows for betting.
    /// </summary>
    public void bettingRemainTime()
    {
        betTime = RemainTime();
    }

    /// <summary>
    /// The server's stake for this round: any stake above 0 means the player takes part.
    /// </summary>
    public void updataBetStatus(int player_bet)
    {
        betStatus = player_bet > 0;
    }

    /// <summary>
    /// 进入房间时的状态: rebuilds the phase already running; count is the stake the player holds.
    /// </summary>
    public virtual void ToyStartData(string status, int count)
    {
        RoomStatus(status);
        switch (status)
        {
            case "betting":
                bettingRemainTime();
                BetStart(SHOW_BET.INTO, count);
                break;
            case "player_turn":
                playerTime = RemainTime();
                RoomManager.Instance().toy105UI.gameBegin();
                break;
            case "broadcaster_turn":
                dealerTime = RemainTime();
                RoomManager.Instance().toy105UI.endPlayerDrawCard();
                if (!RoomManager.Instance().confirmBetting())
                {
                    RoomManager.Instance().roomUI.ShowGameHint();
                }
                break;
            default:
                RoomManager.Instance().roomUI.ShowLiveUI();
                break;
        }
    }

    public virtual void ToyGameData(string data, string eventName)
    {
        try
        {
            // While the slot panel is open, phase updates are dropped, as in group rooms.
            if (RoomManager.Instance().slotUI.slotObj.activeSelf)
            {
                return;
            }
            RoomManager.Instance().slotUI.ShowSlotStatus(false);
            JsonData result = JsonMapper.ToObject(data);
            RoomModel.Instance.roomData.status = result["status"].ToString();
            RoomModel.Instance.roomData.status_time = long.Parse(result["status_time"].ToString());
            RoomModel.Instance.roomData.status_end_time = long.Parse(result["status_end_time"].ToString());

            RoomStatus(RoomModel.Instance.roomData.status);

            switch (eventName)
            {
                case "BetStartEvent":
                    //下注阶段
                    bettingRemainTime();
                    break;
                case "GameStartEvent":
                    //玩家回合: the broadcaster's first card comes with it
                    playerTime = RemainTime();
                    RoomManager.Instance().bottomPourCtrl.BFirstCardHandle(result["broadcaster_value"]);
                    break;
                case "PlayerFinishEvent":
                    //主播回合
                    dealerTime = RemainTime();
                    break;
            }
            RoomManager.Instance().toy105UI.gameAction();
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle(eventName, data, e);
        }
    }

    /// <summary>
    /// 一局结束: keeps the broadcaster's hand and the ranking (rank = position in the server's
    /// list); the result plays only for a player who bet this round.
    /// </summary>
    public virtual void ToyGameEnd(string result)
    {
        try
        {
            JsonData _result = JsonMapper.ToObject(result);
            ShowHint.Instance.showTips(-1, 0);
            RoomManager.Instance().rankingUI3.dealer_value = JsonMapper.ToObject<Deck>(_result["broadcaster_value"].ToJson());

            RoomModel.Bet_player watcher = RoomManager.Instance().betUI.watcher;
            JsonData rankArray = _result["player_rank"];
            for (int i = 0; i < rankArray.Count; i++)
            {
                RoomModel.Player_rank p = JsonMapper.ToObject<RoomModel.Player_rank>(rankArray[i].ToJson());
                p.rank = i + 1;
                currentRankingList.Add(p);
                if (p.id == ProfileInfo.Instance().player.id)
                {
                    currSelfRank = p;
                }
                if (watcher != null && p.id == watcher.id)
                {
                    watchedRank = p;
                }
            }
            if (RoomManager.Instance().confirmBetting())
            {
                betStatus = false;
                StartCoroutine(gameEndProcess());
            }
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("updateEndGame", result, e);
        }
    }

    public virtual IEnumerator gameEndProcess()
    {
        // The broadcaster's last card stays on screen before the result.
        yield return new WaitForSeconds(3.5f);

        RoomManager.Instance().toy105UI.IsDealer(false);
        RoomManager.Instance().toy105UI.timeImage[1].fillAmount = 1;
        // 决胜分: the two heads clash, then the player's points and winnings show.
        if (!LocalSave.IsWatch)
        {
            RoomManager.Instance().roomUI.ShowResultUI();
            RoomManager.Instance().resultUI.ResultRestart();
            yield return new WaitForSeconds(0.2f);
            yield return StartCoroutine(RoomManager.Instance().resultUI.HeadBoom());
            RoomManager.Instance().resultUI.Result();
            yield return new WaitForSeconds(2f);
        }

        rankingResult();
    }

    public virtual void rankingResult()
    {
        RoomManager.Instance().roomUI.ShowRankingUI();
        RankingUI3 ranking = RoomManager.Instance().rankingUI3;
        if (LocalSave.IsWatch)
        {
            ranking.ShowWatchResult();
            ranking.WatchRestart();
            ranking.watched = RoomManager.Instance().betUI.watcher;
            ranking.watched.player_value = watchedRank.player_value;
            ranking.resultStatus = ranking.resultUpdate(watchedRank.victory);
            ranking.SetWatchResult();
        }
        else
        {
            ranking.ShowJoinResult();
            ranking.JoinRestart();
            ranking.SetRankList(currentRankingList);
        }
        // The round has settled on the server: the room's balances are read again.
        HttpControl.Instance.GetPlayerInfo(RoomManager.Instance().Shop.SyncRoomMoney, null);
    }
}
