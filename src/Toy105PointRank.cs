using UnityEngine;
using UnityEngine.UI;

public class Toy105PointRank : MonoBehaviour
{
    /// <summary>
    /// 押注
    /// </summary>
    public Text bet;
    /// <summary>
    /// 点数
    /// </summary>
    public Text point;
    /// <summary>
    /// 头像
    /// </summary>
    public Image head;
    /// <summary>
    /// 5张牌
    /// </summary>
    public Text[] points;
    public GameObject[] cards;
    [HideInInspector]
    public bool loadHeadimg;
    /// <summary>
    /// 头像图片URL
    /// </summary>
	private string headimgurl;
    public string HeadImgUrl
    {
        get
        {
            return headimgurl;
        }
        set
        {
            headimgurl = value;
        }
    }
    private string lastImgUrl;
    /// <summary>
    /// 押注
    /// </summary>
    /// <param name="amount"></param>
    private void SetBet(double amount)
    {
        bet.text = Tool.toPointMiriade((long)amount);
    }

    /// <summary>
    /// 累计伤害
    /// </summary>
    /// <param name="damage"></param>
    private void SetDamage(double damage)
    {
        bet.text = Tool.toPointMiriade((long)damage);
    }

    /// <summary>
    /// 点数
    /// </summary>
    /// <param name="userPoint"></param>
    private void SetPoint(int userPoint)
    {
        point.text = userPoint.ToString();
    }

    /// <summary>
    /// 设置相应的卡牌啵~
    /// </summary>
    /// <param name="points"></param>
    private void SetCards(int[] points)
    {
        // Card slots beyond the dealt count are hidden, e.g. 3 values and 5 slots leaves slots 3–4
        // off. points must have as many Text entries as cards.
        for (int i = 0; i < cards.Length; i++)
        {
            if (i < points.Length)
            {
                cards[i].SetActive(true);
                this.points[i].text = Tool.normalValueMapping(points[i]);
            }
            else
            {
                cards[i].SetActive(false);
            }
        }
    }

    public void STATUS(bool status)
    {
        gameObject.SetActive(status);
    }

    public void SetRank(RoomModel.Game_rank game_rank)
    {
        STATUS(true);
        SetBet(game_rank.player_bet);
        HeadImgUrl = game_rank.headimgurl;
        SetPoint(game_rank.player_value.value);
        SetCards(game_rank.player_value.platform);
    }

    public void InitRank()
    {
        bet.text = "-";
        point.text = "-";
        HeadImgUrl = string.Empty;
        head.sprite = RoomManager.Instance().liveUI.initHead;
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].SetActive(false);
        }

        STATUS(false);
    }

    public void SetGroupRank(RoomModel.Game_rank game_rank)
    {
        STATUS(true);
        SetDamage(game_rank.player_point);
        HeadImgUrl = game_rank.headimgurl;
        // loadHeadimg is set only when the URL differs from the previous one, so an unchanged
        // avatar is not fetched again; InitGroupRank clears lastImgUrl so that the next non-empty
        // URL counts as changed.
        if (HeadImgUrl == lastImgUrl)
        {
            loadHeadimg = false;
        }
        else
        {
            loadHeadimg = true;
        }
        lastImgUrl = headimgurl;
        // player_value may be null in team mode; the point text then keeps its previous value.
        if (game_rank.player_value != null)
        {
            SetPoint(game_rank.player_value.value);
        }    
    }
    public void InitGroupRank()
    {
        bet.text = "-";
        point.text = "-";
        HeadImgUrl = string.Empty;
        lastImgUrl = string.Empty;
        head.sprite = RoomManager.Instance().liveUI.initHead;
        STATUS(false);
    }
}
