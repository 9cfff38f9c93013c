/// <summary>
/// 记录 (records). created is the server's "yyyy-MM-dd HH:mm:ss" time, which the record pages turn
/// into the next page's end_time through Tool.GetTimeStamp.
/// </summary>
public class Record_game
{
    public Record_game()
    {

    }
    public string created { get; set; }
    /// 主播名字
    public string name { get; set; }
    /// 投注
    public double player_bet { get; set; }
    /// 输赢的魔法石
    public double win_wealth { get; set; }
    /// 输赢 Win-赢 Lose-输 Draw-和
    public string victory { get; set; }
}

public class Record_gift
{
    public Record_gift()
    {

    }
    public string created { get; set; }
    /// 主播名字
    public string name { get; set; }
    public string gift_name { get; set; }
    /// 花费
    public double wealth { get; set; }
}

/// <summary>
/// 钻石充值记录: quantity 钻石, cost 人民币
/// </summary>
public class Record_DiamondRecharge
{
    public Record_DiamondRecharge()
    {

    }
    public string created { get; set; }
    public int quantity { get; set; }
    public int cost { get; set; }
}

/// <summary>
/// 魔法石兑换记录: quantity 魔法石, cost 钻石
/// </summary>
public class Record_WealthRecharge
{
    public Record_WealthRecharge()
    {

    }
    public string created { get; set; }
    public int quantity { get; set; }
    public int cost { get; set; }
}

public class Record_payfor
{
}

/// <summary>
/// 红包
/// </summary>
public class Award
{
    public Award()
    {

    }
    /// 红包余额
    public double award { get; set; }
}

/// <summary>
/// 红包记录
/// </summary>
public class AwardRecords
{
}
