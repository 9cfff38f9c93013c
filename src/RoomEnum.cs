/// <summary>
/// 房间状态, set from the status string the server sends (RoomModel.STATUS).
/// </summary>
public enum SCENESTATUS
{
    INIT,               //init 准备
    BETTING,            //betting 下注
    PLAYER_TURN,        //player_turn 玩家回合
    BROADCASTER_TURN,   //broadcaster_turn 主播回合
}

/// <summary>
/// 打开下注界面的方式: INTO on entering the room while betting runs, INSIDE when the betting
/// push arrives in the room.
/// </summary>
public enum SHOW_BET
{
    INTO,
    INSIDE,
}

/// <summary>
/// 房间玩法: GROUP 团战, JOIN 参战, WATCH 观战
/// </summary>
public enum TOY_TYPE
{
    JOIN,
    WATCH,
    GROUP,
}

public enum WHO
{
    PLAYER,
    BROADCASTER,
}

/// <summary>
/// 牌桌回合
/// </summary>
public enum Round
{
    READY,
    USER,
    DEALER,
}

/// <summary>
/// 一局结果
/// </summary>
public enum RESULT
{
    win,
    tie,
    lose,
}

/// <summary>
/// 直播流类型, the numbers DorteviaResultInfo.currStreamType holds: 1 官方流 (RTMP), 2 手机推流 (HLS,
/// shown on the flat pane).
/// </summary>
public enum ConfigStreamType
{
    UNITY = 0,
    RTMP = 1,
    HLS = 2,
}
