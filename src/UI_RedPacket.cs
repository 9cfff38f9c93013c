using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The red packet page's award balance. Init shows the page and asks for the award; Close hides it
/// while the exchange panel is up.
/// </summary>
public class UI_RedPacket : MonoBehaviour
{
    public Text mAward;

    public void Init()
    {
        HomeManager.instance.Open(gameObject);
        HttpControl.Instance.GetAward(ShowAward, null);
    }

    void ShowAward()
    {
        mAward.text = DorteviaResultInfo.Instance().mAward.award.ToString();
    }

    /// <summary>
    /// GetAward appends the award records, so the ones kept are dropped before the next Init.
    /// </summary>
    public void Resume()
    {
        DorteviaResultInfo.Instance().awardRecList.Clear();
    }

    public void Close()
    {
        HomeManager.instance.Close(gameObject);
    }
}
