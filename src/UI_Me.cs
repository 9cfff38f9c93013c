/*
 * Runs the profile page. Initialize asks for player info, and UIResumeInfo fills the fields from
 * playerInfo. The red packet is hidden while IOSChecking is set. The invite field appears only
 * when there is no referrer and active is not 2. Entering an id looks up that user and asks for
 * confirmation. Confirming posts the recommendation, and Success shows the name. Any failure
 * clears the field. The uid field carries the entered id between these steps.
 */
using UnityEngine;
using LitJson;
using UIFrame;
using UnityEngine.UI;

public class UI_Me : MonoBehaviour {
    public Image avatar;
    public Text name,mUid, inviteCode;//昵称,ID,邀请码
    public Text lv;
    public Slider expSlider;
    float cur_level_experience, next_level_experience;
    public Text curExe, nextExe;//当前经验,升级经验
    public Text mAward;
    public Text mReferrer, mReferrer_count;//推荐人,推荐数
    public GameObject mInvite;
    public GameObject redPacket;
    int uid;
    public void Initialize()
    {        
        // No failure callback is passed for this request.
        HttpControl.Instance.GetPlayerInfo(UIResumeInfo, null);
        IOSChecking(DorteviaResultInfo.Instance().IOSChecking);
    }
    void IOSChecking(bool isChecking)
    {
        if (isChecking)
        {
            redPacket.SetActive(false);
        }
        else
        {
            redPacket.SetActive(true);
        }
    }
    public void UIResumeInfo()
    {
        HttpControl.Instance.StartDownLoadImage(DorteviaResultInfo.Instance().playerInfo.headimgurl+ "?&imageView2/1/w/128/h/128/",avatar);
        // The invite field is hidden when a referrer exists or active equals 2.
        if (DorteviaResultInfo.Instance().playerInfo.referrer.uid != 0 || DorteviaResultInfo.Instance().playerInfo.active == 2)
        {
            mInvite.SetActive(false);
        }
        else
        {
            mInvite.SetActive(true);
            // Old listeners are removed first, so reloading the info does not stack edit handlers.
            mInvite.GetComponent<InputField>().onEndEdit.RemoveAllListeners();
            mInvite.GetComponent<InputField>().onEndEdit.AddListener((v) =>
            {
                OnEndEditor();
            });
        }
        if (DorteviaResultInfo.Instance().playerInfo.referrer.uid == 0)
        {
            // A referrer uid of 0 shows "无" as the referrer name.
            mReferrer.text = "无";
        }
        else
        {
            mReferrer.GetComponent<Text>().enabled = true;
            mReferrer.text = DorteviaResultInfo.Instance().playerInfo.referrer.username.ToString();
            mInvite.SetActive(false);
        }
        name.text = DorteviaResultInfo.Instance().playerInfo.username;
        mUid.text = DorteviaResultInfo.Instance().playerInfo.uid.ToString();
        lv.text = "LV."+ DorteviaResultInfo.Instance().playerInfo.level.ToString();
        cur_level_experience = DorteviaResultInfo.Instance().playerInfo.level_config.experience_low;
        next_level_experience = DorteviaResultInfo.Instance().playerInfo.level_config.experience_up;
        curExe.text = cur_level_experience.ToString();
        nextExe.text = next_level_experience.ToString();
        // Fills the slider with the low bound over the upper bound; 200 and 500 give 0.4.
        expSlider.value = cur_level_experience/next_level_experience;
        // The invite code shown is the player's own uid.
        inviteCode.text = DorteviaResultInfo.Instance().playerInfo.uid.ToString();
        mReferrer_count.text = DorteviaResultInfo.Instance().playerInfo.referrer_count.ToString();
        mAward.text = DorteviaResultInfo.Instance().playerInfo.award.ToString();
    }
    public void OnEndEditor()
    {
        // onEndEdit also fires when the field loses focus; an empty or non-numeric entry is cleared
        // and nothing is looked up.
        int code;
        if (!int.TryParse(mInvite.GetComponent<InputField>().text, out code))
        {
            Failure();
            return;
        }
        uid = code;
        JsonData jd = new JsonData();
        jd["uid"] = uid;
        HttpControl.Instance.GetOtherUserInfo(Succ,Failure,jd);
    }
    void Succ()
    {
        // Confirming calls OnClick, and cancelling calls Failure, which clears the field.
        RoomTip.Instance.ShowHint("我的推荐人: "+ DorteviaResultInfo.Instance().mOherUser.username.ToString(), "确定", "取消", OnClick, Failure, true);
    }
    public void OnClick()
    {
        JsonData jd = new JsonData();
        // Reuses the uid saved by OnEndEditor.
        jd["uid"] = uid;
        HttpControl.Instance.PostRecommendUser(Success, Failure,jd);
    }
    void Success()
    {
        mReferrer.GetComponent<Text>().enabled = true;
        mReferrer.text = DorteviaResultInfo.Instance().mOherUser.username.ToString();
        mInvite.SetActive(false);
    }
    void Failure()
    {
        mInvite.GetComponent<InputField>().text =string.Empty;
    }
    public void Copy()
    {
        // Copies the player's own uid and shows a toast when the copy succeeds.
        Tool.CopyToClipboard(DorteviaResultInfo.Instance().playerInfo.uid.ToString(), CopySuccess);
    }
    void CopySuccess()
    {
        TipUtilty.ShowToast("复制成功");
    }
}
