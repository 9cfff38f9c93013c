/*
 * Handles the player's card draws in group rooms and the server replies that follow them.
 * SkillDraw stores the chosen skill in useSkill and marks the skill UI. Skill 5 sets useSwitch and
 * sends the group draw request at once. Any other skill goes through RequestDraw, which checks the
 * turn, bust state and card count first. The reply handlers parse JSON into Card.Instance and the
 * 105 UI. Any parse failure goes to AuthRequest's errorHandle along with the handler name and the
 * raw data.
 */
using UnityEngine;
using System;
using LitJson;

public class GroupBottomPourCtrl: BottomPourCtrl
{
	public GroupBottomPourCtrl()
	{
	}

	public override void SkillDraw(int skill)
	{
		useSkill = skill;

		RoomManager.Instance().toy105UI.skill.SET_STATUS(true, null);

		if (skill == 5)
		{
			useSwitch = true;
			GameRequest.Instance.groupDrawCard(useSkill);
		}
		else
		{
			RequestDraw();
		}
	}

	public override void RequestDraw()
	{
		if (RoomModel.STATUS == SCENESTATUS.PLAYER_TURN)
		{
			if(!Card.Instance.getPlayerBusted())
			{
				// At five or more player cards the draw is refused before DrawCardInterval runs,
				// so no request goes out. For example, a count of 5 shows the tip and returns.
				if (Card.Instance.getPCCount() >= 5) {
					RoomTip.Instance.ShowTip("不能再抽了", 3f);
					return;
				}
				this.DrawCardInterval();
				GameRequest.Instance.groupDrawCard(useSkill);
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

		public override void PFirstCardHandle(string data)
		{
			try {
				JsonData result = JsonMapper.ToObject(data);

				int player_bet = int.Parse(result["player_bet"].ToString());

				Card.Instance.player_value = JsonMapper.ToObject<Deck>(result["player_value"].ToJson());

				GameStepsCtrl.getGameStepsCtrl().updataBetStatus(player_bet);
			} catch (Exception  e) {
				AuthRequest.Instance.errorHandle("PFirstCardHandle", data, e);
			}
		}

		public override void PlayerCardHandle (string data)
		{
			try {
				JsonData result = JsonMapper.ToObject (data);

				Card.Instance.player_value = JsonMapper.ToObject<Deck> (result ["player_value"].ToJson ());
				RoomManager.Instance ().toy105UI.PlayerDraw (Card.Instance.getPCValue ());
				RoomManager.Instance ().toy105UI.specialCardsEff (Card.Instance.player_value.special, true);
				if (Card.Instance.getPDValue () > 21) {
					// A value over 21, for example 22, calls WaitUserBoomOpen 2 seconds later, so
					// the drawn card and its effects appear first.
					Invoke ("WaitUserBoomOpen", 2f);
				}
			} catch (Exception e) {
				AuthRequest.Instance.errorHandle ("PlayerCardHandle", data, e);
			}
		}


		public override void GameRankData(string data)
		{
			try{
				JsonData result = JsonMapper.ToObject(data);
				RoomManager.Instance().toy105UI.game_rank = JsonMapper.ToObject<RoomModel.Game_rank[]>(result["game_rank"].ToJson());
				RoomManager.Instance().toy105UI.GameRank();

				//同步nameplate分数
				IEnumManager.Instance.SyncPointPlayerHead();
			}catch(Exception e)
			{
				// The rank UI is reset before the error is reported, so a bad payload leaves an
				// initial rank display rather than a half-filled one.
				RoomManager.Instance().toy105UI.InitRank();
				AuthRequest.Instance.errorHandle ("GameRankData", data, e);
			}
		}

}
