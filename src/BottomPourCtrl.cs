using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Single-player draw controller: draws go through GameRequest.drawCard and each server reply
/// replaces the hand in Card, which Toy105UI then shows. GroupBottomPourCtrl overrides the draws.
/// </summary>
public class BottomPourCtrl : MonoBehaviour
{
    /// <summary>
    /// Skill of the next draw: 2 双倍, 3 投降, 4 突破, 5 换牌; 0 for a plain draw.
    /// </summary>
    [HideInInspector]
    public int useSkill;
    /// <summary>
    /// Set by the switch skill, so the reply replaces a card instead of adding one.
    /// </summary>
    [HideInInspector]
    public bool useSwitch;
    /// <summary>
    /// Covers the draw button while a drawn card is still flying in.
    /// </summary>
    public GameObject drawShade;

    public virtual void SkillDraw(int skill)
    {
        useSkill = skill;

        RoomManager.Instance().toy105UI.skill.SET_STATUS(true, null);

        if (skill == 5)
        {
            useSwitch = true;
            GameRequest.Instance.drawCard(useSkill);
        }
        else
        {
            RequestDraw();
        }
    }

    public virtual void RequestDraw()
    {
        if (RoomModel.STATUS == SCENESTATUS.PLAYER_TURN)
        {
            if (!Card.Instance.getPlayerBusted())
            {
                // 最多五张牌
                if (Card.Instance.getPCCount() >= 5)
                {
                    RoomTip.Instance.ShowTip("不能再抽了", 3f);
                    return;
                }
                this.DrawCardInterval();
                GameRequest.Instance.drawCard(useSkill);
            }
            else
            {
                RoomTip.Instance.ShowTip("已经爆掉了", 3f);
            }
        }
        else
        {
            RoomTip.Instance.ShowTip("不在玩家回合", 3f);
        }
    }

    /// <summary>
    /// 抽牌间隔: the draw button stays covered for the two seconds a draw animates.
    /// </summary>
    public void DrawCardInterval()
    {
        drawShade.SetActive(true);
        CancelInvoke("CloseDrawShade");
        Invoke("CloseDrawShade", 2f);
    }

    void CloseDrawShade()
    {
        drawShade.SetActive(false);
    }

    /// <summary>
    /// 下注成功: the reply holds the stake, the balance left and the first card.
    /// </summary>
    public virtual void PFirstCardHandle(string data)
    {
        try
        {
            JsonData result = JsonMapper.ToObject(data);

            int player_bet = int.Parse(result["player_bet"].ToString());
            ProfileInfo.Instance().player.player_bet = player_bet;
            ProfileInfo.Instance().player.wealth = double.Parse(result["wealth"].ToString());
            Card.Instance.player_value = JsonMapper.ToObject<Deck>(result["player_value"].ToJson());
            RoomManager.Instance().roomUI.SyncUserProperty();

            GameStepsCtrl.getGameStepsCtrl().updataBetStatus(player_bet);
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("PFirstCardHandle", data, e);
        }
    }

    /// <summary>
    /// 主播首牌, pushed with the start of the player's turn.
    /// </summary>
    public void BFirstCardHandle(JsonData broadcaster_value)
    {
        Card.Instance.broadcaster_value = JsonMapper.ToObject<Deck>(broadcaster_value.ToJson());
    }

    public virtual void PlayerCardHandle(string data)
    {
        try
        {
            JsonData result = JsonMapper.ToObject(data);
            Card.Instance.player_value = JsonMapper.ToObject<Deck>(result["player_value"].ToJson());
            RoomManager.Instance().toy105UI.PlayerDraw(Card.Instance.getPCValue());
            RoomManager.Instance().toy105UI.HeadZoom(Round.USER, Card.Instance.getPDValue());
            RoomManager.Instance().toy105UI.specialCardsEff(Card.Instance.player_value.special, true);
            // The bust view opens once the drawn card has landed.
            if (Card.Instance.getPlayerBusted())
            {
                Invoke("WaitUserBoomOpen", 2f);
            }
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("PlayerCardHandle", data, e);
        }
    }

    /// <summary>
    /// 换牌: the server replaced one of the player's cards, so the hands are laid out again from
    /// Card.
    /// </summary>
    public void SwitchCardData(string data)
    {
        try
        {
            useSwitch = false;
            JsonData result = JsonMapper.ToObject(data);
            Card.Instance.player_value = JsonMapper.ToObject<Deck>(result["player_value"].ToJson());
            RoomManager.Instance().toy105UI.RstoreTheCard();
            RoomManager.Instance().toy105UI.HeadZoom(Round.USER, Card.Instance.getPDValue());
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("SwitchCardData", data, e);
        }
    }

    /// <summary>
    /// 爆牌: the player's turn is over.
    /// </summary>
    public void WaitUserBoomOpen()
    {
        RoomManager.Instance().toy105UI.ReceiveFinish(1);
    }

    /// <summary>
    /// 本局点数排行, pushed while players draw.
    /// </summary>
    public virtual void GameRankData(string data)
    {
        DorteviaResultInfo.Instance().GameRankData(data, RoomManager.Instance().toy105UI.GameRank);
    }
}
