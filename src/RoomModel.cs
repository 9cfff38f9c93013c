/// <summary>
/// Holds the client's view of one room as a lazily created singleton: Instance builds the object on
/// first access and returns that same object afterwards, so every caller shares one roomData. The
/// static difftime and STATUS fields live on the type and are shared without going through
/// Instance. The nested classes are plain property bags for room, player, broadcaster, gift, bet
/// and ranking data. They refer to one another: RoomData holds RoomConfig, Bet_rank, Player_rank,
/// Watch_rank and Bet_player, and several player types inherit id, type, level, username and
/// headimgurl from PlayerBase.
/// </summary>
public class RoomModel
{
    /// <summary>
    /// Private, so outside code can only get an object through Instance.
    /// </summary>
    private RoomModel()
    {

    }

    public static int difftime;     //服务器与本地的时间差

    /// <summary>
    /// Static and shared program-wide, kept apart from roomData.status, which stores the status as
    /// a string.
    /// </summary>
    public static SCENESTATUS STATUS;

    /// <summary>
    /// The first read finds roomModel null and creates the object; every later read returns that
    /// same object.
    /// </summary>
    public static RoomModel Instance
    {
        get
        {
            if (roomModel == null)
            {
                roomModel = new RoomModel();
            }
            return roomModel;
        }
    }


    /// <summary>
    /// Compile-time constants, so their values are copied into any code that uses them.
    /// </summary>
    public const int SUCCESS = 200;
    public const int FAIL = 500;

    /// <summary>
    /// Backing field for Instance, null until Instance is first read.
    /// </summary>
    private static RoomModel roomModel = null;

    /// <summary>
    /// Created together with the singleton, so it is never null after Instance, but its reference
    /// properties start null and its numbers start at zero.
    /// </summary>
    public RoomData roomData = new RoomData();

    /// <summary>
    /// No constructor sets values, so room, status, config and every array stay null until
    /// assigned.
    /// </summary>
    public class RoomData
    {
        // 房间号
        public string room { get; set; }
        //本轮已经进行的次数
        public int turns { get; set; }
        //本场（本组）已经进行的次数
        public int scene_turns { get; set; }
        /// 状态
        public string status { get; set; }
        /// 配置
        public RoomConfig config { get; set; }
        /// 每组开始时间
        public long group_time { get; set; }
        /// 状态开始时间
        public long status_time { get; set; }
        /// 状态结束时间
        public long status_end_time { get; set; }
        /// 当前主播的投入
        public double broadcaster_bet { get; set; }
        /// 点赞数
        public int viewer_count { get; set; }
        /// 送礼数
        public int show_count { get; set; }
        /// 房间投注排行 
        public Bet_rank[] bet_rank { get; set; }
        /// 玩家排行榜
        public Player_rank[] player_rank { get; set; }
        /// 围观排行榜
        public Watch_rank[] watch_rank { get; set; }
		/// 围观中
		public Bet_player watched { get; set; }
        // 宝箱
        public int[] awards { get; set; }
    }


    /// <summary>
    /// Shared identity fields inherited by Player, Bet_player, Game_rank and Player_rank.
    /// </summary>
    public class PlayerBase
    {
        public PlayerBase()
        {

        }

        /// 用户id
        public int id { get; set; }
        /// 用户类型
        public int type { get; set; }
        /// 用户等级
        public int level { get; set; }
        /// 用户名
        public string username { get; set; }
        /// 用户头像
        public string headimgurl { get; set; }
    }

    /// <summary>
    /// Does not inherit PlayerBase; it declares its own id and headimgurl and uses name instead of
    /// username.
    /// </summary>
    public class Broadcaster
    {
        /// id
        public int id { get; set; }
        /// 在线 1在线 0掉线
        public int online { get; set; }
        /// 用户名
        public string name { get; set; }
        /// 头像
        public string headimgurl { get; set; }
        /// 财富
        public double wealth { get; set; }
        /// rtmp视频流
        public string stream { get; set; }
        /// 视频流类型：1 官方流 2 手机推流
        public int stream_type { get; set; }
        /// 经验
        public double water { get; set; }
        /// 投注幸运值
        public int lucky_count { get; set; }
        /// 是否关注
        public int follow { get; set; }
    }

    public class Player : PlayerBase
    {
        /// <summary>
        /// A public field rather than a property, starting as false for each new Player.
        /// </summary>
        public bool isUsedFreeBet = false;
        /// <summary>
        /// Sets the two inherited strings to empty, so a new Player never has null username or
        /// headimgurl, unlike the other PlayerBase subclasses.
        /// </summary>
        public Player()
        {
            this.username = string.Empty;
            this.headimgurl = string.Empty;
        }
        /// <summary>
        /// A field, not a property, and null until set.
        /// </summary>
        public string token;

        /// 用户财富
        public double wealth { get; set; }
        /// 用户钻石
        public double diamond { get; set; }
        /// 用户补充币
        public int ticket { get; set; }
        /// 用户经验
        public double experience { get; set; }
        /// 赠送主播的幸运值
        public double lucky { get; set; }
		/// 主播幸运值阶段
		public int lucky_stage { get; set; }

        // 送了多少幸运值获得金币
        public Lucky_Config lucky_config { get; set; }

        ///是否已同意对局
        public int accept_game { get; set; }
        /// 配置
        public Config config { get; set; }

        /// 用户当前投注
        public double player_bet { get; set; }
        /// 用户当前投注类型
        public int player_bet_type { get; set; }

        ///用户当前技能
        public int skill { get; set; }
        ///用户当前轮出局情况
        public int outed { get; set; }
        ///是否结束 1结束 0未结束
        public int finish { get; set; }
        ///玩家点数
        public int player_point { get; set; }
        ///玩家补充币数
        public int player_ticket { get; set; }
        ///玩家盈利 [损失财富、损失补充币、获得财富、获得补充币]
        public int[] player_win { get; set; }
    }

