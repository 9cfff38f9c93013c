/*
 * Drives the group room through its phases using server status. ToyStartData restores a phase when
 * the player enters, ToyGameData stores the new status and times on each group event, and
 * ToyGameEnd builds the ranking and starts the end sequence. Each phase length is status_end_time
 * minus the local GetTimeStamp plus RoomModel.difftime, in milliseconds, divided by 1000 and
 * passed through GetInt. A player whose outed is not 0 only gets the WATCH hint. betTime is
 * shared: it is set by the event handlers and counted down by the bettingTimeCount coroutine that
 * BetStatus starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class GroupGameStepsCtrl : GameStepsCtrl {

	private int player_point_all;

	/// <summary>
	/// A single WaitForSeconds is cached and yielded on every tick of the countdown loop.
	/// </summary>
	private WaitForSeconds betWait = new WaitForSeconds(1f);

	private string victory = string.Empty;

	public GroupGameStepsCtrl()
	{

	}

	public override void BetStatus(SHOW_BET type,int count)
	{
		RoomManager.Instance().roomUI.ShowBetUI ();
		StartCoroutine ("bettingTimeCount");
	}
	//  倒计时  下注结束   index
	public override IEnumerator bettingTimeCount()
	{
		ShowHint.Instance.reStart ();

		RoomManager.Instance().liveUI.groupStatusHint.Top (GroupRoomStatusTipUI.GAMESTATUS.START);

		// The auto-bet point is random, from 3 up to but not including the integer betTime. For
		// example, with betTime 10 it lands in 3 to 9.
		int time = UnityEngine.Random.Range (3,(int)betTime);
		Debug.Log (betTime + "___总时间与下注时间___" + time);

		RoomManager.Instance().liveUI.groupStatusHint.BetInning (RoomModel.Instance.roomData.scene_turns);

		while (betTime > 0)
		{
			RoomManager.Instance().liveUI.groupStatusHint.BetTime (((int)betTime).ToString ());

			// The value is shown before it is decremented, so the display reads 10, 9, … 1 and the
			// loop ends at 0. Once betTime is at or below the random point, AutoBet is called on
			// each tick until groupBetUI.isBet becomes true.
			betTime-- ;

			if(betTime <= time && !RoomManager.Instance ().groupBetUI.isBet)
			{
				RoomManager.Instance().groupBetUI.AutoBet ();
			}
			yield return betWait;
		}

		RoomManager.Instance().roomUI.ShowLiveUI();
	}   

	public override void ToyStartData(string status,int count )
	{
		switch(status)
		{
		case "init":
			RoomManager.Instance().roomUI.ShowLiveUI();

			if (ProfileInfo.Instance ().player.outed == 0) {
				//未被踢出去
				float time = (RoomModel.Instance.roomData.group_time - GetTimeStamp () + RoomModel.difftime)/1000f;
				Debug.Log (time);
				ShowHint.Instance.showTips (1, (int)time);

				//倍率奖励
				RoomManager.Instance ().liveUI.groupStatusHint.BonusText (RoomModel.Instance.roomData.awards);
				//房间几局
				RoomManager.Instance ().liveUI.groupStatusHint.SetSite (RoomModel.Instance.roomData.scene_turns);
			} else {
				//被踢去观望模式；
				RoomManager.Instance().liveUI.groupStatusHint.Top (GroupRoomStatusTipUI.GAMESTATUS.WATCH);
			}
			break;
		case "betting":
			if (ProfileInfo.Instance ().player.outed == 0) {
				//未被踢出去
				RoomStatus (RoomModel.Instance.roomData.status);
				betTime = (RoomModel.Instance.roomData.status_end_time - GetTimeStamp()+ RoomModel.difftime)/1000f;
				betTime = RoomManager.Instance().GetInt(betTime);
				BetStart(SHOW_BET.INTO,count);
			} else {
				//被踢去观望模式；
				RoomManager.Instance().liveUI.groupStatusHint.Top (GroupRoomStatusTipUI.GAMESTATUS.WATCH);
			}
			break;
		case "player_turn":
			if (ProfileInfo.Instance ().player.outed == 0) {
				//未被踢出去
				RoomStatus (RoomModel.Instance.roomData.status);
				playerTime = (RoomModel.Instance.roomData.status_end_time - GetTimeStamp()+ RoomModel.difftime)/1000f;
				playerTime = RoomManager.Instance().GetInt(playerTime);
				// reEntry restores the table UI for a player who rejoins partway through a phase.
				if(reEntry)
				{
					RoomManager.Instance().toy105UI.initGameStart();
				}
			} else {
				//被踢去观望模式；
				RoomManager.Instance().liveUI.groupStatusHint.Top (GroupRoomStatusTipUI.GAMESTATUS.WATCH);
			}
			break;
		case "broadcaster_turn":
			if (ProfileInfo.Instance ().player.outed == 0) {
				RoomStatus (RoomModel.Instance.roomData.status);
				dealerTime = (RoomModel.Instance.roomData.status_end_time - GetTimeStamp()+ RoomModel.difftime)/1000f;
				dealerTime = RoomManager.Instance().GetInt(dealerTime);
				if(reEntry)
				{
					RoomManager.Instance().toy105UI.endPlayerDrawCard();
				}

			} else {
				RoomManager.Instance().liveUI.groupStatusHint.Top (GroupRoomStatusTipUI.GAMESTATUS.WATCH);
			}
			break;
		}
	}

	public override void ToyGameData(string data,string eventName)
	{
		try {
			// While the slot object is active the event is dropped before anything is parsed or
			// stored.
			if(RoomManager.Instance().slotUI.slotObj.activeSelf)
			{
				return;
			}
			RoomManager.Instance().slotUI.ShowSlotStatus(false);
			JsonData result = JsonMapper.ToObject(data);
			RoomModel.Instance.roomData.status = result["status"].ToString();
			RoomModel.Instance.roomData.status_time = long.Parse(result["status_time"].ToString());
			RoomModel.Instance.roomData.status_end_time = long.Parse(result["status_end_time"].ToString());

			// 更新房间状态
			RoomStatus(RoomModel.Instance.roomData.status);

			switch(eventName)
			{
			case "GroupBetStartEvent":
				//下注阶段
				betTime = (RoomModel.Instance.roomData.status_end_time - GetTimeStamp()+ RoomModel.difftime)/1000f;
				betTime = RoomManager.Instance().GetInt(betTime);
				break;
			case "GroupGameStartEvent":
				//玩家回合
				playerTime = (RoomModel.Instance.roomData.status_end_time - GetTimeStamp() + RoomModel.difftime)/1000f-3f;
				playerTime = RoomManager.Instance().GetInt(playerTime);
				RoomManager.Instance().bottomPourCtrl.BFirstCardHandle(result["broadcaster_value"]);
				if (ProfileInfo.Instance ().player.outed == 0) {
					//未被踢出去
					RoomManager.Instance().liveUI.PlayerStatus(false);
				}
				break;
			case "GroupPlayerFinishEvent":
				//庄家回合
				dealerTime = (RoomModel.Instance.roomData.status_end_time - GetTimeStamp() + RoomModel.difftime)/1000f;
				dealerTime = RoomManager.Instance().GetInt(dealerTime);
				RoomManager.Instance().liveUI.groupStatusHint.Top (GroupRoomStatusTipUI.GAMESTATUS.EMPTY);
				break;
			default:
				break;
			}
			// gameAction runs after every event, including unrecognised names, once the status has
			// been stored.
			RoomManager.Instance().toy105UI.gameAction();
		} catch (Exception  e) {
			AuthRequest.Instance.errorHandle(eventName, data, e);
		}
	}

	public override void ToyGameEnd(string result)
	{
		// Parsing happens outside the try, so malformed JSON reaches the caller instead of
		// errorHandle.
		JsonData _result = JsonMapper.ToObject(result);
		try
		{
			ShowHint.Instance.showTips (-1, 0);
			RoomManager.Instance().rankingUI3.dealer_value = JsonMapper.ToObject<Deck>(_result["broadcaster_value"].ToJson());

			JsonData rankArray = _result["player_rank"];

			for(int i = 0 ; i < rankArray.Count ; i++)
			{
				RoomModel.Player_rank p = JsonMapper.ToObject<RoomModel.Player_rank>(rankArray[i].ToJson());
				// Ranks follow array order starting at 1, and the entry whose id matches the local
				// player becomes currSelfRank.
				p.rank = i+1;
				currentRankingList.Add (p);
				if(p.id == ProfileInfo.Instance().player.id)
				{
					currSelfRank = p;
				}
			}
			RoomManager.Instance().requestGroupRoomData();
			// The end sequence runs only when confirmBetting returns true, and betStatus is
			// cleared first.
			if(RoomManager.Instance().confirmBetting())
			{
				betStatus = false;
				StartCoroutine(gameEndProcess());
			}
		}catch(Exception e)
		{
			AuthRequest.Instance.errorHandle ("updateEndGame", result, e);
		}
	}


	public override IEnumerator gameEndProcess()
	{
		// The result UI appears after 3.5 seconds. HeadBoom is then awaited to completion, so the
		// ranking shows only after its animation.
		yield return new WaitForSeconds(3.5f);

		RoomManager.Instance ().toy105UI.IsDealer (false);

		RoomManager.Instance().toy105UI.timeImage[1].fillAmount = 1;
		RoomManager.Instance().roomUI.ShowResultUI();

		yield return new WaitForSeconds(0.2f);

		yield return StartCoroutine(RoomManager.Instance().resultUI.HeadBoom());

		rankingResult();

	}

	public override void rankingResult()
	{
		RoomManager.Instance().roomUI.ShowRankingUI();
		RoomManager.Instance().rankingUI3.ShowGroupResult();
		RoomManager.Instance().rankingUI3.GroupRank(currSelfRank);
	}

}
