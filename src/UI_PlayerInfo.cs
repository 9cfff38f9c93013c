using UIFrame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's bar on the home page: avatar, name and balances. The player button opens the player
/// page; shop is the shop page, through which the first top-up offer is bought.
/// </summary>
public class UI_PlayerInfo : MonoBehaviour
{
    public Image avatar;
    public Text mName;
    public Text mDiamond;
    public Text mWealth;
    public Button player;
    public UI_Shop shop;

    /// <summary>
    /// The old listener is removed first, so Init can run again.
    /// </summary>
    public void Init()
    {
        player.onClick.RemoveAllListeners();
        player.onClick.AddListener(() => { Singleton<ContextManager>.Instance.Push(new PlayerContext()); });
    }

    public void Refresh()
    {
        DorteviaPlayerInfo info = DorteviaResultInfo.Instance().playerInfo;
        HttpControl.Instance.StartDownLoadImage(Tool.PictureSplice(info.headimgurl, 128, 128), avatar);
        mName.text = info.username;
        mDiamond.text = info.diamond.ToString();
        mWealth.text = info.wealth.ToString();
    }
}
