using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One shop row: a diamond pack (bought for yuan), a magic-stone pack (bought for diamonds) or the
/// row that turns all diamonds into magic stones. Its button runs PayforEvent, which UI_Shop sets.
/// </summary>
public class Moneydata : MonoBehaviour
{
    public Text mName;
    public Text mQuantity;
    public Text mCost;
    public Image mImage;
    public Button mButton;

    public Action PayforEvent;
    public Balances balances;

    /// <summary>
    /// The first top-up pack.
    /// </summary>
    public void SetBanlance(Balances balances)
    {
        this.balances = balances;
        Show("¥" + balances.cost);
    }

    /// <summary>
    /// Row i of the list; type 0 is a diamond pack, 1 a magic-stone pack.
    /// </summary>
    public void SetBanlance(int i, List<Balances> list, int type)
    {
        balances = list[i];
        Show(type == 0 ? "¥" + balances.cost : balances.cost + "钻石");
    }

    public void SetFirstMagic()
    {
        mName.text = "全部兑换";
        mQuantity.text = string.Empty;
        mCost.text = DorteviaResultInfo.Instance().playerInfo.diamond + "钻石";
        AddListener();
    }

    public void SetBanlanceImage(Sprite sprite)
    {
        mImage.sprite = sprite;
    }

    /// <summary>
    /// Packs past the last picture keep the last one.
    /// </summary>
    public void SetBanlanceImage(int i, Sprite[] sprites)
    {
        mImage.sprite = sprites[Mathf.Min(i, sprites.Length - 1)];
    }

    void Show(string cost)
    {
        mName.text = balances.name;
        mQuantity.text = balances.quantity.ToString();
        mCost.text = cost;
        AddListener();
    }

    void AddListener()
    {
        mButton.onClick.RemoveAllListeners();
        mButton.onClick.AddListener(() =>
        {
            PayforEvent();
        });
    }
}
