using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 直播界面的游戏状态提示: while a round runs without this player, shows its phase and the time
/// left of it (the server's end time, corrected by RoomModel.difftime) on a bar the length of the
/// whole phase.
/// </summary>
public class RoomStatusTipUI : MonoBehaviour
{
    public Text statusText;
    public Text timeText;
    public Image timeBar;

    //本阶段总秒数
    private float phaseTime;

    /// <summary>
    /// Skips SetActive when the state already matches.
    /// </summary>
    public void STATUS(bool status)
    {
        if (gameObject.activeSelf == status)
        {
            return;
        }
        gameObject.SetActive(status);
    }

    /// <summary>
    /// ms is the whole length of the current phase.
    /// </summary>
    public void GameStatueTip(bool show, int ms)
    {
        STATUS(show);
        phaseTime = ms / 1000f;
        switch (RoomModel.STATUS)
        {
            case SCENESTATUS.BETTING:
                statusText.text = "下注中";
                break;
            case SCENESTATUS.PLAYER_TURN:
                statusText.text = "玩家回合";
                break;
            case SCENESTATUS.BROADCASTER_TURN:
                statusText.text = "主播回合";
                break;
        }
    }

    void Update()
    {
        float time = (RoomModel.Instance.roomData.status_end_time - GameStepsCtrl.getGameStepsCtrl().GetTimeStamp() + RoomModel.difftime) / 1000f;
        if (time < 0)
        {
            time = 0;
        }
        timeText.text = (int)time + "s";
        timeBar.fillAmount = time / phaseTime;
    }
}
