/// <summary>
/// 配置. The text fields keep the quotes that GetConfig's ToJson leaves on them; the urls don't.
/// </summary>
public class Config
{
    public Config()
    {
        pay = new Pay();
        bananer = new Bananer();
        rank = string.Empty;
        activity = string.Empty;
        share = string.Empty;
        rule = string.Empty;
        award = string.Empty;
        game_share = string.Empty;
    }
    public Pay pay;
    public Bananer bananer;
    /// 排行榜页面
    public string rank;
    /// 活动页面
    public string activity;
    /// 分享页面
    public string share;
    /// 规则
    public string rule;
    /// 红包说明
    public string award;
    /// 团战分享页面
    public string game_share;
    /// 红包开关 0 审核中 1 开放
    public int awardStatus;
    /// 团战开关
    public int groupStatus;
}

public class Pay
{
    public Pay()
    {

    }
    /// 首充钻石数
    public int first { get; set; }
}

public class Bananer
{
    public Bananer()
    {

    }
    /// 页面
    public string url { get; set; }
}

/// <summary>
/// 商品: type 1 钻石 (quantity 钻石, cost 人民币), type 2 魔法石 (quantity 魔法石, cost 钻石)
/// </summary>
public class Balances
{
    public Balances()
    {

    }
    public int id { get; set; }
    public string name { get; set; }
    public int quantity { get; set; }
    public int cost { get; set; }
    public int type { get; set; }
    public string ios_product_id { get; set; }
}

/// <summary>
/// 微信支付参数
/// </summary>
public class WxpayPam
{
    public WxpayPam()
    {

    }
    public string order_id { get; set; }
    public string prepayid { get; set; }
    public string noncestr { get; set; }
    public string timestamp { get; set; }
    public string sign { get; set; }
}

public class Shop_BuyDCoinInfo
{
}

public class Shop_BuyMCoinInfo
{
}
