/*
 * Exchanges award balance for magic stones. Update shows a preview of 110 stones per unit entered.
 * OnClick checks the entry and sends AwardTransform. On success it reloads player info and shows
 * the server message, whose button closes the panel. isClick blocks a second submit until a reply
 * arrives. Opening hides the red-packet panel, and closing shows it again.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UI_Exchange : MonoBehaviour {

    public InputField exchange;
    public Text magic;
    public GameObject home;
    public UI_RedPacket redPacker;
    /// <summary>
    /// True from the moment a request is sent until success or failure resets it.
    /// </summary>
    bool isClick;

    public void Initialized()
    {
        isClick = false;
        exchange.text = string.Empty;
        redPacker.Close();
        HomeManager.instance.Open(gameObject);
    }
    public void Close()
    {
        redPacker.Init();
        HomeManager.instance.Close(gameObject);
    }
    void Update()
    {
        int quota;
        if (int.TryParse(exchange.text, out quota))
        {
            // For example, input 3 shows 330. Text that is not an integer, or a value out of int
            // range, clears the preview as an empty field does.
            magic.text = (110 * quota).ToString();
        }
        else
        {
            magic.text = string.Empty;
        }
    }
    public void OnClick()
    {
        if (!isClick)
        {
            int quota;
            // Rejects an empty entry, "0" and text that is not an integer before the balance
            // check.
            if (exchange.text.Length == 0 || exchange.text == "0" || !int.TryParse(exchange.text, out quota))
            {
                return;
            }
            // With an award of 5, an entry of 6 shows the low-balance toast and sends nothing.
            if (quota > DorteviaResultInfo.Instance().playerInfo.award)
            {
                Debug.Log("我的余额 :" + DorteviaResultInfo.Instance().playerInfo.award);
                TipUtilty.ShowToast("余额不足，无法兑换魔法石");
            }
            else
            {
                JsonData jd = new JsonData();
                // Sends the raw input text, not the parsed integer.
                jd["quota"] = exchange.text;
                HttpControl.Instance.AwardTransform(jd, RequestSuccess, RequesstFailure);
                isClick = true;
            }
        }      
    }
    void RequestSuccess()
    {
        HttpControl.Instance.GetPlayerInfo(RequestSucc, RequesstFailure);
    }
    void RequestSucc()
    {
        // The tip's button calls Close, which restores the red packet and closes this panel.
        RoomTip.Instance.ShowTip(RoomTip.TipType.ALWAYS, DorteviaResultInfo.Instance().message, "我知道了", Close, 60);
        isClick = false;
    }
    void RequesstFailure()
    {
        isClick = false;
    }
}
