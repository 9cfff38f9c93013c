/*
 * Sends in-room game actions (single and group bets, group ticket claims, card draws with an
 * optional skill, gifts, lucky gifts and barrage messages) through AuthRequest.Request, pairing
 * each request with a callback that reads the server reply. Most callbacks parse rawString with
 * LitJson, compare "code" with RoomModel.SUCCESS, send a 401 back to login, and otherwise update
 * ProfileInfo player fields and RoomManager UI parts, then show any non-empty "message" as a
 * RoomTip. The gift, lucky-gift and barrage callbacks read "code" from result.jsonObj instead and
 * show the message only on failure. Callback exceptions go to AuthRequest.Instance.errorHandle
 * with a label and the raw reply. Draw requests clear bottomPourCtrl.useSkill before sending.
 */
using System;
using LitJson;
using SimpleJson;
using UnityEngine;
using Pomelo.DotNetClient;
using UnityEngine.UI;

public class GameRequest
{
    /// <summary>
    /// Lazily created by the Instance getter; the private constructor makes that getter the only
    /// way to obtain an object.
    /// </summary>
    private static GameRequest instance;//单例
    public string switchCardData = string.Empty;
    private GameRequest() { }
    public static GameRequest Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameRequest();
            }
            return instance;
        }
    }

    //下注请求
    public void requestBetting(BetModel betModel)
    {

        // Keys copy the BetModel fields one to one; the reply from room_Bet is handled by betBack.
        JsonObject data = new JsonObject
        {
            {"bet_id",betModel.id },
            {"bet_type",betModel.bet_type },
            {"bet_amount",betModel.bet_amount },
            {"bet_multiple",betModel.bet_multiple },
        };
        AuthRequest.Request(HttpConfig.room_Bet, data, betBack);
    }

    //下注回调
    public void betBack(Message result)
    {
        try
        {
            // A "code" that is not an integer makes int.Parse throw inside the try, so the reply
            // ends up in errorHandle and no UI changes are made.
            JsonData r = LitJson.JsonMapper.ToObject(result.rawString);
            if (int.Parse(r["code"].ToString()) == RoomModel.SUCCESS)
            {
                // The "data" object is handed on as JSON text, and the card handling runs before
                // the bet UI is told the bet succeeded.
                RoomManager.Instance().bottomPourCtrl.PFirstCardHandle(r["data"].ToJson());
                RoomManager.Instance().betUI.betSureSucceed();
            }
            else if (int.Parse(r["code"].ToString()) == 401)
            {
                HomeManager.instance.ReturnLogin();
            }
            else
            {
                // Any code other than success or 401 is a failure: watchers (LocalSave.IsWatch)
                // and joined players reset different parts of the bet UI, and then betSureFailed
                // runs in both cases.
                if (LocalSave.IsWatch) //围观
                {
                    RoomManager.Instance().betUI.WATCH_BET(true);
                    RoomManager.Instance().betUI.WATCH_STATUS(BetUI.WS.ALREADY);
                }
                else
                {
                    RoomManager.Instance().betUI.JOIN_BET(true);
                }    
                RoomManager.Instance().betUI.betSureFailed();
            }
            // Checked after every outcome, so a success or a 401 reply that carries text also
            // shows a tip.
            if (r["message"].ToString() != string.Empty)
            {
                RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, r["message"].ToString(), "我知道了", null, 60);
            }

        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("betBack", result.rawString, e);
        }
    }
    


    //团下注请求
    public void requestGroupBetting(int point)
    {

        // Only the point value is sent; the reply goes to groupBetBack.
        JsonObject data = new JsonObject
        {
            {"bet_point",point },
        };
        AuthRequest.Request(HttpConfig.room_GroupBet, data, groupBetBack);
    }
    //团下注回调
    private void groupBetBack(Message result)
    {
        try
        {
            JsonData r = LitJson.JsonMapper.ToObject(result.rawString);
            if (int.Parse(r["code"].ToString()) == RoomModel.SUCCESS)
            {
                RoomManager.Instance().bottomPourCtrl.PFirstCardHandle(r["data"].ToJson());
                RoomManager.Instance().groupBetUI.BetSureSucceed();
            }
            else if (int.Parse(r["code"].ToString()) == 401)
            {
                HomeManager.instance.ReturnLogin();
            }
            else
            {
                // Unlike betBack, the group failure path has no watcher branch.
                RoomManager.Instance().groupBetUI.BetSureFailed();
            }
            if (r["message"].ToString() != string.Empty)
            {
                RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, r["message"].ToString(), "我知道了", null, 60);
            }
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("groupBetBack", result.rawString, e);
        }
    }
    //团下注返回事件
    public void groupBetEvent(Message result)
    {
        try
        {
            JsonData r = LitJson.JsonMapper.ToObject(result.rawString);
            // Treated as already successful: there is no code check, and the whole parsed object
            // is passed instead of a "data" field.
            RoomManager.Instance().bottomPourCtrl.PFirstCardHandle(r.ToJson());
            RoomManager.Instance().groupBetUI.BetSureSucceed();
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("groupBetBack", result.rawString, e);
        }
    }


    //团领取船票请求
    public void requestGroupTicket()
    {
        // This request has no body.
        AuthRequest.Request(HttpConfig.room_GroupTicket, groupTicketBack);
    }
    //团领取船票回调
    private void groupTicketBack(Message result)
    {
        try
        {
            JsonData r = LitJson.JsonMapper.ToObject(result.rawString);
            if (int.Parse(r["code"].ToString()) == RoomModel.SUCCESS)
            {
                //更新下注状态
                ProfileInfo.Instance().player.outed = int.Parse(r["data"]["outed"].ToString());
                //玩家点数
                ProfileInfo.Instance().player.player_point = int.Parse(r["data"]["player_point"].ToString());

                // Seconds left in the current room status, treating the values as milliseconds.
                // Example: status_end_time 1,060,000, timestamp 1,000,000 and difftime 0 give 60f;
                // 59.8f would become 59 after the int cast below.
                float time = (RoomModel.Instance.roomData.status_end_time - GameStepsCtrl.getGameStepsCtrl().GetTimeStamp() + RoomModel.difftime) / 1000f;
                Debug.Log(time);
                ShowHint.Instance.showTips(1, (int)time, null);
                // The player fields written above are already set when the status hint reads
                // player_win.
                RoomManager.Instance().liveUI.groupStatusHint.ShowWarning(ProfileInfo.Instance().player.player_win);
                RoomManager.Instance().liveUI.groupStatusHint.StopReviveTime();
                RoomManager.Instance().liveUI.groupStatusHint.SetSite(RoomModel.Instance.roomData.scene_turns);
            }
            else if (int.Parse(r["code"].ToString()) == 401)
            {
                HomeManager.instance.ReturnLogin();
            }
            // Codes other than success and 401 get no handling beyond this tip.
            if (r["message"].ToString() != string.Empty)
            {
                RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, r["message"].ToString(), "我知道了", null, 60);
            }
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("groupTicketBack", result.rawString, e);
        }
    }


    //抽牌请求
    public void drawCard(int skill = 0)
    {
        // skill defaults to 0 and is sent as given.
        JsonObject data = new JsonObject
        {
            {"skill",skill }
        };
        // useSkill is cleared before sending, so any value drawBack reads later was set after this
        // call.
        RoomManager.Instance().bottomPourCtrl.useSkill = 0;
        AuthRequest.Request(HttpConfig.room_Draw, data, drawBack);
    }

    //团抽牌请求
    public void groupDrawCard(int skill = 0)
    {
        JsonObject data = new JsonObject
        {
            {"skill",skill }
        };
        // The same reset happens here even though groupDrawBack never reads useSkill.
        RoomManager.Instance().bottomPourCtrl.useSkill = 0;
        AuthRequest.Request(HttpConfig.room_GroupDraw, data, groupDrawBack);
    }

    //抽牌回调
    public void drawBack(Message result)
    {
        try
        {
            JsonData r = LitJson.JsonMapper.ToObject(result.rawString);
            if (int.Parse(r["code"].ToString()) == RoomModel.SUCCESS)
            {
                // Re-parses the "data" object into its own JsonData; "skill" and "finish" must
                // both be present and numeric, or the catch block takes over.
                JsonData data = LitJson.JsonMapper.ToObject(r["data"].ToJson());
                int skill = int.Parse(data["skill"].ToString());
                int finish = int.Parse(data["finish"].ToString());
                RoomManager.Instance().toy105UI.skill.USE_SKILL(skill);
                // Only a skill value of 5 with useSwitch set goes to SwitchCardData. Example:
                // skill 5 with useSwitch false, or skill 3, goes to PlayerCardHandle.
                if (skill == 5 && RoomManager.Instance().bottomPourCtrl.useSwitch)
                {
                    RoomManager.Instance().bottomPourCtrl.SwitchCardData(data.ToJson());
                }
                else
                {
                    RoomManager.Instance().bottomPourCtrl.PlayerCardHandle(data.ToJson());
                }
                // Runs after the card data has been handled, on either branch.
                RoomManager.Instance().toy105UI.ReceiveFinish(finish);
            }
            else if (int.Parse(r["code"].ToString()) == 401)
            {
                HomeManager.instance.ReturnLogin();
            }
            else
            {
                // On failure the skill controls are reset from Card.Instance.skills, and the skill
                // text is also reset when useSkill is 4.
                RoomManager.Instance().toy105UI.skill.SET_STATUS(false, Card.Instance.skills);
                if (RoomManager.Instance().bottomPourCtrl.useSkill == 4)
                {
                    RoomManager.Instance().toy105UI.skill.INIT_TEXT();
                }
            }
            if (r["message"].ToString() != string.Empty)
            {
                RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, r["message"].ToString(), "我知道了", null, 60);
            }
            
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("drawBack", result.rawString, e);
        }
    }

    //团抽牌回调
    public void groupDrawBack(Message result)
    {
        try
        {
            JsonData r = LitJson.JsonMapper.ToObject(result.rawString);
            if (int.Parse(r["code"].ToString()) == RoomModel.SUCCESS)
            {
                JsonData data = LitJson.JsonMapper.ToObject(r["data"].ToJson());
                // The group draw reads no skill or finish fields and passes the data straight to
                // PlayerCardHandle.
                RoomManager.Instance().bottomPourCtrl.PlayerCardHandle(data.ToJson());
            }
            else if (int.Parse(r["code"].ToString()) == 401)
            {
                HomeManager.instance.ReturnLogin();
            }
            else
            {

            }
            if (r["message"].ToString() != string.Empty)
            {
                RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, r["message"].ToString(), "我知道了", null, 60);
            }
            
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("drawBack", result.rawString, e);
        }
    }


    //送礼请求
    public void giftRequest(int gift_id)
    {

        JsonObject data = new JsonObject
        {
            {"gift_id",gift_id }
        };
        // Both endpoints share giftCallBack; toy_type alone picks the group or the single-room
        // route.
        if (DorteviaResultInfo.Instance().toy_type == TOY_TYPE.GROUP)
        {
            AuthRequest.Request(HttpConfig.room_GroupSendGift, data, giftCallBack);
        }
        else
        {
            AuthRequest.Request(HttpConfig.room_SendGift, data, giftCallBack);
        }
    }

    //心意请求
    public void heartGiftRequest(string number=null, int lucky_stage = 0)
    {

        // number defaults to null and lucky_stage to 0; both are sent as given.
        JsonObject data = new JsonObject
        {
            {"number",number },
            { "lucky_stage",lucky_stage }
        };
        AuthRequest.Request(HttpConfig.room_SendLucky, data, luckyCallBack);
    }

    //送礼反馈
    private void giftCallBack(Message result)
    {
        try
        {

            // "code" comes from the pre-parsed jsonObj, while "data" is parsed again from
            // rawString with LitJson. There is no 401 branch here.
            if (Convert.ToInt32(result.jsonObj["code"]) == RoomModel.SUCCESS)
            {
                JsonData data = LitJson.JsonMapper.ToObject(result.rawString)["data"];
                ProfileInfo.Instance().player.wealth = double.Parse(data["wealth"].ToString());
                ProfileInfo.Instance().player.diamond = double.Parse(data["diamond"].ToString());
                // Wealth is clamped at zero, for example -20 becomes 0; diamond is stored as
                // received.
                if (ProfileInfo.Instance().player.wealth < 0)
                {
                    ProfileInfo.Instance().player.wealth = 0;
                }
                RoomManager.Instance().roomUI.BustProtectShow();
                RoomManager.Instance().roomUI.SyncUserProperty();
            }
            else
            {
                RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, result.jsonObj["message"].ToString(), "我知道了", null, 60);
            }
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("giftCallBack", result.rawString, e);
        }
    }

    //心意反馈
    private void luckyCallBack(Message result)
    {
        try
        {

            if (Convert.ToInt32(result.jsonObj["code"]) == RoomModel.SUCCESS)
            {
                JsonData data = LitJson.JsonMapper.ToObject(result.rawString)["data"];
                // Every field in this block must be present and parse as a number, or the catch
                // block takes over before any UI refresh.
                ProfileInfo.Instance().player.wealth = double.Parse(data["wealth"].ToString());
                ProfileInfo.Instance().player.diamond = double.Parse(data["diamond"].ToString());
                ProfileInfo.Instance().player.lucky = double.Parse(data["lucky"].ToString());
                ProfileInfo.Instance().player.lucky_stage = int.Parse(data["lucky_stage"].ToString());
                ProfileInfo.Instance().player.lucky_config.lucky =double.Parse(data["lucky_config"]["lucky"].ToString());
                ProfileInfo.Instance().player.lucky_config.wealth = double.Parse(data["lucky_config"]["wealth"].ToString());

                if (ProfileInfo.Instance().player.wealth < 0)
                {
                    ProfileInfo.Instance().player.wealth = 0;
                }
                // The bets list is refetched with null callbacks, and the room UI refreshes run
                // only after all player fields have been written.
                HttpControl.Instance.GetBetsList(null, null);
                RoomManager.Instance().roomUI.ShowHeartTip();
                RoomManager.Instance().roomUI.BustProtectShow();
                RoomManager.Instance().roomUI.SyncUserProperty();
                RoomManager.Instance().liveUI.lucky_entry.GetLuckyAll();
            }
            else
            {
                RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, result.jsonObj["message"].ToString(), "我知道了", null, 60);
            }
        }
        catch (Exception e)
        {
            AuthRequest.Instance.errorHandle("luckyCallBack", result.rawString, e);
        }
    }

    //弹幕发送
    public void barrageSend(string comment,int type = 0)
    {
        JsonObject data = new JsonObject
        {
            {"type", type },
            {"content", comment }
        };
        // The "group" flag matches the endpoint: 1 with the group route, 0 with the single-room
        // route.
        if (DorteviaResultInfo.Instance().toy_type == TOY_TYPE.GROUP)
        {
            data.Add("group", 1);
            AuthRequest.Request(HttpConfig.room_GroupSendDanmu, data, barrageQuery);
        }
        else
        {
            data.Add("group", 0);
            AuthRequest.Request(HttpConfig.room_SendDanmu, data, barrageQuery);
        }
        
    }
    /// <summary>
    /// Unlike the other callbacks, there is no try block here, so a parse error leaves this method;
    /// a success reply causes no action.
    /// </summary>
    private void barrageQuery(Message result)
    {
        JsonData r = LitJson.JsonMapper.ToObject(result.rawString);
        if (Convert.ToInt32(result.jsonObj["code"]) == RoomModel.SUCCESS)
        {
        }
        else
        {
            RoomTip.Instance.ShowTip(RoomTip.TipType.SHORT, result.jsonObj["message"].ToString(), "我知道了", null, 60);
        }
    }
}