    /// <summary>
    /// Pairs an amount of lucky value given with the wealth received for it.
    /// </summary>
    public class Lucky_Config
    {
        public Lucky_Config()
        {

        }
        /// 送主播幸运值
        public double lucky { get; set; }
        /// 获得财富
        public double wealth { get; set; }
    }

    /// <summary>
    /// Each member is a count or flag held as an int, zero by default.
    /// </summary>
    public class Config
    {
        public Config()
        {

        }
        /// 免费投注
        public int free_bet_times { get; set; }
        /// 新手场
        public int game_new_user { get; set; }
        /// 免台护针
        public int bust_protect_times { get; set; }
        /// 赦免
        public int shefu_times { get; set; }
        /// 绝处逢生
        public int miracle_times { get; set; }
        /// 幸运星
        public int lucky_star_times { get; set; }
        /// 围观可用次数
        public int free_watch_bet_times { get; set; }
        /// 围观新手场
        public int watch_game_new_user { get; set; }
        /// 组队门票
        public int group_ticket { get; set; }
    }

    /// <summary>
    /// Both values start at zero; timestamp is a long, as are the time properties of RoomData.
    /// </summary>
    public class RoomConfig
    {
        public RoomConfig()
        {

        }
        public int timeremain { get; set; }
        public long timestamp { get; set; }
    }

    /// <summary>
    /// Combines a gift with the sending player as a PlayerBase and the receiver as a
    /// GiftBroadcaster.
    /// </summary>
    public class GiftEvent
    {
        public GiftEvent()
        {

        }
        /// 礼物Id
        public int gift_id { get; set; }
        /// <summary>
        /// Named in camel case, unlike the snake-case names of the other properties.
        /// </summary>
        public string giftName { get; set; }
		///主播幸运值阶段
		public int lucky_stage { get; set; }
        /// 玩家信息
        public PlayerBase player { get; set; }
        /// 主播信息
        public GiftBroadcaster broadcaster { get; set; }

    }

    /// <summary>
    /// A reduced broadcaster record with only id, name and headimgurl.
    /// </summary>
    public class GiftBroadcaster
    {
        public GiftBroadcaster()
        {

        }
        public int id { get; set; }
        public string name { get; set; }
        public string headimgurl { get; set; }
    }

    /// <summary>
    /// Pairs the room-wide bet state with a single player's bet.
    /// </summary>
    public class BetInfo
    {
        public BetInfo()
        {

        }
        public Bet_scene scene { get; set; }
        public Bet_player player { get; set; }
    }

    /// <summary>
    /// Repeats the broadcaster_bet, bet_rank and watched members of RoomData.
    /// </summary>
    public class Bet_scene
    {
        public Bet_scene()
        {

        }
        /// 主播投注情况
        public double broadcaster_bet { get; set; }
        /// 投注排行榜
        public Bet_rank[] bet_rank { get; set; }
        /// 当前轮次围观投注情况
        public Bet_watch bet_watch { get; set; }
		/// 围观中
		public Bet_player watched { get; set; }
    }

    public class Bet_watch
    {
        public Bet_watch()
        {

        }
        /// 投注玩家
        public int player { get; set; }
        /// 庄对应
        public int broadcaster { get; set; }
        /// 和对应
        public int tie { get; set; }
    }

    public class Bet_player : PlayerBase
    {
        public Bet_player()
        {

        }
        /// <summary>
        /// A flag here, while the watched members of RoomData and Bet_scene hold a whole
        /// Bet_player.
        /// </summary>
        public bool watched { get; set; }
        // 投注金额
        public int player_bet { get; set; }
        // 投注类型 1主播 -1 玩家
        public int player_bet_type { get; set; }
		/// 牌值
		public Deck player_value { get; set; }
    }

    /// <summary>
    /// Does not inherit PlayerBase; its constructor sets player_bet to zero and both strings to
    /// empty, so none of them starts null.
    /// </summary>
    public class Bet_rank
    {
        public Bet_rank()
        {
            this.player_bet = 0;
            this.username = string.Empty;
            this.headimgurl = string.Empty;
        }
        /// <summary>
        /// A double here, while Bet_player holds player_bet as an int.
        /// </summary>
        public double player_bet { get; set; }
        public string username { get; set; }
        public string headimgurl { get; set; }
    }

    /// <summary>
    /// player_point is a double here but an int in Player and Player_rank.
    /// </summary>
    public class Game_rank : PlayerBase
    {
        public Game_rank()
        {

        }

        /// 玩家点数
        public double player_point { get; set; }
        /// 玩家投注
        public double player_bet { get; set; }
		/// 牌值
		public Deck player_value { get; set; }
    }

    public class Player_rank : PlayerBase
    {
        public Player_rank()
        {

        }

        /// 状态 1.Lose 0.Win 2.SkillLose 3.Tiaobai 4.Kick
        public int outed { get; set; }
        /// 消耗
        public int cost_award { get; set; }
        /// 点数
        public int player_point { get; set; }
        /// 玩家输赢 [损失财富、损失补充币、获得财富、获得补充币]
        public int[] player_win { get; set; }
        ///输赢 Win-赢 Lose-输 Draw-和
        public string victory { get; set; }
        /// 技能 
        public int skill { get; set; }

		/// 牌值
		public Deck player_value { get; set; }
        /// 财富消耗量
        public double cost_wealth { get; set; }
		/// <summary>
		/// A public field, not a property, and zero by default.
		/// </summary>
		public int rank;
	}

	/// <summary>
	/// Declares no members.
	/// </summary>
	public class Watch_rank
	{
		public Watch_rank()
		{
		}
	}
}
