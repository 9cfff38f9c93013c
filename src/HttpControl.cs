using System;
using System.Collections;
using cn.sharesdk.unity3d;
using LitJson;
using Pomelo.DotNetClient;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 大厅的网络请求. Each call sends its route to HttpConfig.URL with the session token, hands the reply
/// to its DorteviaResultInfo handler, then calls the caller's success or failure callback (either
/// may be null). Reads go as GET with the data in the query, changes as POST forms.
/// </summary>
public class HttpControl : MonoBehaviour
{
    public static HttpControl instance;
    public static HttpControl Instance
    {
        get { return instance; }
    }

    public enum ShareEnum
    {
        outRoom,
        rank,
        bust,
        heart,
        normal
    }

    public string token;
    public ShareSDK shareSDK;

    /// <summary>
    /// 当前分享的类型: a bust share that succeeds claims the bust protection.
    /// </summary>
    private ShareEnum shareEnum;

    /// <summary>
    /// The token is the one the login scene saved; it is taken here so that every Start can already
    /// send requests.
    /// </summary>
    void Awake()
    {
        instance = this;
        token = PlayerPrefs.GetString("token");
        DorteviaResultInfo.Instance().token = token;
        shareSDK = GetComponent<ShareSDK>();
        shareSDK.shareHandler = OnShareResultHandler;
    }

    /// <summary>
    /// 启动: app info, then the config and the player info the lobby shows.
    /// </summary>
    void Start()
    {
        PostAppInfo();
        GetConfig();
        GetPlayerInfo();
    }

    #region 发送
    private void Get(string route, JsonData data, Action<HttpMessage, Action<HttpMessage>> handler, Action succ, Action fail, int type = 0)
    {
        string url = HttpConfig.URL + route + (data == null ? string.Empty : Tool.StringAppend(data));
        StartCoroutine(Send(UnityWebRequest.Get(url), handler, succ, fail, type));
    }

    private void Post(string route, JsonData data, Action<HttpMessage, Action<HttpMessage>> handler, Action succ, Action fail)
    {
        WWWForm form = new WWWForm();
        if (data != null)
        {
            foreach (string key in data.Keys)
            {
                form.AddField(key, data[key].ToString());
            }
        }
        StartCoroutine(Send(UnityWebRequest.Post(HttpConfig.URL + route, form), handler, succ, fail, 0));
    }

    private IEnumerator Send(UnityWebRequest request, Action<HttpMessage, Action<HttpMessage>> handler, Action succ, Action fail, int type)
    {
        request.SetRequestHeader("Authorization", "Bearer " + token);
        yield return request.SendWebRequest();
        HttpResult result = new HttpResult(request.downloadHandler.text, (int)request.responseCode, type);
        handler(result, msg =>
        {
            if (msg.success)
            {
                if (succ != null)
                    succ();
            }
            else if (fail != null)
            {
                fail();
            }
        });
    }
    #endregion

    #region 启动
    private void PostAppInfo()
    {
        JsonData data = new JsonData();
        data["registration_id"] = PlayerPrefs.GetString("jpush_registration_id");
        data["platform"] = Application.platform.ToString();
        Post(HttpConfig.app_Info, data, DorteviaResultInfo.Instance().GetAppInfo, null, null);
    }

    private void GetConfig()
    {
        Get(HttpConfig.app_Config, null, DorteviaResultInfo.Instance().GetConfig, null, null);
    }
    #endregion

    #region 用户
    public void GetPlayerInfo(Action succ = null, Action fail = null)
    {
        Get(HttpConfig.user_Info, null, DorteviaResultInfo.Instance().GetPlayerInfo, succ, fail);
    }

    /// <summary>
    /// 修改名字或签名; once saved the player info is fetched again before succ, so the pages show the
    /// new text.
    /// </summary>
    public void EditorBioInfo(JsonData data, Action succ, Action fail)
    {
        Post(HttpConfig.user_Edit, data, DorteviaResultInfo.Instance().GetResponseMsg, () => GetPlayerInfo(succ, fail), fail);
    }

    /// <summary>
    /// The server answers with the player info, so the new config (new_user) is kept at once.
    /// </summary>
    public void PostUserConfig(JsonData data)
    {
        Post(HttpConfig.user_Config, data, DorteviaResultInfo.Instance().GetPlayerInfo, null, null);
    }

    public void GetOtherUserInfo(Action succ, Action fail, JsonData data)
    {
        Get(HttpConfig.user_Other, data, DorteviaResultInfo.Instance().GetOtherUserInfo, succ, fail);
    }

    public void PostRecommendUser(Action succ, Action fail, JsonData data)
    {
        Post(HttpConfig.user_Referrer, data, DorteviaResultInfo.Instance().GetResponseMsg, succ, fail);
    }

    public void GetUserRecord(Action succ, Action fail)
    {
        Get(HttpConfig.user_Record, null, DorteviaResultInfo.Instance().GetUserRecord, succ, fail);
    }

