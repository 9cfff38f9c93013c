/// <summary>
/// 服务器地址和接口名. The address is a setting: whoever starts the app (the host, a test) sets
/// host, httpPort and roomPort before the first request; nothing here names a server.
/// </summary>
public class HttpConfig
{
    #region 服务器
    /// <summary>
    /// The one address for both connections: URL pairs it with httpPort for the lobby, and
    /// AuthRequest opens the room connection on it with roomPort. An unset port stays 0, so both
    /// ports need setting too.
    /// </summary>
    public static string host = "127.0.0.1";
    /// 大厅 HTTP 端口
    public static int httpPort;
    /// 房间长连接端口
    public static int roomPort;

    /// <summary>
    /// Built again on every read, so a host or port set later reaches the next request without a
    /// restart.
    /// </summary>
    public static string URL
    {
        get { return "http://" + host + ":" + httpPort + "/"; }
    }
    #endregion

    #region 大厅 HTTP 接口
    /// <summary>
    /// Lobby paths, relative and without a leading slash, in the form resource/action.
    /// </summary>
    public static string app_Info = "app/info";
    public static string app_Config = "app/config";
    public static string user_Info = "user/info";
    public static string user_Edit = "user/edit";
    public static string user_Config = "user/config";
    public static string user_Other = "user/other";
    public static string user_Referrer = "user/referrer";
    public static string user_Record = "user/record";
    public static string user_Records = "user/records";
    public static string user_Protect = "user/protect";
    public static string broadcaster_List = "broadcaster/list";
    public static string broadcaster_Info = "broadcaster/info";
    public static string room_Match = "room/match";
    public static string room_Bets = "room/bets";
    public static string room_Gifts = "room/gifts";
    public static string room_Lucky = "room/lucky";
    public static string room_Records = "room/records";
    public static string task_List = "task/list";
    public static string task_Finish = "task/finish";
    public static string award_Info = "award/info";
    public static string award_Transform = "award/transform";
    public static string award_Withdraw = "award/withdraw";
    public static string recommend_List = "recommend/list";
    public static string shop_List = "shop/list";
    public static string shop_Transform = "shop/transform";
    public static string pay_Order = "pay/order";
    public static string pay_Query = "pay/query";
    public static string game_Invite = "game/invite";
    #endregion

    #region 房间接口
    /// 进入房间 {room}: data {room, player, broadcaster, player_value, broadcaster_value, skills}; a group room has a group_time
    public static string room_Entry = "connector.entryHandler.entry";
    /// <summary>
    /// Room routes use Pomelo's server.handler.method form and are passed as the route to
    /// AuthRequest.Request. room_Entry above goes to the connector server; these go to the room
    /// server's roomHandler.
    /// </summary>
    public static string room_Leave = "room.roomHandler.leave";
    public static string room_Bet = "room.roomHandler.bet";
    public static string room_Draw = "room.roomHandler.draw";
    public static string room_DrawFinish = "room.roomHandler.drawFinish";
    public static string room_SendGift = "room.roomHandler.sendGift";
    public static string room_SendLucky = "room.roomHandler.sendLucky";
    public static string room_SendDanmu = "room.roomHandler.sendDanmu";
    public static string room_SendSlot = "room.roomHandler.sendSlot";
    public static string room_AcceptGame = "room.roomHandler.acceptGame";
    /// 关注主播 {broadcaster_id}
    public static string room_Follow = "room.roomHandler.follow";
    /// 团战房间数据: data as room_Entry's
    public static string room_GroupData = "room.groupHandler.roomData";
    /// <summary>
    /// Group-room routes sit on groupHandler, and several share their method names with roomHandler
    /// routes (bet, draw, sendGift, sendDanmu). Changing one side does not change the other.
    /// </summary>
    public static string room_GroupMatch = "room.groupHandler.match";
    public static string room_GroupBet = "room.groupHandler.bet";
    public static string room_GroupTicket = "room.groupHandler.ticket";
    public static string room_GroupDraw = "room.groupHandler.draw";
    public static string room_GroupSendGift = "room.groupHandler.sendGift";
    public static string room_GroupSendDanmu = "room.groupHandler.sendDanmu";
    #endregion
}
