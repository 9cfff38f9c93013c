/*
 * Adapts the Toy105UI game screen for group rooms. It adds a spin to the inherited finish tween
 * settings, runs the start sequence, handles the finish button, reacts to the room status in
 * gameAction and fills the group ranking rows. showStartProcess either restores the cards on
 * re-entry or waits for the deal animation, then opens the player's stage, starts the timers and
 * shows the draw controls.
 */
using UnityEngine;
using System.Collections;

public class GroupToy105 : Toy105UI
{
    void Start()
    {
        // Adds to argsFinish a two-turn spin about the y axis over 0.2 seconds with linear easing.
        argsFinish.Add("rotation", new Vector3(0f, 720f, 0f));
        argsFinish.Add("time", 0.2d);
        argsFinish.Add("easeType", iTween.EaseType.linear);
    }

    void Update()
    {

    }

    //*****游戏开始
    public override IEnumerator showStartProcess()
    {
        btnUserFinish.SetActive(false);
        RoomManager.Instance().liveUI.groupStatusHint.Top(GroupRoomStatusTipUI.GAMESTATUS.EMPTY);
        // On re-entry the cards are restored at once; otherwise the coroutine waits until
        // StartDeal has dealt the first player and broadcaster values.
        if (GameStepsCtrl.getGameStepsCtrl().reEntry)
        {
            RstoreTheCard();
        } else
        {
            yield return StartCoroutine(StartDeal(Card.Instance.getPOValue(0), Card.Instance.getBOValue(0)));
        }


        OpenStage(WHO.PLAYER);
        ShowHint.Instance.showTips(2, 0);
        SetCardAnim(true, 5f, true);

        drawCard.SetActive(true);
        btnUserFinish.SetActive(true);
        timeEff.SetActive(true);

        yield return new WaitForSeconds(1);
        PlayerElapse();
        EffectElapse();

        IsPlayer(true);

        BarrageCtr.instance.MonkeyPointBarrage();
    }

    public override void ClickFinishBtn()
    {
        btnUserShade.SetActive(true);
        btnUserFinish.SetActive(false);
        skill.SET_STATUS(true);
        drawCard.SetActive(false);

        gameTeach.STATUS(false);
        ShowHint.Instance.ClickFinish();
    }

    /// <summary>
    /// 玩家游戏脚本//*****游戏开始
    /// </summary>
    public override void gameAction()
    {
        switch (RoomModel.STATUS)
        {
            case SCENESTATUS.INIT:
                RoomManager.Instance().roomUI.ShowLiveUI();
                break;
            case SCENESTATUS.BETTING:
                GameStepsCtrl.getGameStepsCtrl().BetStart(SHOW_BET.INSIDE, 0);
                break;
            case SCENESTATUS.PLAYER_TURN:
                //***玩家点确认押注
                gameBegin();
                break;
            case SCENESTATUS.BROADCASTER_TURN:
                //*******第二次洗牌完成结束
                endPlayerDrawCard();
                break;
            default:
                break;
        }
    }

    public override void GameRank()
    {
        // size is the smaller of the two lengths, so rank data beyond the rows is ignored. Rows
        // from game_rank.Length on are reset, so with 3 ranks and 5 rows, rows 3 and 4 are reset.
        int size;
        if (game_rank.Length > pointRank.Length)
        {
            size = pointRank.Length;
        } else
        {
            size = game_rank.Length;
        }
        for (int i = 0; i < size; i++)
        {
            pointRank[i].SetGroupRank(game_rank[i]);
        }
        for (int i = game_rank.Length; i < pointRank.Length; i++)
        {
            pointRank[i].InitGroupRank();
        }
    }
    public override void InitRank()
    {
        for (int i = 0; i < pointRank.Length; i++)
        {
            pointRank[i].InitGroupRank();
        }

    }
}
