/*
 * Requests the player's info and, on success, copies username, ID, balances, bio, birthday and
 * both ranks from DorteviaResultInfo into the page's texts, then starts the avatar download.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Profile page filled from DorteviaResultInfo once the player info request succeeds.
/// </summary>
public class UI_UserInfoPage : MonoBehaviour
{
    public Text title;
    public Text name;
    public Text uid;
    public Text diamond;
    public Text magic;
    public Text bio;
    public Text inviteCode;
    public Text birthday;
    public Text winRank;//胜场排行
    public Text lvRank;//等级排行
    public Image avatar;
    public Button back;
    public Text mRecommend; //推荐人数
    private int mType;
    
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // No failure callback is given; the page changes only inside OnResume.
        HttpControl.Instance.GetPlayerInfo(OnResume, null);

    }
    /// <summary>
    /// 显示
    /// </summary>
    public void OnResume()
    {
        mRecommend.text = DorteviaResultInfo.Instance().playerInfo.referrer_count.ToString();
        // The suffix appended to headimgurl carries width and height parameters of 128.
        HttpControl.Instance.StartDownLoadImage(DorteviaResultInfo.Instance().playerInfo.headimgurl + "?&imageView2/1/w/128/h/128/", avatar);
        title.text = DorteviaResultInfo.Instance().playerInfo.username;
        name.text = DorteviaResultInfo.Instance().playerInfo.username;
        uid.text = DorteviaResultInfo.Instance().playerInfo.uid.ToString();
        diamond.text = DorteviaResultInfo.Instance().playerInfo.diamond.ToString();
        magic.text = DorteviaResultInfo.Instance().playerInfo.wealth.ToString();
        // An empty bio shows a placeholder prompt instead.
        if (DorteviaResultInfo.Instance().playerInfo.bio == string.Empty)
        {
            bio.text = "写个签名,让大家认识你";
        }else
        {
            bio.text = DorteviaResultInfo.Instance().playerInfo.bio;
        }
       
        // The invite code shown is the same uid as above.
        inviteCode.text = DorteviaResultInfo.Instance().playerInfo.uid.ToString();
        birthday.text = DorteviaResultInfo.Instance().playerInfo.birthday;
        lvRank.text = DorteviaResultInfo.Instance().playerInfo.level_rank.ToString();
        winRank.text = DorteviaResultInfo.Instance().playerInfo.win_rank.ToString();
    }
}
