using UnityEngine;

/// <summary>
/// Shares the app's share page to a WeChat friend.
/// </summary>
public class UI_Share : MonoBehaviour
{
    public void shareToFriend()
    {
        HttpControl.Instance.OnShareClick(0, "我正在看美女直播，赢现金奖励，快来和我一起吧。", HttpControl.ShareEnum.outRoom);
    }
}
