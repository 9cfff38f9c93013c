using System.Collections.Generic;

/// <summary>
/// 玩家信息 (user info). level_config, referrer and game_config are made here, so they are never
/// null after mapping even when the reply leaves them out.
/// </summary>
public class DorteviaPlayerInfo
{
    public DorteviaPlayerInfo()
    {
        level_config = new Level_config();
        referrer = new Referrer();
        game_config = new Game_config();
    }
    /// 用户编号 (邀请码)
    public int uid { get; set; }
    /// 用户名
    public string username { get; set; }
    /// 头像
    public string headimgurl { get; set; }
    /// 签名
    public string bio { get; set; }
    /// 生日
    public string birthday { get; set; }
    /// 等级
    public int level { get; set; }
    /// 等级排名
    public int level_rank { get; set; }
    /// 胜率排名
    public int win_rank { get; set; }
    /// 魔法石
    public double wealth { get; set; }
    /// 钻石
    public int diamond { get; set; }
    /// 红包余额
    public double award { get; set; }
    /// 活跃状态 0,1 审核中 2 活跃
    public int active { get; set; }
    /// 推荐人数
    public int referrer_count { get; set; }
    /// 等级经验
    public Level_config level_config { get; set; }
    /// 推荐人
    public Referrer referrer { get; set; }
    /// 游戏配置
    public Game_config game_config { get; set; }
}

public class Level_config
{
    public Level_config()
    {

    }
    /// 当前经验
    public float experience_low { get; set; }
    /// 升级经验
    public float experience_up { get; set; }
}

/// <summary>
/// uid 0 means no referrer yet.
/// </summary>
public class Referrer
{
    public Referrer()
    {
        this.username = string.Empty;
    }
    public int uid { get; set; }
    public string username { get; set; }
}

public class Game_config
{
    public Game_config()
    {

    }
    /// 新手 1 是
    public int new_user { get; set; }
    /// 首充 1 还未首充
    public int recharge_first { get; set; }
    /// 免费团战次数
    public int free_group_game { get; set; }
}

/// <summary>
/// 推荐的用户 (a row of the recommend list)
/// </summary>
public class User_data
{
    public User_data()
    {

    }
    public int id { get; set; }
    public int uid { get; set; }
    public string username { get; set; }
    /// 0,1 审核中 2 活跃
    public int active { get; set; }
    /// 已玩局数
    public int game_count { get; set; }
    /// 目标局数
    public int game_target { get; set; }
    /// 幸运阶段
    public int lucky_stage { get; set; }
}

public class RecommendUser
{
    public RecommendUser()
    {
        user = new User_data();
    }
    public User_data user { get; set; }
}

public class RecommendInfo
{
    public RecommendInfo()
    {

    }
    /// 推荐总人数
    public int total { get; set; }
}

/// <summary>
/// 其他用户信息
/// </summary>
public class OtherUser
{
    public OtherUser()
    {
        this.username = string.Empty;
    }
    public int uid { get; set; }
    public string username { get; set; }
    public string headimgurl { get; set; }
    public string bio { get; set; }
    public int level { get; set; }
}

/// <summary>
/// 用户战绩
/// </summary>
public class UserRecord
{
    public UserRecord()
    {
        level_config = new Level_config();
    }
    public int level { get; set; }
    /// 参与局数
    public int turns { get; set; }
    /// 绝处逢生
    public int blackjack { get; set; }
    /// 幸运星
    public int luckystar { get; set; }
    /// 赢得魔法石
    public double win_wealth { get; set; }
    public Level_config level_config { get; set; }
}

/// <summary>
/// 每日任务 status 0 未完成 1 未领取 2 已领取
/// </summary>
public class Taskdata
{
    public Taskdata()
    {

    }
    public int id { get; set; }
    public string description { get; set; }
    /// 奖励魔法石
    public int wealth { get; set; }
    public int status { get; set; }
    /// 当前完成数
    public int number { get; set; }
    /// 目标完成数
    public int stage { get; set; }
}

public class VersionInfo
{
}

public class DeviceInfoConfig
{
}

public class Notice
{
}

/// <summary>
/// 等级阶段 (the task panel's level line)
/// </summary>
public class LevelStage
{
    public LevelStage()
    {
        this.stage_description = string.Empty;
    }
    public int level { get; set; }
    /// 本阶段的最高等级
    public int current_stage_level { get; set; }
    public string stage_description { get; set; }
}

public class Errors
{
    public string message { get; set; }
}

public class PayCallBack
{
    public string message { get; set; }
}
