using System.Collections.Generic;

/// <summary>
/// 主播列表的一项
/// </summary>
public class BroadCaster
{
    public BroadCaster()
    {

    }
    /// 主播 id
    public int id { get; set; }
    /// 名字
    public string name { get; set; }
    /// 头像
    public string headimgurl { get; set; }
    /// 房间号
    public string room { get; set; }
    /// 直播流
    public string stream { get; set; }
    /// 直播流类型 0：VR  1：2D
    public int stream_type { get; set; }
    /// 在线 1在线 0掉线
    public int online { get; set; }
    /// 观看人数
    public int viewer_count { get; set; }
}

/// <summary>
/// 主播详情; guardianList is filled from the reply's "guardian" array, not by the mapping.
/// </summary>
public class BroadcasterInfo
{
    public BroadcasterInfo()
    {
        guardianList = new List<Guardian>();
    }
    public string name { get; set; }
    public string headimgurl { get; set; }
    /// 是否关注
    public int follow { get; set; }
    /// 粉丝数
    public int fans { get; set; }
    /// 守护者
    public List<Guardian> guardianList { get; set; }
}

public class Guardian
{
    public Guardian()
    {

    }
    public int id { get; set; }
    public string username { get; set; }
    public string headimgurl { get; set; }
}

/// <summary>
/// 奖金赛匹配到的主播
/// </summary>
public class GoldGameEnter
{
    public GoldGameEnter()
    {

    }
    public string name { get; set; }
    public string headimgurl { get; set; }
    /// 门票
    public int ticket { get; set; }
}

/// <summary>
/// 主播的百家乐记录; records hold 1 主播赢, 0 和, -1 玩家赢.
/// </summary>
public class BaccaratRecords
{
    public BaccaratRecords()
    {
        records = new List<int>();
    }
    public List<int> records { get; set; }
    public int win { get; set; }
    public int tie { get; set; }
    public int lose { get; set; }
    public int miracle { get; set; }
    public int busted { get; set; }
}
