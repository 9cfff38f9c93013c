/*
 * Holds one shared snapshot of card-game state for two sides, a player and a broadcaster, plus
 * four skill flags, and offers read-only accessors over it. Card.Instance creates the single Card
 * on first read, and every caller then shares its Skills object and its two Deck objects, whose
 * properties are public and settable. The getters read value, busted and platform from the
 * matching Deck. Platform lookups return -1 for an empty array or an out-of-range index, and the
 * "Value" variants multiply the stored entry by 5.
 */
using UnityEngine;

/// <summary>
/// Four integer flags; useSkill counts a flag as set only when it equals exactly 1.
/// </summary>
public class Skills
{
    public int doubled { get; set; }
    public int surrender { get; set; }
    public int switched { get; set; }
    public int breaked { get; set; }
}

/// <summary>
/// State for one side: a total, a bust flag where any nonzero value means busted, a special flag
/// and an array of platform card indices.
/// </summary>
public class Deck
{
    /// <summary>
    /// 价值
    /// </summary>
    public int value { get; set; }
    /// <summary>
    /// 破产
    /// </summary>
    public int busted { get; set; }
    /// <summary>
    /// 触发特权
    /// </summary>
    public int special { get; set; }
    /// <summary>
    /// 平台牌 {1,3,2,9}
    /// </summary>
    public int[] platform { get; set; }
}

public class Card
{

    /// <summary>
    /// Backing field for the lazy singleton; it stays null until Instance is first read.
    /// </summary>
    private static Card card;

    public Skills skills = new Skills();
    public Deck player_value = new Deck();
    public Deck broadcaster_value = new Deck();


    /// <summary>
    /// Private, so Instance is the only way to obtain a Card.
    /// </summary>
    private Card()
    {}
    public static Card Instance
    {
        get
        {
            if (card == null)
            {
                card = new Card();
            }
            return card;
        }
    }

    #region 玩家牌
    /// <summary>
    /// 玩家是否爆牌
    /// </summary>
    /// <returns></returns>
    public bool getPlayerBusted()
    {
        // Any nonzero value counts as busted, so 1 and -1 both return true.
        if (player_value.busted == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 玩家总牌值
    /// </summary>
    /// <returns></returns>
    public int getPDValue()
    {
        return player_value.value;
    }
    /// <summary>
    /// 玩家平台牌张数
    /// </summary>
    /// <returns></returns>
    public int getPCCount()
    {
        // platform must be assigned first, because a new Deck leaves it null and reading Length on
        // null throws.
        return player_value.platform.Length;
    }
    /// <summary>
    /// 玩家获取平台牌点数
    /// </summary>
    /// <returns></returns>
    public int getPCValue()
    {
        // An empty platform yields -1 as a "no card" marker; otherwise the last entry is scaled,
        // e.g. {1,3,2,9} gives 9*5 = 45.
        if (player_value.platform.Length == 0)
        {
            return -1;
        }
        return player_value.platform[player_value.platform.Length - 1] * 5;
    }
    /// <summary>
    /// 获取平台牌Index
    /// </summary>
    /// <returns></returns>
    public int getPCIndex()
    {
        // Same last entry as getPCValue but unscaled, e.g. {1,3,2,9} gives 9.
        if (player_value.platform.Length == 0)
        {
            return -1;
        }
        return player_value.platform[player_value.platform.Length - 1];
    }

    /// <summary>
    /// Looks up by position: index 1 on {1,3,2,9} gives 3*5 = 15, while -1 or any index &gt;=
    /// Length gives -1.
    /// </summary>
    public int getPOValue(int index)
    {
        //下表越界不存在
        if (index < 0 || index >= player_value.platform.Length)
        {
            return -1;
        }
        return player_value.platform[index] * 5;
    }

    /// <summary>
    /// Unscaled form of getPOValue: index 1 on {1,3,2,9} gives 3.
    /// </summary>
    public int getPOIndex(int index)
    {
        //下表越界不存在
        if (index < 0 || index >= player_value.platform.Length)
        {
            return -1;
        }
        return player_value.platform[index];
    }

    #endregion


    //--------------------------


    #region 主播牌

    /// <summary>
    /// 发牌者是否爆牌
    /// </summary>
    /// <returns></returns>
    public bool getBroadcasterBusted()
    {
        // Broadcaster mirror of getPlayerBusted: any nonzero busted value returns true.
        if (broadcaster_value.busted == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 发牌者总牌值
    /// </summary>
    /// <returns></returns>
    public int getBDValue()
    {
        return broadcaster_value.value;
    }
    /// <summary>
    /// 发牌者平台牌张数
    /// </summary>
    /// <returns></returns>
    public int getBCCount()
    {
        return broadcaster_value.platform.Length;
    }
    /// <summary>
    /// 发牌者获取平台牌点数
    /// </summary>
    /// <returns></returns>
    public int getBCValue()
    {
        // Broadcaster mirror of getPCValue: -1 when empty, else the last entry times 5.
        if (broadcaster_value.platform.Length == 0)
        {
            return -1;
        }
        return broadcaster_value.platform[broadcaster_value.platform.Length - 1] * 5;
    }
    /// <summary>
    /// 获取平台牌Index
    /// </summary>
    /// <returns></returns>
    public int getBCIndex()
    {
        if (broadcaster_value.platform.Length == 0)
        {
            return -1;
        }
        return broadcaster_value.platform[broadcaster_value.platform.Length - 1];
    }

    /// <summary>
    /// Bounds-checked broadcaster lookup; out-of-range indexes return -1, valid ones return the
    /// entry times 5.
    /// </summary>
    public int getBOValue(int index)
    {
        //下表越界不存在
        if (index < 0 || index >= broadcaster_value.platform.Length)
        {
            return -1;
        }
        return broadcaster_value.platform[index] * 5;
    }
    #endregion

    /// <summary>
    /// 技能使用来标识提示框是否关闭和弹出
    /// </summary>
    /// <returns></returns>
    public bool useSkill()
    {
        // Each flag is compared to exactly 1, so a flag holding 2 does not count as a used skill.
        if (skills.doubled == 1 || skills.surrender == 1 || skills.switched == 1 || skills.breaked == 1)
        {
            return true;
        }
        return false;
    }
}
