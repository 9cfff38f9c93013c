using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 弹幕条: one chat line or banner. A flying barrage crosses the screen from right to left in its
/// lane and hands itself back to BarrageCtr (AddOverItem) when it has left the screen.
/// </summary>
public class TextItem : MonoBehaviour
{
    public Text currentText;
    public Text nickName;
    public Image headImage;
    public Image giftImage;
    //幸运等级
    public Image m_LvImage;
    public Text m_LuckyLv;
    //摇奖
    public DigitalScollCtrl slotRoll;
    public StarMultipleUI slotStar;
    [HideInInspector]
    public int userID;

    //屏幕宽度,弹幕从右边进入,左边离开
    private const float screenWidth = 1080;
    //弹道间距
    private const float laneHeight = 100;

    private BarrageCtr barrageCtr;
    private float speed;
    private bool moving;

    /// <summary>
    /// Places the barrage at the right edge of lane index; wins and special cards are yellow.
    /// </summary>
    public void SetVipInit(Transform parent, BarrageType type, string nick, string head, int index)
    {
        transform.SetParent(parent);
        transform.localScale = Vector3.one;
        transform.localPosition = new Vector3(screenWidth, -index * laneHeight, 0);
        gameObject.SetActive(true);
        if (type == BarrageType.WinGame || type == BarrageType.SpecialCard)
        {
            currentText.color = Color.yellow;
        }
        else
        {
            currentText.color = Color.white;
        }
        nickName.text = nick;
        HomeManager.instance.managerconnect.StartGiftHeads(headImage, head);
    }

    /// <summary>
    /// speed is in units a second; negative moves left.
    /// </summary>
    public void SetText(string text, BarrageCtr ctr, float speed)
    {
        currentText.text = text;
        barrageCtr = ctr;
        this.speed = speed;
        moving = true;
    }

    /// <summary>
    /// 礼物横幅: the sender and the gift's picture from the room's gift list.
    /// </summary>
    public void SetGift(string nick, string head, int giftId)
    {
        nickName.text = nick;
        HomeManager.instance.managerconnect.StartGiftHeads(headImage, head);
        GiftModel[] gifts = DorteviaResultInfo.Instance().rGiftModel;
        if (gifts == null)
        {
            return;
        }
        for (int i = 0; i < gifts.Length; i++)
        {
            if (gifts[i].id == giftId)
            {
                HttpControl.Instance.StartDownLoadImage(gifts[i].image, giftImage);
                break;
            }
        }
    }

    public void SetHeartBarrage(string content, string head)
    {
        currentText.text = content;
        HomeManager.instance.managerconnect.StartGiftHeads(headImage, head);
    }

    void Update()
    {
        if (!moving)
        {
            return;
        }
        transform.localPosition += new Vector3(speed * Time.deltaTime, 0, 0);
        if (transform.localPosition.x < -screenWidth)
        {
            moving = false;
            gameObject.SetActive(false);
            barrageCtr.AddOverItem(this);
        }
    }
}
