/*
 * Fills the broadcaster panel. Init asks HttpControl for the broadcaster's info, with ShowInfo as
 * the callback, and ShowInfo reads it from DorteviaResultInfo into the name, fans, picture,
 * guardian rows and WeChat badge. Following sends the broadcaster id to the server. On a success
 * code, FollowBack sets follow to 1 in both DorteviaResultInfo and ProfileInfo and swaps the
 * button for the followed mark. Otherwise the server's message shows as a two-second tip.
 * Unlocking the WeChat only sets the local status and shows the badge.
 */
using System;
using LitJson;
using Pomelo.DotNetClient;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主播信息: the broadcaster's name, picture, fans and guardians, following the broadcaster, and
/// the broadcaster's WeChat once unlocked.
/// </summary>
public class UI_DealerInfo : MonoBehaviour
{
    public Text dealerName;
    public Text fans;
    public Image head;
    public GameObject followBtn;
    public GameObject followed;
    public GameObject wechat;
    public Fansdata[] guardians;

    public void Init()
    {
        HttpControl.Instance.GetBroadcasterInfo(ShowInfo, null);
    }

    private void ShowInfo()
    {
        BroadcasterInfo info = DorteviaResultInfo.Instance().broadcasterInfo;
        dealerName.text = info.name;
        fans.text = info.fans.ToString();
        ShowFollow(info.follow);
        HttpControl.Instance.StartDownLoadImage(Tool.PictureSplice(info.headimgurl, 128, 128), head);
        // Guardian rows beyond the list are hidden.
        for (int i = 0; i < guardians.Length; i++)
        {
            if (i < info.guardianList.Count)
            {
                guardians[i].gameObject.SetActive(true);
                guardians[i].SetData(info.guardianList, i);
            }
            else
            {
                guardians[i].gameObject.SetActive(false);
            }
        }
        wechat.SetActive(DorteviaResultInfo.Instance().wechatStatus == 1);
    }

    /// <summary>
    /// A follow of 0 shows the follow button, and any other value shows the followed mark.
    /// </summary>
    private void ShowFollow(int follow)
    {
        followBtn.SetActive(follow == 0);
        followed.SetActive(follow != 0);
    }

    //关注主播
    public void OnClickFollowOnHead()
    {
        JsonObject data = new JsonObject
        {
            { "broadcaster_id", DorteviaResultInfo.Instance().broadcaster_id },
        };
        AuthRequest.Request(HttpConfig.room_Follow, data, FollowBack);
    }

    private void FollowBack(Message result)
    {
        try
        {
            JsonData r = JsonMapper.ToObject(result.rawString);
            if (int.Parse(r["code"].ToString()) == RoomModel.SUCCESS)
            {
                DorteviaResultInfo.Instance().broadcasterInfo.follow = 1;
                ProfileInfo.Instance().broadcaster.follow = 1;
                ShowFollow(1);
            }
            else
            {
                RoomTip.Instance.ShowTip(r["message"].ToString(), 2f);
            }
        }
        catch (Exception e)
        {
            // A missing field or a code that is not a number lands here, and the raw reply goes to
            // the shared error handler.
            AuthRequest.Instance.errorHandle("FollowBack", result.rawString, e);
        }
    }

    //解锁主播微信
    public void UnLockDealerWecht()
    {
        DorteviaResultInfo.Instance().wechatStatus = 1;
        wechat.SetActive(true);
    }
}
