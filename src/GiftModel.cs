/// <summary>
/// 礼物
/// </summary>
public class GiftModel
{
    public GiftModel()
    {

    }
    public int id { get; set; }
    public string name { get; set; }
    /// 价格 (魔法石)
    public double wealth { get; set; }
    public string image { get; set; }
}

/// <summary>
/// 幸运值. The amounts are doubles, so the sliders that divide them get a fraction.
/// </summary>
public class LuckyGiftModel
{
    public LuckyGiftModel()
    {

    }
    /// 全部阶段奖励
    public Lucky_all[] lucky_all { get; set; }
    /// 0 已解锁 1 未解锁
    public int lucky_lock { get; set; }
    public double wealth { get; set; }
    public double lucky { get; set; }
    /// 本阶段需要的幸运值
    public double lucky_limit { get; set; }
    /// 本阶段需要的魔法石
    public double lucky_wealth { get; set; }
    /// 已领到的阶段
    public int lucky_stage { get; set; }
    /// 阶段总数
    public int lucky_stage_all { get; set; }
}

public class Lucky_all
{
    public Lucky_all()
    {

    }
    public int stage { get; set; }
    /// 需要的幸运值
    public double lucky { get; set; }
    /// 奖励
    public double wealth { get; set; }
}

/// <summary>
/// 投注套餐: wealth 单价, bet_amount 倍数乘单价 (sent as text)
/// </summary>
public class BetModel
{
    public BetModel()
    {

    }
    public int id { get; set; }
    public int wealth { get; set; }
    public int bet_type { get; set; }
    public string bet_amount { get; set; }
    public int bet_multiple { get; set; }
}
