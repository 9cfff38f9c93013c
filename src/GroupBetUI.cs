/*
 * Shows or hides the group betting panel, sends ticket and betting requests through GameRequest,
 * and tracks in isBet whether a bet is in place.
 */
using UnityEngine;

public class GroupBetUI : MonoBehaviour
{
    [HideInInspector]
    public bool isBet = false;

    #region STATUS回调

    public void STATUS(bool open)
    {
        gameObject.SetActive(open);
    }

    #endregion

    #region BTN触发区

    /// <summary>
    /// 点击使用门票请求
    /// </summary>
    public void UseTicket()
    {
        GameRequest.Instance.requestGroupTicket();
    }
    /// <summary>
    /// 自动下注
    /// </summary>
    public void AutoBet()
    {
        int bet_list_index = 1;

        // isBet is set before the request is answered; BetSureFailed clears it again when the
        // failure callback runs.
        isBet = true;

        GameRequest.Instance.requestGroupBetting(bet_list_index);
    }
    /// <summary>
    /// 下注成功
    /// </summary>
    public void BetSureSucceed()
    {
        isBet = true;
    }
    /// <summary>
    /// 下注失败
    /// </summary>
    public void BetSureFailed()
    {
        isBet = false;
    }

    #endregion
}
