using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Another user's page: avatar, name, uid, level and bio of the user with the given id.
/// </summary>
public class UI_OtherUserInfo : MonoBehaviour
{
    public Image avatar;
    public Text mName;
    public Text mUid;
    public Text lv;
    public Text bio;

    public void Init(int id)
    {
        JsonData jd = new JsonData();
        jd["id"] = id;
        HttpControl.Instance.GetOtherUserInfo(Show, null, jd);
    }

    void Show()
    {
        OtherUser user = DorteviaResultInfo.Instance().mOherUser;
        HttpControl.Instance.StartDownLoadImage(Tool.PictureSplice(user.headimgurl, 128, 128), avatar);
        mName.text = user.username;
        mUid.text = user.uid.ToString();
        lv.text = "LV." + user.level;
        bio.text = user.bio;
    }

    /// <summary>
    /// Blanks the page, so the next user's page never shows this one's data while it loads.
    /// </summary>
    public void Close()
    {
        mName.text = string.Empty;
        mUid.text = string.Empty;
        lv.text = string.Empty;
        bio.text = string.Empty;
    }
}
