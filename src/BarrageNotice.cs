/*
 * Holds one parsed barrage event: updateBarrage fills it and the BarrageCtr display methods read
 * it. The name, URL, broadcaster and text fields start as empty strings.
 */
using UnityEngine;

public class BarrageNotice {
    //幸运礼物阶数.
    public int lucky_gift_stage;

    /// <summary>
    /// 弹幕类型. 
    /// </summary>
    public BarrageType type;

    // 礼物编号...
    public int giftID;

    // 摇奖连送计数...
    public int user_slot;

    /// <summary>
    /// 倍数数组...
    /// </summary>
    public double[] multiple;

    public int userID;
    public string headUrl = string.Empty;
    public string nickName = string.Empty;
    public string broadcaster = string.Empty;
    public string text = string.Empty;
    public string giftName;
    public string level;

    public string winMagic;

    public BarrageNotice()
    {
    }
}
