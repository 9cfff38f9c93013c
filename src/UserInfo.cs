/*
 * Shows the player's record panel. The panel opens first, then the record request runs, and the
 * result callbacks fill the texts. On success every field comes from
 * DorteviaResultInfo.rUserRecord, except the name, which comes from the profile. On failure the
 * numbers show "-" and the slider is set to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfo : MonoBehaviour
{
    // UI
    public Text userName;
    public Text level;
    public Text joinNum;
    public Text miracleNum;
    public Text luckyNum;
    public Text win_wealth;
    public Text current_exp;
    public Text next_exp;
    public Slider exp_slider;

    public void STATUS(bool open)
    {
        gameObject.SetActive(open);
    }

    /// <summary>
    /// 查看用户
    /// </summary>
    public void UserInfoRequest()
    {
        STATUS(true);
        // The panel is already visible while the request is pending, so it shows the previous
        // values until a callback runs.
        HttpControl.Instance.GetUserRecord(SuccessHandle, FailHandle);
    }

    private void SuccessHandle()
    {
        //用户名称
        userName.text = ProfileInfo.Instance().player.username;
        //级别
        level.text = DorteviaResultInfo.Instance().rUserRecord.level.ToString();
        joinNum.text = Tool.toPointMiriade((long)DorteviaResultInfo.Instance().rUserRecord.turns);
        miracleNum.text = Tool.toPointMiriade((long)DorteviaResultInfo.Instance().rUserRecord.blackjack);
        luckyNum.text = Tool.toPointMiriade((long)DorteviaResultInfo.Instance().rUserRecord.luckystar);
        win_wealth.text = Tool.toPointMiriade((long)DorteviaResultInfo.Instance().rUserRecord.win_wealth);
        current_exp.text = Tool.toPointMiriade((long)DorteviaResultInfo.Instance().rUserRecord.level_config.experience_low);
        next_exp.text = Tool.toPointMiriade((long)DorteviaResultInfo.Instance().rUserRecord.level_config.experience_up);
        // The slider value is experience_low divided by experience_up from the level config.
        exp_slider.value = DorteviaResultInfo.Instance().rUserRecord.level_config.experience_low / DorteviaResultInfo.Instance().rUserRecord.level_config.experience_up;

    }

    /// <summary>
    /// 请求失败
    /// </summary>
    private void FailHandle()
    {
        // The name and level texts are not reset here, so they keep whatever they showed before.
        joinNum.text = "-";
        miracleNum.text = "-";
        luckyNum.text = "-";
        win_wealth.text = "-";
        current_exp.text ="-";
        next_exp.text = "-";
        exp_slider.value = 0;
    }
}
