/*
 * Live-room screen controller holding the labels, buttons, head images and panels for a broadcast.
 * Preset methods set button interactability and panel visibility for the normal live, group live,
 * in-game, group in-game and closed states. They go through per-button status methods that skip
 * unchanged values. Init methods put placeholder names, values and heads in place; the Set methods
 * later fill them from ProfileInfo. Group attendance changes show a floating loss count that
 * tweens upward and is hidden and repositioned 1.5s later, with each new drop restarting that
 * timer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LiveUI : MonoBehaviour
{
    public Text liveMagic;
    public Text attendance;
    public Text[] broadcasterNames;

    public Text broadcasterHeart;

    public Text broadcasterWealth;

    public Sprite initHead;

    [HideInInspector]
    public Sprite playerHead;
    [HideInInspector]
    public Sprite broadcasterHead;

    public Image playerImage;
    public Image broadcasterImage;

    public Image[] playerHeads;
    public Image[] broadcasterHeads;

    public RoomStatusTipUI statusTip;

    public LiveLucky lucky_entry;

    public Button chatBtn, giftBtn, shareBtn, recordBtn, playerBtn, dealerBtn;

    public GameObject numShow, gameShow, groupShow, palyerTime, follow;

    public InputField barrage_Win;

    /// <summary>
    /// Static, so the keyboard opened by SetSelfBarrageActive is shared by every instance.
    /// </summary>
    public static TouchScreenKeyboard keyboard;

    //group
    [Space(20)]
    public Text groupAttendance;
    public Text groupLoseAttendance;

    public GameObject players;

    public GroupRoomStatusTipUI groupStatusHint;

    public void STATUS(bool open)
    {
        gameObject.SetActive(open);
    }
    /// <summary>
    /// Each button status method returns early when the button already matches, so repeated presets
    /// leave unchanged buttons untouched.
    /// </summary>
    public void ChatBtn_Status(bool interactable)
    {
        if (chatBtn.interactable == interactable)
        {
            return;
        }
        chatBtn.interactable = interactable;
    }
    public void GiftBtn_Status(bool interactable)
    {
        if (giftBtn.interactable == interactable)
        {
            return;
        }
        giftBtn.interactable = interactable;
    }
    public void ShareBtn_Status(bool interactable)
    {
        if (shareBtn.interactable == interactable)
        {
            return;
        }
        shareBtn.interactable = interactable;
    }
    public void RecordBtn_Status(bool interactable)
    {
        if (recordBtn.interactable == interactable)
        {
            return;
        }
        recordBtn.interactable = interactable;
    }
    /// <summary>
    /// Unlike the other status methods, this one has no early return; the lucky entry's button is
    /// set directly every time.
    /// </summary>
    public void HeartBtn_Status(bool interactable)
    {
        lucky_entry.LuckyBtn_Status(interactable);
    }
    public void PlayerBtn_Status(bool interactable)
    {
        if (playerBtn.interactable == interactable)
        {
            return;
        }
        playerBtn.interactable = interactable;
    }
    public void DealerBtn_Status(bool interactable)
    {
        if (dealerBtn.interactable == interactable)
        {
            return;
        }
        dealerBtn.interactable = interactable;
    }

    public void PlayerTime_Status(bool active)
    {
        if (palyerTime.activeSelf == active)
        {
            return;
        }
        palyerTime.SetActive(active);
    }
    /// <summary>
    /// Toggles whether the dealer button's GameObject is active, independent of its interactable
    /// flag set by DealerBtn_Status.
    /// </summary>
    public void DealerTitle_Status(bool active)
    {
        if (dealerBtn.gameObject.activeSelf == active)
        {
            return;
        }
        dealerBtn.gameObject.SetActive(active);
    }
    public void NumShow_Status(bool active)
    {
        if (numShow.activeSelf == active)
        {
            return;
        }
        numShow.SetActive(active);
    }

    /// <summary>
    /// The game and group panels are exclusive: exactly one is active after this call.
    /// </summary>
    public void GameOrGroup(bool game)
    {
        gameShow.SetActive(game);
        groupShow.SetActive(!game);
    }
    public void InitLiveBtn()
    {
        GameOrGroup(true);
        NumShow_Status(true);
        ChatBtn_Status(true);
        GiftBtn_Status(true);
        ShareBtn_Status(true);
        RecordBtn_Status(true);
        PlayerBtn_Status(true);
        DealerBtn_Status(true);
        PlayerTime_Status(false);

        // Only the room type "new" disables the heart button; any other value enables it.
        if (managerConnect.LiveRoomType == "new")
        {
            HeartBtn_Status(false);
        }
        else
        {
            HeartBtn_Status(true);
        }
    }
    public void InitGroupLiveBtn()
    {
        GameOrGroup(false);
        NumShow_Status(false);
        ChatBtn_Status(true);
        GiftBtn_Status(true);
        ShareBtn_Status(false);
        RecordBtn_Status(false);
        HeartBtn_Status(false);
        PlayerBtn_Status(false);
        DealerBtn_Status(true);
        PlayerTime_Status(false);
    }
    /// <summary>
    /// Chat, record and the number panel keep whatever state they had before.
    /// </summary>
    public void GameLiveBtn()
    {
        PlayerTime_Status(false);
        GiftBtn_Status(false);
        ShareBtn_Status(false);
        PlayerBtn_Status(false);
        DealerBtn_Status(false);
        if (managerConnect.LiveRoomType == "new")
        {
            HeartBtn_Status(false);
        }
        else
        {
            HeartBtn_Status(true);
        }
    }
    /// <summary>
    /// Gift stays enabled while most other buttons are disabled; chat and the player timer are left
    /// as they were.
    /// </summary>
    public void GroupGameLiveBtn()
    {
        GiftBtn_Status(true);
        ShareBtn_Status(false);
        RecordBtn_Status(false);
        HeartBtn_Status(false);
        PlayerBtn_Status(false);
        DealerBtn_Status(false);
    }
    /// <summary>
    /// Turns off every button and the player timer but leaves panel visibility unchanged.
    /// </summary>
    public void CloseLiveBtn()
    {
        ChatBtn_Status(false);
        GiftBtn_Status(false);
        ShareBtn_Status(false);
        RecordBtn_Status(false);
        HeartBtn_Status(false);
        PlayerBtn_Status(false);
        DealerBtn_Status(false);
        PlayerTime_Status(false);
    }
    void Awake()
    {
        // The barrage input starts hidden.
        barrage_Win.gameObject.SetActive(false);
    }

    public void SendWantTalk()
    {
        // The text is read before the field is cleared, then sent with 0 as the second argument.
        string sendContent = barrage_Win.text;
        barrage_Win.text = string.Empty;
        BarrageCtr.instance.sendMessage(sendContent, 0);
    }
    /// <summary>
    /// 初始化直播财富
    /// </summary>
    public void InitLiveWealth(string wealth)
    {
        liveMagic.text = wealth;
    }


    /// <summary>
    /// Resets to placeholders: empty attendance, "∞" for heart and wealth, empty names, and
    /// initHead on every head image.
    /// </summary>
    public void InitLiveProfile()
    {
        attendance.text = string.Empty;

        InitBroadcasterData();
        InitBroadcasterNames();
        InitPlayerImages();
        InitBroadcasterImages();
    }

    /// <summary>
    /// Fills data, names and the follow prompt from ProfileInfo, but leaves head images and
    /// attendance to their own methods.
    /// </summary>
    public void SetLiveProfile()
    {
        SetBroadcasterData();
        SetBroadcasterNames();
        SetBroadcasterFollow();
    }

    /// <summary>
    /// 初始化主播昵称
    /// </summary>
    private void InitBroadcasterNames()
    {
        for (int i = 0; i < broadcasterNames.Length; i++)
        {
            // Relies on Unity's bool conversion of the GameObject to decide whether to write to
            // the entry.
            if (broadcasterNames[i].gameObject)
            {
                broadcasterNames[i].text = string.Empty;
            }
        }
    }

    /// <summary>
    /// 设置主播昵称
    /// </summary>
    private void SetBroadcasterNames()
    {
        for (int i = 0; i < broadcasterNames.Length; i++)
        {
            if (broadcasterNames[i].gameObject)
            {
                broadcasterNames[i].text = ProfileInfo.Instance().broadcaster.name;
            }
        }
    }

    /// <summary>
    /// 设置主播被关注
    /// </summary>
    private void SetBroadcasterFollow()
    {
        // A follow value of 0 shows the follow prompt; any other value hides it.
        if (ProfileInfo.Instance().broadcaster.follow == 0)
        {
            follow.SetActive(true);
        }
        else
        {
            follow.SetActive(false);
        }
    }



    /// <summary>
    /// 初始化玩家头像
    /// </summary>
    public void InitPlayerImages()
    {
        // The field records the sprite last applied to every player head image.
        playerHead = initHead;
        for (int i = 0; i < playerHeads.Length; i++)
        {
            playerHeads[i].sprite = playerHead;
        }
    }
    /// <summary>
    /// 设置玩家头像
    /// </summary>
    public void SetPlayerImages(Sprite player)
    {
        playerHead = player;
        for (int i = 0; i < playerHeads.Length; i++)
        {
            playerHeads[i].sprite = playerHead;
        }
    }

    /// <summary>
    /// 初始化主播头像
    /// </summary>
    public void InitBroadcasterImages()
    {
        broadcasterHead = initHead;
        for (int i = 0; i < broadcasterHeads.Length; i++)
        {
            broadcasterHeads[i].sprite = broadcasterHead;
        }
    }
    /// <summary>
    /// 设置主播头像
    /// </summary>
    public void SetBroadcasterImages(Sprite broadcaster)
    {
        broadcasterHead = broadcaster;
        for (int i = 0; i < broadcasterHeads.Length; i++)
        {
            broadcasterHeads[i].sprite = broadcasterHead;
        }
    }

    /// <summary>
    /// 初始化主播爱心财富
    /// </summary>
    public void InitBroadcasterData()
    {
        broadcasterHeart.text = "∞";
        broadcasterWealth.text = "∞";
    }
    /// <summary>
    /// 设置主播爱心财富
    /// </summary>
    public void SetBroadcasterData()
    {
        broadcasterHeart.text = ProfileInfo.Instance().broadcaster.lucky_count.ToString();
        // water is cast to long before formatting, dropping any fractional part.
        broadcasterWealth.text = Tool.toPointMiriade((long)ProfileInfo.Instance().broadcaster.water);
    }
    public void SetSelfBarrageActive()
    {
        // Opens the device keyboard with empty text, the default layout, and autocorrection,
        // multiline and secure input all off.
        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, true);
    }

    public void AttendanceUpdate(int number)
    {
        if (attendance.gameObject != null)
        {
            attendance.text = Tool.toPointMiriade(number, false);
        }
    }
    public void PlayerStatus(bool status)
    {
        players.SetActive(status);
    }
    /// <summary>
    /// With init false, the number currently shown is compared to the new one. A drop is displayed
    /// as a loss: a label of "120" updated to 100 shows "-20". If the current text isn't a plain
    /// integer, int.Parse throws and the catch just writes the new number.
    /// </summary>
    public void GroupAttendanceUpdate(int number, bool init = true)
    {
        try
        {
            if (groupAttendance.gameObject != null)
            {
                if (!init)
                {
                    if (int.Parse(groupAttendance.text) >= 0)
                    {
                        if (int.Parse(groupAttendance.text) - number > 0)
                        {
                            GroupLoseAttendanceUpdate(int.Parse(groupAttendance.text) - number);
                        }
                    }
                }
                groupAttendance.text = Tool.toPointMiriade(number, false);
            }
        }
        catch (Exception)
        {
            groupAttendance.text = Tool.toPointMiriade(number, false);
        }
        
    }

    public void GroupLoseAttendanceUpdate(int number)
    {
        // Cancelling the pending hide first means each new drop gets the full 1.5s display instead
        // of being cut short by an earlier timer.
        CancelInvoke("HideGroupLose");
        groupLoseAttendance.gameObject.SetActive(true);
        // A negative number already carries its sign and a positive one gets "-", so both display
        // as a loss.
        if (number < 0)
        {
            groupLoseAttendance.text = number.ToString();
        }
        else
        {
            groupLoseAttendance.text = "-" + number;
        }
        // Tweens the label's local y to 50 over 0.7s, finishing well before the 1.5s hide.
        iTween.MoveTo(groupLoseAttendance.gameObject, iTween.Hash("y", 50, "time", 0.7f, "isLocal", true));
        Invoke("HideGroupLose", 1.5f);
    }

    public void HideGroupLose()
    {
        // Destroying the iTween component stops any unfinished move before the label is snapped
        // back onto the attendance label's position for the next drop.
        groupLoseAttendance.gameObject.SetActive(false);
        //清除移动
        DestroyImmediate(groupLoseAttendance.gameObject.GetComponent<iTween>());
        //清除位置
        groupLoseAttendance.transform.position = groupAttendance.transform.position;
    }

}
