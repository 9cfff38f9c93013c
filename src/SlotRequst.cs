/*
 * Sends a slot request and applies the server's reply. Send posts quantity, multiple and the local
 * total as JSON, and the callback keeps quantity times multiple. On success the player's wealth is
 * set to the server value and the room UI resynced. Code 401 returns to login. Any other code
 * subtracts the kept amount from the slot UI's count, then shows a recharge hint or the server
 * message.
 */
using LitJson;
using SimpleJson;
using System;
using UnityEngine;

public class SlotRequst
{
    /// <summary>
    /// 发送拉霸数据
    /// </summary>
    /// <param name="quantity">总个数</param>
    /// <param name="multiple">倍数（ 1，5，20，50,200）</param>
    /// <param name="user_slot">本地所有总个数</param>
    public void Send(int quantity, int multiple, int user_slot)
    {
        // Handed to this send's Back, which runs later and uses it only to roll back on failure.
        int giftQuantity = quantity * multiple;
        JsonObject json = new JsonObject();
        json["multiple"] = multiple;
        json["quantity"] = quantity;
        json["user_slot"] = user_slot;
        // Each call's lambda captures its own giftQuantity, so quantity 3 at multiple 5 rolls back
        // 15 even if other sends overlap.
        AuthRequest.Request(HttpConfig.room_SendSlot, json, result => Back(result, giftQuantity));
    }
    private void Back(Pomelo.DotNetClient.Message result, int giftQuantity)
    {
        try
        {
            JsonData jd = JsonMapper.ToObject(result.rawString);           
            // A non-numeric code makes int.Parse throw, which lands in the catch below.
            if (int.Parse(jd["code"].ToString()) == RoomModel.SUCCESS)
            {
                ProfileInfo.Instance().player.wealth = double.Parse(jd["data"]["wealth"].ToString());
                RoomManager.Instance().roomUI.SyncUserProperty();
            }
            else if (int.Parse(jd["code"].ToString()) == 401)
            {
                HomeManager.instance.ReturnLogin();
            }
            else
            {
                // This subtraction runs for every code except success and 401, before the message
                // is checked.
                RoomManager.Instance().slotUI.user_slot -= giftQuantity;
                if (jd["message"].ToString().Contains("魔法石不足"))  //余额不足
                {
                    RoomManager.Instance().ShowRechargeHint();
                }
                else
                {
                    RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, jd["message"].ToString(), "我知道了", null, 60);
                }
                
            }
        }
        catch (Exception e)
        {
            // Any exception, such as a missing data, wealth or message key, is reported together
            // with the raw reply.
            AuthRequest.Instance.errorHandle("SlotBack", result.rawString, e);
        }
    }

}
