using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 幸运值奖励提示: the stage the player's hearts reached, shown for a few seconds.
/// </summary>
public class LuckyGiftTip : MonoBehaviour
{
    public Text stage;

    public void ShowTip(int lucky_stage)
    {
        stage.text = "恭喜你达到第" + lucky_stage + "阶段，快去领取奖励吧！";
        gameObject.SetActive(true);
        CancelInvoke("CloseTip");
        Invoke("CloseTip", 3f);
    }

    void CloseTip()
    {
        gameObject.SetActive(false);
    }
}
