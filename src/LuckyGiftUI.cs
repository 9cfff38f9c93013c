/*
 * Runs the lucky-value gift panel. GetLuckyGift asks HttpControl for the gift data, and
 * SuccessHandle reads the result from rLuckyGiftModel, picks the panel to show, syncs the player's
 * wealth, fills both progress bars and labels, and hands the stage to ShowLevel and ShowBox to
 * draw the prize boxes. A stage number holds a level and a position: stage / 10 picks the LEVEL,
 * whose value is the index of that level's first entry in lucky_all, and stage % 10 is the box
 * within it. GetGiftBtn opens the phone form, and CommitNumberBtn checks the two entries before
 * sending the claim for the next stage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System;

public class LuckyGiftUI : MonoBehaviour {

    /// <summary>
    /// Each value is the stage number of the level's first box, so CITY covers stages 0 to 9 and
    /// SEA covers 10 to 19.
    /// </summary>
    public enum LEVEL{
        CITY=0,//城市级
        SEA=10,//星球级
        SKY=20,//银河系级
        UNIVERSE=30,//超级星系级
    }


    public Button lucky_btn;//幸运值按钮 触发显示UI
    public Slider luckyNum;//幸运值进度条
    public Slider magicNum;//魔法石进度条
    public Text view_lucky;//查看界面幸运值
    public Text view_magic;//查看界面魔法石
    public Text write_lucky;//领取界面幸运值
    public Text write_magic;//领取界面魔法石
    public Image LuckyBG;//幸运值背景
    public Image LuckyHead;//人像头
    public Sprite[] spriteBG;//幸运值过关分类背景
    public Sprite[] spriteHead;//幸运值人物头像
    public LuckyGiftPrefab[] box;//幸运值魔法宝箱
    public InputField write_import;//输入电话号码
    public InputField write_repeat;//重复输入电话号码
    public GameObject lucky_rechange;//领取还未充值界面
    public GameObject lucky_view;//查看界面
    public GameObject lucky_write;//领取界面

    Lucky_all[] lucky_all;//全部幸运值奖励信息列表
    private Regex isNumeric = new Regex(@"^(1[0-9][0-9]|(13[0-9])|(15[0-9])|(18[0-9])|(17[0-9])|(147))\d{8}$");
    public Toggle dont_Tip;
    public LuckyGiftTip tip;

    #region 状态区
    /// <summary>
    /// 幸运值按钮状态
    /// </summary>
    /// <param name="interactable"></param>
    void BTN_STATUS(bool interactable)
    {
        lucky_btn.interactable = interactable;
    }
    /// <summary>
    /// 幸运值未充值界面
    /// </summary>
    /// <param name="open"></param>
    void RECHANGE_SATUS(bool open)
    {
        lucky_rechange.SetActive(open);
    }
    /// <summary>
    /// 幸运值查看界面
    /// </summary>
    /// <param name="open"></param>
    void VIEW_SATUS(bool open)
    {
        lucky_view.SetActive(open);
    }
    /// <summary>
    /// 幸运值输入界面
    /// </summary>
    /// <param name="open"></param>
    void WRITE_SATUS(bool open)
    {
        lucky_write.SetActive(open);
    }
    #endregion 

    public void InitUI() {
        // Group rooms get a disabled button and every other toy type an enabled one; all three
        // panels start closed.
        if(DorteviaResultInfo.Instance().toy_type == TOY_TYPE.GROUP){
            BTN_STATUS(false);
        }
        else{
        BTN_STATUS(true);
        }
        RECHANGE_SATUS(false);
        VIEW_SATUS(false);
        WRITE_SATUS(false);
    }

    /// <summary>
    /// 幸运值主界面,发送获取幸运值奖励信息
    /// </summary>
    public void GetLuckyGift() {
        HttpControl.Instance.GetLuckyGift(SuccessHandle, FailHandle);
    }
    #region 回调区

    /// <summary>
    /// 获取幸运值请求成功
    /// </summary>
    private void SuccessHandle()
    {
        //状态区
        LuckyGiftModel luckyGiftModel = DorteviaResultInfo.Instance().rLuckyGiftModel;
        lucky_all = luckyGiftModel.lucky_all;
        RoomManager.Instance().liveUI.lucky_entry.lucky_all = lucky_all;
        //原来领过之后
        if (luckyGiftModel.lucky_lock == 0)
        {
            // Reached when lucky_lock is 0. Any other value opens the recharge panel only when
            // recharge_first is nonzero and otherwise leaves both panels closed.
            VIEW_SATUS(true);
            RECHANGE_SATUS(false);
        } else
        {
            if (DorteviaResultInfo.Instance().playerInfo.game_config.recharge_first == 0)
            {
                RECHANGE_SATUS(false);
            } else
            {
                RECHANGE_SATUS(true);
            }
            VIEW_SATUS(false);
        }
        // The button stays disabled while a panel is up. Only a valid phone submission turns it
        // back on; with no panel up it stays enabled.
        BTN_STATUS(!lucky_view.activeSelf && !lucky_rechange.activeSelf);

        // The wealth in the response overwrites the player's stored wealth before the room UI is
        // synced.
        ProfileInfo.Instance().player.wealth = luckyGiftModel.wealth;
        RoomManager.Instance().roomUI.SyncUserProperty();
        //处理数据
        luckyNum.value = (float)(luckyGiftModel.lucky / luckyGiftModel.lucky_limit);
        magicNum.value = (float)(luckyGiftModel.wealth / luckyGiftModel.lucky_wealth);
        // The labels clamp the value into 0 to the limit: with a limit of 100, 150 shows 100 / 100
        // and -5 shows 0 / 100. The sliders are given the unclamped quotient.
        if (luckyGiftModel.lucky > luckyGiftModel.lucky_limit)
        {
            view_lucky.text = luckyGiftModel.lucky_limit.ToString() + " / " + luckyGiftModel.lucky_limit.ToString();
        } else if (luckyGiftModel.lucky < 0)
        {
            view_lucky.text = "0 / " + luckyGiftModel.lucky_limit.ToString();
        } else
        {
            view_lucky.text = luckyGiftModel.lucky.ToString() + " / " + luckyGiftModel.lucky_limit.ToString();
        }
        if (luckyGiftModel.wealth > luckyGiftModel.lucky_wealth)
        {
            view_magic.text = luckyGiftModel.lucky_wealth.ToString() + " / " + luckyGiftModel.lucky_wealth.ToString();
        } else if (luckyGiftModel.wealth < 0)
        {
            view_magic.text = "0 / " + luckyGiftModel.lucky_wealth.ToString();
        } else
        {
            view_magic.text = luckyGiftModel.wealth.ToString() + " / " + luckyGiftModel.lucky_wealth.ToString();
        }
        write_lucky.text = Tool.toPointMiriade((long)luckyGiftModel.lucky_limit) + "幸运值";
        write_magic.text = Tool.toPointMiriade((long)luckyGiftModel.lucky_wealth) + "魔法石";
        ShowLevel(luckyGiftModel);
    }

    private void FailHandle()
    {
    }

    #endregion

    private void ShowLevel(LuckyGiftModel luckyGiftModel)
    {
        int stage = luckyGiftModel.lucky_stage;
        // Integer division truncates toward zero, so only stages of -10 or lower return here. A
        // stage from -9 to -1 gives 0 and is drawn as CITY, where ShowBox stops after setting the
        // background because stage % 10 is negative.
        if (stage / 10 <= -1)
        {
            return;
        }
        // For example stage 13 gives 13 / 10 = 1, so the SEA boxes are drawn with three of them
        // opened.
        if (stage / 10 == 0)
        {
            ShowBox(LEVEL.CITY, luckyGiftModel);
        } else if (stage / 10 == 1)
        {
            ShowBox(LEVEL.SEA, luckyGiftModel);
        } else if (stage / 10 == 2)
        {
            ShowBox(LEVEL.SKY, luckyGiftModel);
        } else if (stage / 10 == 3)
        {
            // At the final stage the stage on the shared model is decremented, so the last
            // existing box is shown as current. The value stored in DorteviaResultInfo is changed too.
            if (stage == luckyGiftModel.lucky_stage_all)
            {
                luckyGiftModel.lucky_stage--;
            }
            ShowBox(LEVEL.UNIVERSE, luckyGiftModel);
        }
    }
    private void ShowHABG(LEVEL level)
    {
        switch (level)
        {
            case LEVEL.CITY:
                LuckyBG.sprite = spriteBG[0];
                LuckyHead.sprite = spriteHead[0];
                break;
            case LEVEL.SEA:
                LuckyBG.sprite = spriteBG[1];
                LuckyHead.sprite = spriteHead[1];
                break;
            case LEVEL.SKY:
                LuckyBG.sprite = spriteBG[2];
                LuckyHead.sprite = spriteHead[2];
                break;
            case LEVEL.UNIVERSE:
                LuckyBG.sprite = spriteBG[3];
                LuckyHead.sprite = spriteHead[3];
                break;
        }
    }

    private void ShowBox(LEVEL level, LuckyGiftModel luckyGiftModel)
    {
        ShowHABG(level);

        int stage = luckyGiftModel.lucky_stage;
        if (stage % 10 <= -1)
        {
            return;
        }
        // Boxes before the current one are opened: stage 13 at SEA opens boxes 0 to 2, numbered 11
        // to 13 and priced from lucky_all[10] to lucky_all[12].
        for (int index = 0; index < stage % 10; index++)
        {
            box[index].SetBox(index + (int)level + 1, lucky_all[index + (int)level].wealth, LuckyGiftPrefab.BOXSTATUS.OPEN);
        }
        // UNIVERSE may hold fewer boxes than box.Length: with lucky_stage_all 35 and stage 33,
        // boxes 3 and 4 are closed, boxes from 5 on are hidden and box 4's slider is turned off.
        // lucky_stage_all % 10 must be at least 1 for that slider index to exist.
        if (level == LEVEL.UNIVERSE)
        {
            for (int index = stage % 10; index < luckyGiftModel.lucky_stage_all % 10; index++)
            {
                box[index].SetBox(index + (int)level + 1, lucky_all[index + (int)level].wealth, LuckyGiftPrefab.BOXSTATUS.CLOSE);

            }
            for (int index = luckyGiftModel.lucky_stage_all % 10; index < box.Length; index++)
            {
                box[index].SetBox(false);
            }
            box[luckyGiftModel.lucky_stage_all % 10 - 1].SetSlider(false);
        } else
        {
            // In the other levels every box from the current one to the end is closed first, the
            // last box included; the current box and the last box are then set again below.
            for (int index = stage % 10; index < box.Length; index++)
            {
                box[index].SetBox(index + (int)level + 1, lucky_all[index + (int)level].wealth, LuckyGiftPrefab.BOXSTATUS.CLOSE);
            }
        }

        // The current box unlocks only when both wealth and lucky have reached their limits and
        // neither limit is zero; otherwise it is locked. For stage 13 this is box[3], numbered 14,
        // priced from lucky_all[13].
        if (luckyGiftModel.wealth >= luckyGiftModel.lucky_wealth &&
            luckyGiftModel.lucky >= luckyGiftModel.lucky_limit &&
            luckyGiftModel.lucky_wealth != 0 &&
            luckyGiftModel.lucky_limit != 0)
        {
            box[stage % 10].SetBox(stage + 1, lucky_all[stage].wealth, LuckyGiftPrefab.BOXSTATUS.UNLOCK);
        } else
        {
            box[stage % 10].SetBox(stage + 1, lucky_all[stage].wealth, LuckyGiftPrefab.BOXSTATUS.LOCK);
        }
        // The last box always gets the level overload, after the loops above have set it.
        box[box.Length - 1].SetBox(level);
    }



    #region BTN区

    /// <summary>
    /// 点击查看奖励按钮，切换手机号码输入界面
    /// </summary>
    public void GetGiftBtn()
    {
        VIEW_SATUS(false);
        WRITE_SATUS(true);
        BTN_STATUS(false);
    }
    /// <summary>
    /// 验证手机号格式是否正确
    /// </summary>
    public void CommitNumberBtn()
    {
        try
        {
            // Checks run in order: both fields filled, both equal, then the isNumeric pattern.
            // Each failure shows its own tip and keeps the form open.
            if (write_import.text != string.Empty && write_repeat.text != string.Empty)
            {
                if (string.Compare(write_import.text, write_repeat.text) == 0)
                {
                    if (isNumeric.IsMatch(write_import.text))
                    {
                        // The claim is for the stage after the stored lucky_stage, which ShowLevel
                        // may have decremented at the final stage.
                        GameRequest.Instance.heartGiftRequest(write_import.text, DorteviaResultInfo.Instance().rLuckyGiftModel.lucky_stage + 1);
                        BTN_STATUS(true);
                        VIEW_SATUS(false);
                        WRITE_SATUS(false);
                    } else
                    {
                        RoomTip.Instance.ShowTip("请输入正确的手机号", 2);
                    }
                } else
                {
                    RoomTip.Instance.ShowTip("两次输入不相同", 2);
                }
            } else
            {
                RoomTip.Instance.ShowTip("请填写手机号", 2);
            }
        }
        catch (Exception error)
        {
            // Any exception from the checks or the request goes to AuthRequest's error handler.
            AuthRequest.Instance.errorHandle("CommitWechatNumberBtn", "提交手机号失败", error);
        }
    }
    /// <summary>
    /// 立即充值按钮，跳转充值界面
    /// </summary>
    public void QuickPay()
    {
        HomeManager.instance.Payfor();
    }

    #endregion

    public void ShowReward()
    {
        // The tip uses the stage stored on the player profile, not the one in rLuckyGiftModel.
        tip.ShowTip(ProfileInfo.Instance().player.lucky_stage);
    }

}
