using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One broadcaster of a list row: head, name, viewers and whether the broadcaster is offline.
/// Tapping it enters the broadcaster's room.
/// </summary>
public class UI_Brdata : MonoBehaviour
{
    public Image mHead;
    public Text mName;
    public Text mViewer;
    public GameObject mOffline;
    public Button mButton;

    BroadCaster broadcaster;

    public void SetData(List<BroadCaster> list, int index)
    {
        broadcaster = list[index];
        mName.text = broadcaster.name;
        mViewer.text = broadcaster.viewer_count.ToString();
        mOffline.SetActive(broadcaster.online == 0);
        HttpControl.Instance.StartDownLoadImage(Tool.PictureSplice(broadcaster.headimgurl, 256, 256), mHead);
        // A reused row drops the last broadcaster's listener first.
        mButton.onClick.RemoveAllListeners();
        mButton.onClick.AddListener(EnterRoom);
    }

    /// <summary>
    /// The room reads its broadcaster from DorteviaResultInfo, as after a quick match; gameType 0 is
    /// watching.
    /// </summary>
    void EnterRoom()
    {
        DorteviaResultInfo.Instance().broadcaster_id = broadcaster.id;
        DorteviaResultInfo.Instance().broadcasterHead = broadcaster.headimgurl;
        DorteviaResultInfo.Instance().currStreamType = broadcaster.stream_type;
        DorteviaResultInfo.Instance().room = broadcaster.room;
        DorteviaResultInfo.Instance().stream = broadcaster.stream;
        DorteviaResultInfo.Instance().gameType = 0;
        HttpControl.Instance.EnterBroadcasterRoom(broadcaster.stream, broadcaster.room, 0);
    }
}
