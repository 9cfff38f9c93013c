/*
 * Drives the end-of-round results panel in three modes, join, watch and group battle, and shows
 * one background per mode. In join mode SetRankList trims the incoming ranking to 50 rows, and
 * ShowItems instantiates a RankingItem3 per row before filling in the player's own outcome from
 * GameStepsCtrl.currSelfRank, Card.Instance and dealer_value. Watch mode reads dealer_value,
 * watched and resultStatus, which callers set beforehand, and moves card objects from allCardGroup
 * into the dealer and player groups. GroupRank shows the group-battle outcome and schedules a
 * return to the live UI. JoinRestart, WatchRestart and CardsInit undo the shown state before the
 * next round.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Timers;
/// <summary>
/// 初始化单条排名信息
/// </summary>

public class RankingItemInfor3
{
	public int id { get; set; }
	public int type { get; set; }
	public string name { get; set; }
	public string token { get; set; }
	public string bunko { get; set; }
	public int quantity { get; set; }
	public int benifit { get; set; }
	public int skill { get; set; }
	public int rank = 0;
	public int exp { get; set; }
	public int wealth { get; set; }
	public int intimacy { get; set; }

	public int power = 0;
	public int specialCards = 0;
	public int free_bet_times { get; set; }
	public int free_watch_bet_times { get; set; }

	/// <summary>
	/// Strings start empty rather than null, and the numeric properties would default to zero
	/// anyway.
	/// </summary>
	public RankingItemInfor3()
	{
		name = string.Empty;
		token = string.Empty;
		bunko = string.Empty;
		power = 0;
		specialCards = 0;
		quantity = 0;
		benifit = 0;
		skill = 0;
		exp = 0;
		wealth = 0;
		intimacy = 0;
		free_bet_times = 0;
	}
}

/// <summary>
///控制排名信息联动
/// </summary>
public class RankingUI3 : MonoBehaviour
{
	public Deck dealer_value;
	public RoomModel.Bet_player watched;
	public GameObject contentScroll;
	public RankingItem3 user;
	public Text userName;
	public Text mofashi;
	public Text power;
	public Text skill;
	public Text fewPoint;
	public TextureNumber userTN;
	public Text dealer_Name;
	public Text dealer_power;
	public Image resultImage;
	public Sprite[] resultSprites;
	private AudioSource resultAudio;
	public AudioClip[] resultAudios;
	[Header("观战相关")]
	[Space(10)]
	public GameObject join_bg;
	public GameObject watch_bg;
	public GameObject[] watch_dealerSps;
	public GameObject[] watch_playerSps;
	public GameObject[] watch_results;
	public Transform[] cards;
	public Transform allCardGroup;
	public Transform dealerCardGroup;
	public Transform playerCardGroup;
	public Text watch_playerName;
	public Text watch_dealerPoint;
	public Text watch_playerPoint;
	public Text watch_playerSupport;
	public Text watch_playerBenefit;
	public Image watched_playerImage;
	public Image watch_resultImage;
	[HideInInspector]
	public RESULT resultStatus;
	private BarrageNotice gameEndBN = new BarrageNotice();
	[Header("团战相关")]
	[Space(10)]
	public Image groupResultImage;
	public List<RoomModel.Player_rank> rankList = new List<RoomModel.Player_rank>(); //前50排行榜
	public GameObject group_bg;
	public GameObject groupContentScroll;
	int count = 50;
	private void Awake()
	{
		// resultAudio is the AudioSource on this same GameObject, and every result branch plays
		// its clips through it.
		resultAudio = GetComponent<AudioSource>();
	}
	/// <summary>
	/// 铁腕3正常
	/// </summary>
	/// <param name="ranks"></param>
	public void SetRankList(List<RoomModel.Player_rank> ranks)
	{
		//排行榜中只取前50的数据
		if (ranks.Count < count)
		{
			// rankList is appended to, not replaced, so JoinRestart must clear it between rounds
			// or rows pile up. Example: 73 incoming ranks copy indices 0 to 49, and 12 ranks copy
			// all 12.
			for (int i = 0; i < ranks.Count; i++)
			{
				rankList.Add(ranks[i]);
			}
		}
		else
		{
			for (int i = 0; i < count; i++)
			{
				rankList.Add(ranks[i]);
			}
		}
		this.ShowItems(rankList);
	}

	public void ShowItems(List<RoomModel.Player_rank> list)
	{
		try
		{
			foreach (RoomModel.Player_rank playerRank in list)
			{
				RankingItem3 item = Instantiate(user);
				item.ShowInfor(playerRank, contentScroll.transform);
				// ShowInfor reparents the row with SetParent, which keeps world scale, so
				// localScale is reset to one afterwards.
				item.transform.localScale = Vector3.one;
			}
			userName.text = ProfileInfo.Instance().player.username;
			dealer_Name.text = ProfileInfo.Instance().broadcaster.name;
			power.text = Card.Instance.getPDValue().ToString();
			dealer_power.text = dealer_value.value.ToString();
			IEnumManager.Instance.InitGemstone();
			// With no self rank, the result image is hidden and no wealth text or gem animation is
			// set.
			if (GameStepsCtrl.getGameStepsCtrl().currSelfRank != null)
			{
				RoomModel.Player_rank selfRank = GameStepsCtrl.getGameStepsCtrl().currSelfRank;
				userTN.setValue(selfRank.rank);
				resultImage.gameObject.SetActive(true);
				// victory is a server string, and any value other than win, tie or lose hides the
				// result image.
				switch (selfRank.victory)
				{
					case "win":

						// special 0 clears fewPoint, while values other than 0 to 2 leave its
						// previous text.
						if (Card.Instance.player_value.special == 0)
						{
							fewPoint.text = string.Empty;
						}
						else if (Card.Instance.player_value.special == 1)
						{
							fewPoint.text = "玩家获得奇迹";
						}
						else if (Card.Instance.player_value.special == 2)
						{
							fewPoint.text = "玩家获得幸运星";
						}

						resultImage.sprite = resultSprites[0];
						mofashi.color = Color.yellow;
						mofashi.text = "+" + Tool.toPointMiriade((long)selfRank.cost_wealth);
						// Gems animate toward the player for the won amount, and the lose branch
						// sends them toward the broadcaster.
						IEnumManager.Instance.StartGemIEnum(WHO.PLAYER, selfRank.cost_wealth);
						break;
					case "tie":
						if (LocalSave.acceptMusicStatus())
						{
							resultAudio.clip = resultAudios[0];
							resultAudio.Stop();
							resultAudio.Play();
						}
						resultImage.sprite = resultSprites[1];
						mofashi.color = Color.white;
						mofashi.text = Tool.toPointMiriade((long)selfRank.cost_wealth);
						break;
					case "lose":

						// The broadcaster's special, as the player branch tests the player's.
						if (dealer_value.special == 1)
						{
							fewPoint.text = "主播获得奇迹";
						}
						else if (dealer_value.special == 2)
						{
							fewPoint.text = "主播获得幸运星";
						}
						else if (selfRank.skill == 4)
						{
							// With skill 4 a total of 22 is still in range, and equal totals get
							// the privilege message instead of a shortfall. Example: player 20
							// against dealer 22 shows a shortfall of 2.
							if (Card.Instance.getPDValue() > 22)
							{
								fewPoint.text = "爆牌";
							}
							else if (Card.Instance.getPDValue() == dealer_value.value)
							{
								fewPoint.text = "您使用了突破特权";
							}
							else
							{
								fewPoint.text = "比主播小 " + (dealer_value.value - Card.Instance.getPDValue());
							}
						}
						else if (selfRank.skill == 3)
						{
							fewPoint.text = "您使用了投降特权";
						}

						else if (Card.Instance.getPDValue() > 21)
						{
							fewPoint.text = "爆牌";
						}

						else
						{
							fewPoint.text = "比主播小 " + (dealer_value.value - Card.Instance.getPDValue());
						}
						if (LocalSave.acceptMusicStatus())
						{
							resultAudio.clip = resultAudios[1];
							resultAudio.Stop();
							resultAudio.Play();
						}
						resultImage.sprite = resultSprites[2];

						mofashi.color = Color.red;
						mofashi.text = Tool.toPointMiriade((long)selfRank.cost_wealth);
						IEnumManager.Instance.StartGemIEnum(WHO.BROADCASTER, selfRank.cost_wealth);
						break;
					default:
						resultImage.gameObject.SetActive(false);
						break;
				}

			}
			else
			{
				resultImage.gameObject.SetActive(false);
			}
			// The level-up popup is shown once, because its flag and data are cleared straight
			// after.
			RoomManager.Instance().roomUI.BustProtectShow();
			if(RoomManager.Instance().roomUI.playerLevelUp)
			{
				RoomManager.Instance().roomUI.playerLevelUp = false;
				RoomManager.Instance().roomUI.levelUp(RoomManager.Instance().roomUI.playerData);
				RoomManager.Instance().roomUI.playerData = string.Empty;
			}

		}
		catch (Exception e)
		{
			AuthRequest.Instance.errorHandle("ShowItem", "逻辑处理错误", e);
		}
		// This runs after the catch, so the scene returns to INIT even when the display logic
		// throws.
		RoomModel.STATUS = SCENESTATUS.INIT;
	}


	public void JoinRestart()
	{
		// i captures the child count before the loop, and each pass destroys child 0.
		// DestroyImmediate detaches it at once, so the next child becomes index 0. Plain Destroy
		// would leave it in place until the end of the frame, and every pass would hit the same
		// object.
		for (int i = contentScroll.transform.childCount, j = 0; j < i; j++)
		{
			if (contentScroll.transform.GetChild(0).gameObject)
			{
				DestroyImmediate(contentScroll.transform.GetChild(0).gameObject);
			}
		}
		rankList.Clear();
		userName.text = string.Empty;
		power.text = string.Empty;
		mofashi.text = string.Empty;
		fewPoint.text = string.Empty;
		dealer_Name.text = string.Empty;
		dealer_power.text = string.Empty;
		mofashi.color = Color.white;
		userTN.setValue(0);
	}

	/// <summary>
	/// 倒计时结束显示分享
	/// </summary>
	public void ShowShareUI()
	{
		// The first callback, shareToCircle, backs the first button label, and shareToFriend backs
		// the second.
		RoomTip.Instance.ShowHint("向朋友炫耀一下~", "朋友圈", "微信好友", shareToCircle, shareToFriend, true);
	}

	private void shareToFriend()
	{
		// currSelfRank must be non-null here. The message embeds rank and cost_wealth and is sent
		// on channel 0, while shareToCircle uses channel 1.
		string desc = "我在本局游戏中排名第" + GameStepsCtrl.getGameStepsCtrl().currSelfRank.rank + ",赢得了" + GameStepsCtrl.getGameStepsCtrl().currSelfRank.cost_wealth + "魔法石！";
		HttpControl.Instance.OnShareClick(0, desc, HttpControl.ShareEnum.rank);
	}
	private void shareToCircle()
	{
		string desc = "我在本局游戏中排名第" + GameStepsCtrl.getGameStepsCtrl().currSelfRank.rank + ",赢得了" + GameStepsCtrl.getGameStepsCtrl().currSelfRank.cost_wealth + "魔法石！";
		HttpControl.Instance.OnShareClick(1, desc, HttpControl.ShareEnum.rank);
	}

	public void CardsInit()
	{
		// Every card goes back under allCardGroup at unit scale and at the group's position, where
		// FindCard can locate it again.
		for (int i = 0; i < cards.Length; i++)
		{
			cards[i].SetParent(allCardGroup);
			cards[i].localScale = Vector3.one;
			cards[i].position = allCardGroup.position;
		}
	}

	public GameObject FindCard(int point)
	{
		// Cards are found by child name under allCardGroup only. A card already moved to the
		// dealer or player group can't be found again until CardsInit runs. When no child matches,
		// the value is logged and null is returned.
		string s = Tool.numberMapping(point);

		if (allCardGroup.Find(s) != null)
		{
			return allCardGroup.Find(s).gameObject;
		}
		else
		{
			Debug.Log("出现卡牌数值没有对应的卡牌->" + point);
			return null;
		}
	}

	public void SetWatchResult()
	{
		// dealer_value, watched and resultStatus must be set before this call, because watched is
		// used without a null check.
		watch_dealerPoint.text = dealer_value.value.ToString();
		watch_playerPoint.text = watched.player_value.value.ToString();
		watch_playerName.text = watched.username;

		ShowWatchResult(this.resultStatus);
		WatchSpecialResult(dealer_value.special, watch_dealerSps);
		WatchSpecialResult(watched.player_value.special, watch_playerSps);
		WatchSupportResult(LocalSave.getPlayerBetType());
		IEnumManager.Instance.InitGemstone();
		if (GameStepsCtrl.getGameStepsCtrl().currSelfRank != null)
		{
			watch_resultImage.gameObject.SetActive(true);
			// A positive cost_wealth shows a gain and starts gems. A negative one shows a loss, or
			// "0" when skill 1 was used. Exactly zero sets neither, so the benefit text and sprite
			// keep their earlier values while the image is shown.
			if (GameStepsCtrl.getGameStepsCtrl().currSelfRank.cost_wealth > 0)
			{
				watch_playerBenefit.text = "+" + GameStepsCtrl.getGameStepsCtrl().currSelfRank.cost_wealth;
				watch_playerBenefit.color = Color.yellow;
				watch_resultImage.sprite = resultSprites[0];
				IEnumManager.Instance.StartGemIEnum(WHO.PLAYER, GameStepsCtrl.getGameStepsCtrl().currSelfRank.cost_wealth);
			}
			else if (GameStepsCtrl.getGameStepsCtrl().currSelfRank.cost_wealth < 0)
			{
				if (GameStepsCtrl.getGameStepsCtrl().currSelfRank.skill == 1)
				{
					watch_playerBenefit.text = "0";
				}
				else
				{
					watch_playerBenefit.text = GameStepsCtrl.getGameStepsCtrl().currSelfRank.cost_wealth.ToString();
				}
				watch_playerBenefit.color = Color.white;
				watch_resultImage.sprite = resultSprites[2];
			}
		}
		else
		{
			watch_resultImage.gameObject.SetActive(false);
		}

		for (int i = 0; i < dealer_value.platform.Length; i++)
		{
			// Each platform value is multiplied by 5 before the lookup, and values with no
			// matching card are skipped after FindCard logs them.
			GameObject cardObj = FindCard(dealer_value.platform[i] * 5);
			if (cardObj)
			{
				cardObj.transform.SetParent(dealerCardGroup);

			}
		}

		for (int i = 0; i < watched.player_value.platform.Length; i++)
		{
			GameObject cardObj = FindCard(watched.player_value.platform[i] * 5);

			if (cardObj)
			{
				cardObj.transform.SetParent(playerCardGroup);
			}
		}
		RoomManager.Instance().roomUI.BustProtectShow();
		if (RoomManager.Instance().roomUI.playerLevelUp)
		{
			RoomManager.Instance().roomUI.playerLevelUp = false;
			RoomManager.Instance().roomUI.levelUp(RoomManager.Instance().roomUI.playerData);
			RoomManager.Instance().roomUI.playerData = string.Empty;
		}
		RoomModel.STATUS = SCENESTATUS.INIT;
	}



	/// <summary>
	/// special 1 lights obj[0], 2 lights obj[1], and anything else hides both. obj needs at least
	/// two entries.
	/// </summary>
	private void WatchSpecialResult(int special, GameObject[] obj)
	{
		if (special == 1)
		{
			obj[0].SetActive(true);
			obj[1].SetActive(false);
		}
		else if (special == 2)
		{
			obj[0].SetActive(false);
			obj[1].SetActive(true);
		}
		else
		{
			obj[0].SetActive(false);
			obj[1].SetActive(false);
		}
	}

	private void WatchSupportResult(int support)
	{
		// Bet types 3 and 6 mean support for the broadcaster, 4 and 7 a tie, and 2 and 5 the
		// player. Any other value leaves the text unchanged, which after WatchRestart is "-".
		if (support == 3 || support == 6)
		{
			watch_playerSupport.text = "你支持了主播";
		}
		else if (support == 4 || support == 7)
		{
			watch_playerSupport.text = "你坚信平局";
		}
		else if (support == 2 || support == 5)
		{
			watch_playerSupport.text = "你支持了玩家";
		}
	}

	private void ShowWatchResult(int index)
	{
		// A negative or too-large index hides every slot, and otherwise only the slot at index
		// stays active. An index equal to the length matches no slot, so all are hidden as well.
		if (index > watch_results.Length || index < 0)
		{
			for (int i = 0; i < watch_results.Length; i++)
			{
				watch_results[i].SetActive(false);
			}
		}
		else
		{
			for (int j = 0; j < watch_results.Length; j++)
			{
				if (j == index)
				{
					watch_results[j].SetActive(true);
				}
				else
				{
					watch_results[j].SetActive(false);
				}
			}
		}

	}
	private void ShowWatchResult(RESULT result)
	{
		// The slots in watch_results run lose 0, tie 1, win 2, and other RESULT values change
		// nothing.
		switch (result)
		{
			case RESULT.win:
				ShowWatchResult(2);
				break;
			case RESULT.tie:
				ShowWatchResult(1);
				break;
			case RESULT.lose:
				ShowWatchResult(0);
				break;
			default:
				break;
		}
	}

	public void WatchRestart()
	{
		CardsInit();
		watch_playerName.text = "????";
		watch_dealerPoint.text = "0";
		watch_playerPoint.text = "0";
		watch_playerBenefit.text = "0";
		watch_playerSupport.text = "-";

		// watch_playerSps is indexed with the dealer array's counter, so it must be at least as
		// long as watch_dealerSps.
		for (int i = 0; i < watch_dealerSps.Length; i++)
		{
			if (watch_dealerSps[i])
			{
				watch_dealerSps[i].SetActive(false);
			}

			if (watch_playerSps[i])
			{
				watch_playerSps[i].SetActive(false);
			}
		}

		for (int i = 0; i < watch_results.Length; i++)
		{
			if (watch_results[i])
			{
				watch_results[i].SetActive(false);
			}
		}
	}

	public RESULT resultUpdate(string status)
	{
		// "bust" and any unrecognised status, including null, map to lose.
		switch (status)
		{
			case "win":
				return RESULT.win;
			case "lose":
				return RESULT.lose;
			case "tie":
				return RESULT.tie;
			case "bust":
				return RESULT.lose;
			default:
				return RESULT.lose;
		}
	}

	#region 铁腕团战

	/// <summary>
	/// Group 团战结算
	/// </summary>
	/// <param name="selfRank"></param>
	public void GroupRank(RoomModel.Player_rank selfRank)
	{
		try
		{
			IEnumManager.Instance.InitGemstone();
			// A null selfRank only hides groupResultImage, and the level-up popup and the
			// scheduled close still run.
			if (selfRank != null)
			{
				RoomManager.Instance().liveUI.GroupAttendanceUpdate(RoomModel.Instance.roomData.show_count, false);
				// When outed is 0 the status bar shows the ready state for the next inning, or a
				// countdown tip when turns is 1.
				if (selfRank.outed == 0)
				{
					if (RoomModel.Instance.roomData.turns != 1)
					{
						RoomManager.Instance().liveUI.groupStatusHint.ShowWarning(ProfileInfo.Instance().player.player_win);
						RoomManager.Instance().liveUI.groupStatusHint.BetInning(RoomModel.Instance.roomData.scene_turns);
						RoomManager.Instance().liveUI.groupStatusHint.BetTime("准备");
						RoomManager.Instance().liveUI.groupStatusHint.Top(GroupRoomStatusTipUI.GAMESTATUS.START);
					}
					else
					{
						// Seconds left is (end time − local timestamp + RoomModel.difftime) /
						// 1000. Example: end 1,010,000 and now 1,000,000 with difftime 0 gives 10
						// s, and the int cast below truncates 9.8 to 9.
						float countdown = (RoomModel.Instance.roomData.status_end_time - GameStepsCtrl.getGameStepsCtrl().GetTimeStamp() + RoomModel.difftime) / 1000f;
						RoomManager.Instance().liveUI.groupStatusHint.ShowWarning(null);
						Debug.Log(countdown);
						ShowHint.Instance.showTips(1, (int)countdown);
						RoomManager.Instance().liveUI.groupStatusHint.SetSite(RoomModel.Instance.roomData.scene_turns);
					}
				}
				else
				{
					// 玩家已出局 ,玩家门票 大于0 玩家当前Ticket = 0 ,场次不超过3,这些条件满足后 才弹出 门票兑换复活的提示
					if (ProfileInfo.Instance().player.ticket > 0 && ProfileInfo.Instance().player.player_ticket == 0 && RoomModel.Instance.roomData.scene_turns <= 3)
					{
						RoomManager.Instance().liveUI.groupStatusHint.Top(GroupRoomStatusTipUI.GAMESTATUS.LOSE);
						RoomManager.Instance().liveUI.groupStatusHint.StartReviveTime(ProfileInfo.Instance().player.ticket, selfRank.cost_award);
					}
					else
					{
						RoomManager.Instance().liveUI.groupStatusHint.Top(GroupRoomStatusTipUI.GAMESTATUS.END);
						RoomManager.Instance().liveUI.groupStatusHint.EndMoney(selfRank.cost_award);
					}
				}
				groupResultImage.gameObject.SetActive(true);
				// win uses sprite 0 with clip 2, lose uses sprite 2 with clip 1, and any other
				// value uses sprite 1 with clip 0. Clips play only when LocalSave allows music.
				if (selfRank.victory == "win")
				{
					groupResultImage.sprite = resultSprites[0];
					if (LocalSave.acceptMusicStatus())
					{
						resultAudio.clip = resultAudios[2];
						resultAudio.Stop();
						resultAudio.Play();
					}
				}
				else if (selfRank.victory == "lose")
				{
					groupResultImage.sprite = resultSprites[2];
					if (LocalSave.acceptMusicStatus())
					{
						resultAudio.clip = resultAudios[1];
						resultAudio.Stop();
						resultAudio.Play();
					}
				}
				else
				{
					groupResultImage.sprite = resultSprites[1];
					if (LocalSave.acceptMusicStatus())
					{
						resultAudio.clip = resultAudios[0];
						resultAudio.Stop();
						resultAudio.Play();
					}
				}
			}
			else
			{
				groupResultImage.gameObject.SetActive(false);
			}
			if (RoomManager.Instance().roomUI.playerLevelUp)
			{
				RoomManager.Instance().roomUI.playerLevelUp = false;
				RoomManager.Instance().roomUI.levelUp(RoomManager.Instance().roomUI.playerData);
				RoomManager.Instance().roomUI.playerData = string.Empty;
			}
			// InvokeCloseRank is called by name one second later and switches back to the live UI,
			// so renaming that method stops it running.
			Invoke("InvokeCloseRank", 1);
		}
		catch (Exception e)
		{
			AuthRequest.Instance.errorHandle("GroupShowItems", "逻辑处理错误", e);
		}
		RoomModel.STATUS = SCENESTATUS.INIT;
	}

	public void ExitGroupRoom()
	{
		RoomManager.Instance().gameObject.GetComponent<RoomView>().BackCallBack();
	}

	public void ButtonExitGroup()
	{
		// Any pending ExitGroupRoom invocation is cancelled, so it can't fire again after this
		// manual exit.
		CancelInvoke("ExitGroupRoom");
		RoomManager.Instance().gameObject.GetComponent<RoomView>().BackCallBack();
	}
	#endregion

	public void STATUS(bool open)
	{
		gameObject.SetActive(open);
	}

	public void ShowJoinResult()
	{
		// The three result backgrounds exclude each other, and each Show*Result method enables one
		// and disables the other two.
		join_bg.SetActive(true);
		watch_bg.SetActive(false);
		group_bg.SetActive(false);
	}
	public void ShowWatchResult()
	{
		join_bg.SetActive(false);
		watch_bg.SetActive(true);
		group_bg.SetActive(false);
	}
	public void ShowGroupResult()
	{
		join_bg.SetActive(false);
		watch_bg.SetActive(false);
		group_bg.SetActive(true);
	}
	public void InvokeCloseRank()
    {
		RoomManager.Instance().roomUI.ShowLiveUI();
    }
}
