using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One seat of the gold game lobby. Setdata(0) seats the player and Setdata(1) the matched
/// broadcaster; a ranked player is seated from the rank data; Setdata(true) shows the free seat that
/// waits for an invited player.
/// </summary>
public class UI_GoldGamePlayerdata : MonoBehaviour
{
    public Image head;
    public Text mName;
    public Text mPoint;
    public GameObject waiting;

    public void Setdata(int index)
    {
        waiting.SetActive(false);
        mPoint.text = string.Empty;
        if (index == 0)
        {
            mName.text = DorteviaResultInfo.Instance().playerInfo.username;
            HttpControl.Instance.StartDownLoadImage(Tool.PictureSplice(DorteviaResultInfo.Instance().playerInfo.headimgurl, 128, 128), head);
        }
        else
        {
            mName.text = DorteviaResultInfo.Instance().goldGame.name;
            HttpControl.Instance.StartDownLoadImage(Tool.PictureSplice(DorteviaResultInfo.Instance().goldGame.headimgurl, 128, 128), head);
        }
    }

    public void Setdata(int index, List<RoomModel.Game_rank> list)
    {
        waiting.SetActive(false);
        mName.text = list[index].username;
        mPoint.text = list[index].player_point.ToString();
        HttpControl.Instance.StartDownLoadImage(Tool.PictureSplice(list[index].headimgurl, 128, 128), head);
    }

    public void Setdata(bool isWaiting)
    {
        waiting.SetActive(isWaiting);
        mName.text = string.Empty;
        mPoint.text = string.Empty;
    }
}
