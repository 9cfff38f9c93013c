/*
 * Converts the player's award balance into magic stones. While the view is open, Update previews
 * 110 stones for each unit typed. OnClick checks the amount against playerInfo.award and sends it
 * under "quota" through HttpControl.AwardTransform. On success it shows a tip with the server
 * message and fetches the player info again.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ExchangeView : AnimateView {

    public InputField exchange;
    public Text magic;

    bool isClick = false;

    public override void OnEnter(UIFrame.BaseContext context)
    {
        base.OnEnter(context);
        Tool.EnterViewAnimation(gameObject);

        Initialized();
    }

    public override void OnExit(UIFrame.BaseContext context)
    {
        base.OnExit(context);
        Tool.ExitViewAnimation(gameObject);
    }

    public override void OnPause(UIFrame.BaseContext context)
    {
        base.OnPause(context);

    }
    public override void OnResume(UIFrame.BaseContext context)
    {
        base.OnResume(context);
    }

    public override void BackCallBack()
    {
        base.BackCallBack();
        isClick = false;
    }



    public void Initialized()
    {
        isClick = false;
        exchange.text = string.Empty;
        magic.text = string.Empty;
    }


    void Update()
    {
        // An empty field, a lone minus sign or a number beyond int skips the update, leaving the
        // last preview shown.
        int quota;
        if(int.TryParse(exchange.text, out quota))
        {
            // For example, typing 5 shows 550. The multiplication is unchecked by default, so
            // quotas above 19522578 wrap around.
            magic.text = (110 * quota).ToString();
        }

    }


    public void OnClick()
    {
        // isClick blocks repeat submissions until BackCallBack, a failed request or the next entry
        // clears it.
        if(!isClick)
        {
            // Empty input, exactly "0" or text that is no int does nothing.
            int quota;
            if (exchange.text.Length == 0 || exchange.text == "0" || !int.TryParse(exchange.text, out quota))
            {
                return;
            }
            else
            {
                // An amount equal to the balance is allowed. Only a larger amount gets the
                // insufficient-balance toast, and isClick then stays false.
                if (quota > DorteviaResultInfo.Instance().playerInfo.award)
                {
                    Debug.Log("我的余额 :" + DorteviaResultInfo.Instance().playerInfo.award);
                    TipUtilty.ShowToast("余额不足，无法兑换魔法石");
                }
                else
                {
                    JsonData jsonData = new JsonData();
                    // The raw text is sent, not the parsed number, so input that int.TryParse
                    // accepts, such as "+5" or "007", reaches the server as typed.
                    jsonData["quota"] = exchange.text;

                    HttpControl.Instance.AwardTransform(jsonData, RequestSuccess, RequesstFailure);
                    isClick = true;

                }

            }

        }

    }


    private void RequestSuccess ()
    {

        // BackCallBack is handed to the tip as its callback, and it also resets isClick.
        RoomTip.Instance.ShowTip(RoomTip.TipType.ALWAYS, DorteviaResultInfo.Instance().message, "我知道了",BackCallBack, 60);

        HttpControl.Instance.GetPlayerInfo(RequestSucc, RequesstFailure);

    }

    private void RequestSucc()
    {
    }

    private void RequesstFailure()
    {
        isClick = false;
    }

}
