using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One gift record row: when, to which broadcaster, the gift and what it cost in magic stones.
/// </summary>
public class UI_Giftdata : MonoBehaviour
{
    public Text mTime;
    public Text mName;
    public Text mGift;
    public Text mWealth;

    public void SetData(List<Record_gift> list, int index)
    {
        mTime.text = list[index].created;
        mName.text = list[index].name;
        mGift.text = list[index].gift_name;
        mWealth.text = Tool.toPointMiriade((long)list[index].wealth);
    }
}
