/// <summary>
/// 弹幕类型: the numbers are the "type" the server sends and that barrageSend sends back
/// (0 for typed chat, 5 for a share notice).
/// </summary>
public enum BarrageType
{
    NomarlChat = 0,     //普通聊天
    RMBChat = 1,        //付费聊天
    NomarlGift = 2,     //礼物
    HeartGift = 3,      //爱心
    WinGame = 4,        //赢得游戏
    SystemMessage = 5,  //系统消息 (分享)
    GetIntoRoom = 6,    //进入房间
    SpecialCard = 7,    //奇迹 幸运星
    Slot = 8,           //摇奖
    Follow = 9,         //关注主播
    RequestGame = 10,   //请求游戏
}
