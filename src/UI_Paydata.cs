using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One recharge record row: a diamond top-up (diamonds for yuan) or a magic-stone exchange (magic
/// stones for diamonds).
/// </summary>
public class UI_Paydata : MonoBehaviour
{
    public Text mTime;
    public Text mQuantity;
    public Text mCost;

    public void SetData(List<Record_DiamondRecharge> list, int index)
    {
        mTime.text = list[index].created;
        mQuantity.text = list[index].quantity + "钻石";
        mCost.text = "¥" + list[index].cost;
    }

    public void SetData(List<Record_WealthRecharge> list, int index)
    {
        mTime.text = list[index].created;
        mQuantity.text = list[index].quantity + "魔法石";
        mCost.text = list[index].cost + "钻石";
    }
}