    /// <summary>
    /// 记录: data holds type (1 游戏 2 礼物 3 钻石充值 4 魔法石兑换) and, for the next page, end_time.
    /// </summary>
    public void RequestRecord(Action succ, Action fail, JsonData data)
    {
        Get(HttpConfig.user_Records, data, DorteviaResultInfo.Instance().GetRecord, succ, fail, (int)data["type"]);
    }

    /// <summary>
    /// 破产保护; the server's message is shown. The reply goes to GetResponseMsg, which calls back,
    /// as the caller waits for that to fetch the new balance.
    /// </summary>
    public void GetProtect(Action succ, Action fail)
    {
        Post(HttpConfig.user_Protect, null, DorteviaResultInfo.Instance().GetResponseMsg, succ, fail);
    }

    public void GetRecommendList(Action succ, Action fail)
    {
        Get(HttpConfig.recommend_List, null, DorteviaResultInfo.Instance().GetRecommendList, succ, fail);
    }

    public void StartDownLoadImage(string url, Image image)
    {
        StartCoroutine(DownLoadImage(url, image));
    }

    private IEnumerator DownLoadImage(string url, Image image)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        }
    }
    #endregion

    #region 主播和房间
    /// <summary>
    /// type -1 全部, -2 关注, 0 VR, 3 平面
    /// </summary>
    public void GetBroadcasterList(int type, Action succ, Action fail)
    {
        JsonData data = new JsonData();
        data["type"] = type;
        Get(HttpConfig.broadcaster_List, data, DorteviaResultInfo.Instance().GetBroadcasterList, succ, fail, type);
    }

    /// <summary>
    /// 当前主播 (DorteviaResultInfo.broadcaster_id) 的信息和守护者
    /// </summary>
    public void GetBroadcasterInfo(Action succ, Action fail)
    {
        JsonData data = new JsonData();
        data["id"] = DorteviaResultInfo.Instance().broadcaster_id;
        Get(HttpConfig.broadcaster_Info, data, DorteviaResultInfo.Instance().GetBroadcasterInfo, succ, fail);
    }

    /// <summary>
    /// 快速匹配: room, stream and the broadcaster go to DorteviaResultInfo.
    /// </summary>
    public void QuickMatch(Action succ, Action fail)
    {
        Get(HttpConfig.room_Match, null, DorteviaResultInfo.Instance().GetMatchRoom, succ, fail);
    }

    /// <summary>
    /// 进入主播房间: the room opens as the app shell's OpenRoom("url,normalLive,roomId") would open it.
    /// </summary>
    public void EnterBroadcasterRoom(string stream, string room, int device)
    {
        DorteviaResultInfo.Instance().currStreamDevice = device.ToString();
        HomeManager.instance.managerconnect.OpenRoom(stream + ",normalLive," + room);
    }

    /// <summary>
    /// 新手: a matched room opened as the "new" (teaching) room type.
    /// </summary>
    public void EnterBroadcasterRoomWithNewPlayer()
    {
        QuickMatch(() =>
        {
            DorteviaResultInfo.Instance().toy_type = TOY_TYPE.JOIN;
            HomeManager.instance.managerconnect.OpenRoom(DorteviaResultInfo.Instance().stream + ",new," + DorteviaResultInfo.Instance().room);
        }, null);
    }

    public void GetBetsList(Action succ, Action fail)
    {
        Get(HttpConfig.room_Bets, null, DorteviaResultInfo.Instance().GetBetsList, succ, fail);
    }

    public void GetGiftList(Action succ, Action fail)
    {
        Get(HttpConfig.room_Gifts, null, DorteviaResultInfo.Instance().GetGiftList, succ, fail);
    }

    public void GetLuckyGift(Action succ, Action fail)
    {
        Get(HttpConfig.room_Lucky, null, DorteviaResultInfo.Instance().GetLuckyGift, succ, fail);
    }

    /// <summary>
    /// 主播的百家乐记录: data holds broadcaster_id.
    /// </summary>
    public void GetBaccaratRecord(JsonData data, Action succ, Action fail)
    {
        Get(HttpConfig.room_Records, data, DorteviaResultInfo.Instance().GetWatchGameRecord, succ, fail);
    }
    #endregion

    #region 奖金赛
    public void GoldGameInvite(Action succ, Action fail)
    {
        Get(HttpConfig.game_Invite, null, DorteviaResultInfo.Instance().GetGoldGameShareURl, succ, fail);
    }

    /// <summary>
    /// 团战匹配 goes over the room connection.
    /// </summary>
    public void requestGroupMatch(Action<Message> action)
    {
        AuthRequest.Request(HttpConfig.room_GroupMatch, action);
    }
    #endregion

    #region 任务
    public void GetTasks(Action succ, Action fail)
    {
        Get(HttpConfig.task_List, null, DorteviaResultInfo.Instance().GetTasks, succ, fail);
    }

    /// <summary>
    /// 领取任务奖励: the message is shown and the new balances kept.
    /// </summary>
    public void FinishTasks(int id, Action succ, Action fail)
    {
        JsonData data = new JsonData();
        data["id"] = id;
        Post(HttpConfig.task_Finish, data, (msg, back) => DorteviaResultInfo.Instance().GetResponseMsg(msg, result =>
        {
            if (result.success)
                DorteviaResultInfo.Instance().GetTaskReceive((result as HttpResult).data);
            back(result);
        }), succ, fail);
    }
    #endregion

    #region 红包
    public void GetAward(Action succ, Action fail)
    {
        Get(HttpConfig.award_Info, null, DorteviaResultInfo.Instance().GetAward, succ, fail);
    }

    /// <summary>
    /// 红包换魔法石 (quota); DorteviaResultInfo.message holds the server's answer.
    /// </summary>
    public void AwardTransform(JsonData data, Action succ, Action fail)
    {
        Post(HttpConfig.award_Transform, data, DorteviaResultInfo.Instance().Withdraw, succ, fail);
    }

    /// <summary>
    /// 提现 (quota, alipay, name); DorteviaResultInfo.message holds the server's answer.
    /// </summary>
    public void AwardWithdraw(JsonData data, Action succ, Action fail)
    {
        Post(HttpConfig.award_Withdraw, data, DorteviaResultInfo.Instance().Withdraw, succ, fail);
    }
    #endregion

    #region 商城和支付
    public void ShopList(Action succ, Action fail)
    {
        Get(HttpConfig.shop_List, null, DorteviaResultInfo.Instance().GetShopList, succ, fail);
    }

    /// <summary>
    /// 钻石换魔法石 (quantity 钻石). This reply carries "result" or "errors", as GetBuyWealth reads.
    /// </summary>
    public void RechargeTransform(JsonData data, Action succ, Action fail)
    {
        Post(HttpConfig.shop_Transform, data, (msg, back) =>
        {
            bool ok = (msg as HttpResult).code == 200;
            DorteviaResultInfo.Instance().GetBuyWealth((msg as HttpResult).data, ok);
            msg.SetResult(ok);
            back(msg);
        }, succ, fail);
    }

    /// <summary>
    /// 下单 (pay_type, quantity): the WeChat Pay parameters go to DorteviaResultInfo.payPams.
    /// </summary>
    public void Payfor(JsonData data, Action succ, Action fail)
    {
        Post(HttpConfig.pay_Order, data, DorteviaResultInfo.Instance().PayforSubmit, succ, fail);
    }

    /// <summary>
    /// 查询订单 (order_id): the message is shown; a paid order's balances are kept and succ runs.
    /// </summary>
    public void OrderQuery(JsonData data, Action succ, Action fail)
    {
        Post(HttpConfig.pay_Query, data, (msg, back) => DorteviaResultInfo.Instance().PayforOrder(msg, result =>
        {
            result.SetResult(DorteviaResultInfo.Instance().OrderQuer((result as HttpResult).data));
            back(result);
        }), succ, fail);
    }
    #endregion

    #region 分享
    /// <summary>
    /// type 0 微信好友, 1 朋友圈
    /// </summary>
    public void OnShareClick(string url, int type, string title, string text, ShareEnum shareEnum)
    {
        ShareContent content = new ShareContent();
        content.SetTitle(title);
        content.SetText(text);
        content.SetUrl(url);
        content.SetShareType(ContentType.Webpage);
        Share(type, content, shareEnum);
    }

    /// <summary>
    /// The app's share page, with text as the title too.
    /// </summary>
    public void OnShareClick(int type, string text, ShareEnum shareEnum)
    {
        OnShareClick(DorteviaResultInfo.Instance().config.share, type, text, text, shareEnum);
    }

    public void OnShareClick(int type, string title, string text, string imageUrl, string url)
    {
        ShareContent content = new ShareContent();
        content.SetTitle(title);
        content.SetText(text);
        content.SetImageUrl(imageUrl);
        content.SetUrl(url);
        content.SetShareType(ContentType.Webpage);
        Share(type, content, ShareEnum.normal);
    }

    private void Share(int type, ShareContent content, ShareEnum shareEnum)
    {
        if (!shareSDK.IsClientValid(PlatformType.WeChat))
        {
            TipUtilty.ShowToast("未安装微信");
            return;
        }
        this.shareEnum = shareEnum;
        shareSDK.ShareContent(type == 0 ? PlatformType.WeChat : PlatformType.WeChatMoments, content);
    }

    private void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            TipUtilty.ShowToast("分享成功");
            if (shareEnum == ShareEnum.bust)
            {
                RoomManager.Instance().roomUI.SendUserUsedBustProtect();
            }
        }
        else if (state == ResponseState.Fail)
        {
            TipUtilty.ShowToast("分享失败");
        }
        else if (state == ResponseState.Cancel)
        {
            TipUtilty.ShowToast("取消分享");
        }
    }
    #endregion
}
