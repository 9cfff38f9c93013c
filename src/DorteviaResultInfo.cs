/*
 * Turns server replies into client state held on one shared, lazily created object: player
 * profile, broadcaster lists, records, shop balances, bets, gifts, configuration and match
 * results. Most handlers take an HttpMessage whose runtime type must be HttpResult. They pass it
 * through ResponseData (to get a data body) or ResponseMessage (to get a message text); these two
 * reset the message's parse and result flags and then set them by HTTP status. The handler then
 * maps the JSON with LitJson into the matching field and finally invokes the callback with the
 * same message. In most handlers an exception is caught, logged and turned into a failed result,
 * so the callback still runs. Because every handler writes into the same instance, readers see
 * whatever the last reply of each kind left there.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 请求数据类，所有请求返回的数据应该都在这
/// </summary>
public class DorteviaResultInfo
{
		public int type { get; set; } //麻将类型
		public int gameType { get; set; } //游戏类型(鲁麻）

		/// <summary>
		/// Backing field for Instance(); it is created on the first call and then reused, so every
		/// handler and reader works on this one object.
		/// </summary>
		private static DorteviaResultInfo resultInfo;


		public string token;
		public User_data user_data = new User_data ();
		/// <summary>
		/// GetBuyWealth writes the server's error text into errors.message when the purchase reply
		/// is a failure.
		/// </summary>
		public Errors errors = new Errors ();
		/// <summary>
		/// OrderQuer stores the server's message text in msg.message on both its success and
		/// failure paths.
		/// </summary>
		public PayCallBack msg = new PayCallBack ();
		public Notice notice = new Notice ();
		public LevelStage levelSta = new LevelStage ();
		/// <summary>
		/// Replaced as a whole by GetBroadcasterInfo, which then rebuilds its guardianList from the
		/// reply's "guardian" array.
		/// </summary>
		public BroadcasterInfo broadcasterInfo = new BroadcasterInfo ();
		/// <summary>
		/// GetBroadcasterList picks one of these four lists from the request type (-1 all, -2
		/// followed, 0 VR, 3 flat) and clears it before refilling, so each list holds only its
		/// latest reply.
		/// </summary>
		public List<BroadCaster> allBroadcasterList = new List<BroadCaster> ();
		public List<BroadCaster> vrBroadcasterList = new List<BroadCaster> ();
		public List<BroadCaster> flatBroadcasterList = new List<BroadCaster> ();
		public List<BroadCaster> followBroadcasterList = new List<BroadCaster> ();

		// broadcaster list
		public DorteviaPlayerInfo playerInfo = new DorteviaPlayerInfo ();
		// player info

		public List<Record_game> recordGameList = new List<Record_game> ();
		// record of game
		public List<Record_gift> recordGiftList = new List<Record_gift> ();
		/// <summary>
		/// Filled by GetRecord for type 3, and the next list for type 4; like the game and gift
		/// record lists, entries are appended and never cleared here, so repeated requests
		/// accumulate.
		/// </summary>
		public List<Record_DiamondRecharge> record_DiamondRecharge = new List<Record_DiamondRecharge> ();
		public List<Record_WealthRecharge> record_WealthRecharge = new List<Record_WealthRecharge> ();

		/// <summary>
		/// GetRecommendList appends to this list without clearing it.
		/// </summary>
		public List<RecommendUser> recommendList = new List<RecommendUser> ();
		/// <summary>
		/// GetAward appends the reply's "records" entries here without clearing, while mAward below
		/// is replaced on each call.
		/// </summary>
		public List<AwardRecords> awardRecList = new List<AwardRecords> ();
		/// <summary>
		/// GetTasks clears this list before each refill, so it mirrors the latest task reply.
		/// </summary>
		public List<Taskdata> dailyTaskList = new List<Taskdata> ();
		public RecommendInfo recommendInfo = new RecommendInfo ();
		public Award mAward = new Award ();
		public OtherUser mOherUser = new OtherUser ();

		/// <summary>
		/// Withdraw stores the text returned by ResponseMessage here: either the server message or
		/// the fixed parse-failure text.
		/// </summary>
		public string message = string.Empty;
		public int PayType = 1;

		// 银柚（人民币）”或者“魔力值”支付


		public Config config = new Config ();
		/// <summary>
		/// GetVersion sets this to null when the reply has no usable "version" object, so readers
		/// must check for null.
		/// </summary>
		public VersionInfo versionInfo = new VersionInfo ();
		public DeviceInfoConfig deviceInfo = new DeviceInfoConfig ();

		// devices' info
		public string registration_id = string.Empty;
		//	wxpay
		public WxpayPam payPams = new WxpayPam ();
		//	GameInvite
		public GoldGameEnter goldGame = new GoldGameEnter ();
		/// <summary>
		/// Set by GetGoldGameShareURl with every double quote stripped from the JSON text.
		/// </summary>
		public string url_Invite = string.Empty;
		public List<Record_game> record_game = new List<Record_game> ();
		//游戏记录_201712
		public List<Record_gift> record_gift = new List<Record_gift> ();
		//送出礼物记录_201712
		public List<Record_payfor> record_payfor = new List<Record_payfor> ();
		//购买记录_201712
		//	ShopList
		public List<Shop_BuyDCoinInfo> shop_dcinfo = new List<Shop_BuyDCoinInfo> ();
		//钻石
		public List<Shop_BuyMCoinInfo> shop_mcInfo = new List<Shop_BuyMCoinInfo> ();
		//魔力
		public List<AwardRecords> awardRecordsList = new List<AwardRecords> ();
		//收到礼物
		public List<Balances> diamondList = new List<Balances> ();
		//用户钻石余额
		public List<Balances> magicList = new List<Balances> ();
		//用户魔力余额

		// banners
		public List<Bananer> bananers = new List<Bananer> ();
		/// <summary>
		/// Holds at most the first five rank entries, rebuilt on each successful GameRankData call.
		/// </summary>
		public List<RoomModel.Game_rank> gameRankList = new List<RoomModel.Game_rank> ();


		//	模型和请求数据 v2

		public int code; //状态码
		/// <summary>
		/// Also overwritten from goldGame.headimgurl by GetMatchBroadcaster.
		/// </summary>
		public string broadcasterHead; //主播的头像
		public bool isInit = false; //是不是已经初始化成功

		public string count; //今日粮草使用数量
		public string award; //今日获取粮草数量
		public int follow; //是否已关注
		public int wechatStatus;
		public int fastGame; //是否是捕鱼体验派
		public int referrer_count; //推荐人数

		public int broadcaster_id; //主播的 id

		public int user_new; //是否是第一次玩游戏

		/// <summary>
		/// room, stream, broadcasterHead, currStreamType and broadcaster_id are assigned together
		/// by GetMatchRoom from a single successful reply.
		/// </summary>
		public string room; // 房间 ID
		public string stream; // 直播流 ID
		public int currStreamType; //直播流类型 0：VR  1：2D
		public TOY_TYPE toy_type; //娃娃类型
		public string currStreamDevice = "0";
		public string mURLShare;
		public string mAwardRule;
		/// <summary>
		/// GetWatchGameRecord replaces its records list and overwrites its five counters on each
		/// call.
		/// </summary>
		public BaccaratRecords baccaratRecords = new BaccaratRecords ();

		//		user record
		public UserRecord rUserRecord;
		// user gift list , with out sugar;

		public GiftModel[] rGiftModel;
		/// <summary>
		/// Set by GetLuckyGift and nulled by ClearRoomData.
		/// </summary>
		public LuckyGiftModel rLuckyGiftModel;

		//	user bets
		public BetModel[] rJoinBetModel;
		//	ion Watch Bet Model
		public BetModel[] rWatchBetModel;
		/// <summary>
		/// The three bet arrays and rBetMultiple are assigned together by GetBetsList or
		/// GetBetsListWithNewPlayer and nulled by ClearRoomData; HasBetsList needs all four to be
		/// non-empty.
		/// </summary>
		public BetModel[] rGroupBetModel;
		public int[] rBetMultiple;
		/// <summary>
		/// ClearRoomData resets this to 1, while the bet loaders overwrite it from
		/// "default_multiple".
		/// </summary>
		public int rBetDefaultMul;
		//套餐默认倍数
		// misc

		public Dictionary <int,Sprite> mBCAvatarDic = new Dictionary<int, Sprite> ();

		// Loading 等待页面 查看魔力值
		public bool LoadShop = false;
		public int auditl = 1;
		/// <summary>
		/// GetConfig sets this from the award status (0 gives true, 1 gives false); any other
		/// status leaves the previous value, which starts as false.
		/// </summary>
		public bool IOSChecking = false;
		public string bananerUrl = string.Empty;

		public static DorteviaResultInfo Instance ()
		{
				// The first call builds the object and later calls return that same one.
				if (resultInfo == null) {
						resultInfo = new DorteviaResultInfo ();
				}
				return resultInfo;
		}


		/// <summary>
		/// 解析返回的数据 , 返回 Json 数据
		/// </summary>
		/// <returns>数据体</returns>
		/// <param name="msg">Message.</param>
		private JsonData ResponseData (HttpMessage msg)
		{
				// The as-cast gives null for anything that is not an HttpResult, and the next line
				// dereferences it, so callers must pass an HttpResult.
				HttpResult tempResult = msg as HttpResult;

				string result = tempResult.data;
				long httpCode = tempResult.code;


				// An empty body returns before the flags are reset, so the message keeps the parse
				// and result flags it already had. The returned string.Empty becomes a LitJson
				// string node through implicit conversion, not null.
				if (string.IsNullOrEmpty (result)) {
						Debug.Log (" data  is  null ");
						return string.Empty;
				}

				// A body that is not valid JSON throws here, and the calling handler's catch turns
				// that into a failed result.
				JsonData temp = JsonMapper.ToObject (result);


				// Both flags start false, so only the branches below can mark the reply as
				// successful.
				msg.IsParseSucc (false);
				msg.SetResult (false);

				switch (httpCode) {
				case 200:
						{
								// Success means status 200 with a non-empty "data" member. That
								// subtree is serialised and reparsed into a standalone node, so
								// {"data":{"room":"5"}} returns {"room":"5"}. A 200 reply without
								// data falls through to the empty return with both flags false.
								if (temp.Keys.Contains ("data") && !string.IsNullOrEmpty (temp ["data"].ToString ())) {
										msg.IsParseSucc (true);
										msg.SetResult (true);
										return JsonMapper.ToObject (temp ["data"].ToJson ());
								}
								break;
						}
				case 400:
						{
								// A 400 reply with a message counts as a parsed business error:
								// the parse flag becomes true, the result stays false, and the
								// server text is stored as the error.
								if (temp.Keys.Contains ("message") && !string.IsNullOrEmpty (temp ["message"].ToString ())) {
										msg.IsParseSucc (true);
										tempResult.SetError (temp ["message"].ToString ());
								}
								break;
						}
				case 401:
						{
								// On 401 the parse flag stays false, the server text is stored as
								// the error, and ReturnLogin is called on HomeManager.instance.
								if (temp.Keys.Contains ("message") && !string.IsNullOrEmpty (temp ["message"].ToString ())) {

										msg.IsParseSucc (false);
										tempResult.SetError (temp ["message"].ToString ());
										HomeManager.instance.ReturnLogin ();
								}
								break;
						}
				case 403:
						// These statuses get fixed error text; any other code, for example 302,
						// gets the status-code text with the number appended.
						tempResult.SetError ("Forbidden");
						break;
				case 404:
						tempResult.SetError ("Not Found");
						break;
				case 500:
						tempResult.SetError ("服务器错误");
						break;
				default:
						tempResult.SetError ("状态码错误 code" + httpCode);
						break;
				}
				// Every path that is not a success ends here and returns the empty-string node.
				return string.Empty;
		}

		/// <summary>
		/// 解析返回的数据 , 返回  msg 信息
		/// </summary>
		/// <returns> msg 信息    </returns>
		private string ResponseMessage (HttpMessage msg)
		{
				// Same HttpResult precondition and empty-body behaviour as ResponseData, but this
				// method stores a message text instead of returning a data body.
				HttpResult tempResult = msg as HttpResult;
				string result = tempResult.data;
				long httpCode = tempResult.code;


				if (string.IsNullOrEmpty (result)) {
						Debug.Log (" data  is  null ");

						return string.Empty;
				}
				JsonData temp = JsonMapper.ToObject (result);
				msg.IsParseSucc (false);
				msg.SetResult (false);
				switch (httpCode) {
				case 200:
						{

								// On 200 the reply counts as a success without any data body being
								// read. The "message" member is indexed directly, so a 200 reply
								// without it throws and the caller's catch marks the message as
								// failed.
								msg.SetResult (true);
								msg.IsParseSucc (true);
								tempResult.SetMessage (temp ["message"].ToString ());

						}

						break;
				case 400:
						{
								{
										msg.IsParseSucc (true);
										tempResult.SetMessage (temp ["message"].ToString ());
								}
						}
						break;
				case 401:
						{
								// Unlike ResponseData, a 401 here sets the parse flag true before
								// calling ReturnLogin.
								msg.IsParseSucc (true);
								tempResult.SetMessage (temp ["message"].ToString ());
								HomeManager.instance.ReturnLogin ();
						}
						break;
				case 403:
						tempResult.SetMessage ("Forbidden");
						break;
				case 404:
						tempResult.SetMessage ("Not Found");
						break;
				case 500:
						tempResult.SetMessage ("服务器错误");
						break;
				default:
						tempResult.SetMessage ("状态码错误 code" + httpCode);
						break;
				}
				// What is returned depends on the body, not on the status. With a non-empty
				// "message" member the caller gets tempResult.msg, which for 403, 404 and 500 was
				// set from the fixed texts above. Without one, the caller gets the fixed
				// parse-failure text.
				if (temp.Keys.Contains ("message") && !string.IsNullOrEmpty (temp ["message"].ToString ())) {
						return tempResult.msg;
				} else {
						return "数据解析失败";
				}


		}

		/// <summary>
		///  获取 App 请求的 Json 数据
		///  注意 ： 该请求比较特殊 , 没有返回任何的数据体         目前在登录中使用
		/// </summary>
		/// <param name="msg">Message.</param>
		public void GetAppInfo (HttpMessage msg, Action<HttpMessage> action)
		{
				// Only the flags set by ResponseMessage matter here; its returned text is
				// discarded, and the callback always runs.
				try {
						ResponseMessage (msg);
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}
		/// <summary>
		/// 获取玩家信息
		/// 注意  该方法必须是 成功  且小于 200  才可以
		/// </summary>
		/// <param name="msg">Message.</param>
		public void GetPlayerInfo (HttpMessage msg, Action<HttpMessage> action)
		{
				string result = (msg as HttpResult).data;
				try {
						// On success the whole data object is mapped into a new DorteviaPlayerInfo
						// that replaces the old one, and the nested parts below are then filled in
						// explicitly.
						JsonData temp = ResponseData (msg);

						if (temp.ToJson () != string.Empty) {
								//解析数据body
								playerInfo = JsonMapper.ToObject<DorteviaPlayerInfo> (temp.ToJson ());

								//level_config
								if (temp.Keys.Contains ("level_config")) {
										// level_config, and referrer nested under "relation", are
										// mapped separately and overwrite whatever the bulk
										// mapping left in those members.
										playerInfo.level_config = JsonMapper.ToObject<Level_config> (temp ["level_config"].ToJson ());
								}
								//referrer
								if (temp.Keys.Contains ("relation") && temp ["relation"].Keys.Contains ("referrer")) {
										playerInfo.referrer = JsonMapper.ToObject<Referrer> (temp ["relation"] ["referrer"].ToJson ());
								}
						
								//				user_config		
								if (temp.Keys.Contains ("config") && temp ["config"] != null) {
										// Each value is parsed from its ToJson text, so it must be
										// a plain JSON number; a quoted "1" keeps its quotes,
										// int.Parse throws, and the whole call fails. game_config
										// must also be non-null after mapping.
										playerInfo.game_config.new_user = int.Parse (temp ["config"] ["new_user"].ToJson());
										playerInfo.game_config.recharge_first = int.Parse (temp ["config"] ["recharge_first"].ToJson());
										playerInfo.game_config.free_group_game = int.Parse (temp ["config"] ["free_group_game"].ToJson());
								}

								// The result is set true only after every optional part has
								// parsed.
								msg.SetResult (true);
						}

				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log ("error: " + e);
				}
				action (msg);
		}

		/// <summary>
		/// 获取主播信息  应该等于 获取 游戏房间信息
		/// </summary>
		/// <param name="msg">Message.</param>
		public void GetBroadcasterInfo (HttpMessage msg, Action<HttpMessage> action)
		{

				string result = (msg as HttpResult).data;

				try {
						JsonData temp = ResponseData (msg);

						if (!string.IsNullOrEmpty (temp.ToJson ())) {

								broadcasterInfo = JsonMapper.ToObject<BroadcasterInfo> (temp.ToJson ());

								// 守护者   key    guardian

								if (temp.Keys.Contains ("guardian")) {
										// 每次获取之前做一次清除操作
										broadcasterInfo.guardianList.Clear ();
										
										// The guardian list was cleared just above, so it holds
										// only this reply's guardians, each array element mapped
										// in order.
										if (temp ["guardian"].Count > 0) {
												for (int i = 0; i < temp ["guardian"].Count; i++) {
														broadcasterInfo.guardianList.Add (JsonMapper.ToObject<Guardian> (temp ["guardian"] [i].ToJson ()));
												}

										}

								}

								msg.SetResult (true);
						}
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log ("error: " + e);
				}
				action (msg);
		}

		// 获取主播列表
		public void GetBroadcasterList (HttpMessage msg, Action<HttpMessage> action)
		{
				string result = (msg as HttpResult).data;
				// The list type comes from the request's HttpResult, not from the reply, and
				// decides which list the "list" array fills.
				int type = (msg as HttpResult).type;
				try {
						JsonData temp = ResponseData (msg);
						
						if (!string.IsNullOrEmpty (temp.ToJson ())) {
								// Only the "list" member is kept; a reply without it throws and
								// the call is marked as failed.
								temp = JsonMapper.ToObject (temp ["list"].ToJson ());
								switch (type) {
								case -1:
										AddBroadcaster (allBroadcasterList, temp);
										break;
								case -2:
										AddBroadcaster (followBroadcasterList, temp);
										break;
								case 0:
										AddBroadcaster (vrBroadcasterList, temp);
										break;
								case 3:
										AddBroadcaster (flatBroadcasterList, temp);
										break;
								default:
										
										// An unknown type is only logged; the result is still set
										// to true below.
										Debug.Log ("类型错误 : " + type);
										break;
								}
								msg.SetResult (true);
						}
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log ("error: " + e.Message);

				}
				action (msg);
		}

		/// <summary>
		/// Clears the target list, then maps each array element in order; an empty array leaves the
		/// list empty.
		/// </summary>
		void AddBroadcaster (List<BroadCaster> list, JsonData data)
		{
				// 每次获取之前做一次清除操作
				list.Clear ();
				for (int i = 0; i < data.Count; i++) {
						list.Add (JsonMapper.ToObject<BroadCaster> (data [i].ToJson ()));
				}
		}

		/// <summary>
		/// 获取记录数据
		/// </summary>
		/// <param name="msg">Message.</param>
		public void GetRecord (HttpMessage msg, Action<HttpMessage> action)
		{
				// As in GetBroadcasterList, the record type comes from the request, while the
				// entries come from the reply's "records" array.
				int type = (msg as HttpResult).type;
				try {
						JsonData temp = ResponseData (msg);
						if (!string.IsNullOrEmpty (temp.ToJson ())) {

								temp = JsonMapper.ToObject (temp ["records"].ToJson ());
						
								switch (type) {
								case 1:
										{


												// Records are appended without clearing, unlike the
												// broadcaster lists, so a list grows across calls
												// until a caller empties it.
												for (int i = 0; i < temp.Count; i++) {
														recordGameList.Add (JsonMapper.ToObject<Record_game> (temp [i].ToJson ()));
												}

										}
										break;
								case 2:
										{


												for (int i = 0; i < temp.Count; i++) {
														recordGiftList.Add (JsonMapper.ToObject<Record_gift> (temp [i].ToJson ()));
												}
										}
										break;
								case 3:

										for (int i = 0; i < temp.Count; i++) {
												record_DiamondRecharge.Add (JsonMapper.ToObject<Record_DiamondRecharge> (temp [i].ToJson ()));
										}
										break;
								case 4:

										for (int i = 0; i < temp.Count; i++) {
												record_WealthRecharge.Add (JsonMapper.ToObject<Record_WealthRecharge> (temp [i].ToJson ()));
										}
										break;
								// An unknown type is only logged, and the call is still marked as
								// a success.
								default:
										Debug.Log ("类型错误 : " + type);
										break;
								}

								msg.SetResult (true);
						}
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log ("error: " + e);
				}
				action (msg);
		}

		/// 2.3.0 开始， 快速匹配直接获取结果；

		public void GetMatchRoom (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);



						// Returning here skips the callback. ResponseData's failure paths return
						// an empty-string node rather than null.
						if (temp == null) {
								return;
						}
						// 解析
						if (!string.IsNullOrEmpty (temp.ToJson ())) {
								// The success flag and status 200 are checked again before
								// reading. "stream_type" and "id" are parsed from ToString, so
								// they may be numbers or numeric strings.
								if (msg.success && (msg as HttpResult).code == 200) {
										room = temp ["room"].ToString ();
										stream = temp ["stream"].ToString ();
										broadcasterHead = temp ["headimgurl"].ToString ();
										currStreamType = int.Parse (temp ["stream_type"].ToString ());
										broadcaster_id = int.Parse (temp ["id"].ToString ());
										msg.SetResult (true);
								}
						}
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		/// <summary>
		/// 获取每日 Task 任务列表
		/// </summary>
		/// <param name="msg">Message.</param>
		public void GetTasks (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);

						// IsArray doubles as the success test: a failed reply is an empty-string
						// node, not an array, so the list and flags stay as they were.
						if (temp.IsArray) {
								// 每次获取之前做一次清除操作
								dailyTaskList.Clear ();
								for (int i = 0; i < temp.Count; i++) {
										dailyTaskList.Add (JsonMapper.ToObject<Taskdata> (temp [i].ToJson ()));
								}

								msg.SetResult (true);
						}
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}
		/// <summary>
		/// 2018.1.9 增加只解析Message信息
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="action"></param>
		public void GetResponseMsg (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						// The text, either the server message or the fallback text, is shown as a
						// toast; the result flag comes from ResponseMessage.
						TipUtilty.ShowToast (ResponseMessage (msg));
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		/// <summary>
		/// 获取推荐人数据
		/// </summary>
		/// <param name="msg">Message.</param>
		public void GetRecommendList (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);
						// This mapping runs before the empty check, so a failed reply throws here
						// and reaches the callback as a failure.
						recommendInfo = JsonMapper.ToObject<RecommendInfo> (temp.ToJson ());
						if (!string.IsNullOrEmpty (temp.ToJson ())) {
								// The entries come from a "data" member nested inside the already
								// unwrapped body, and they are appended without clearing.
								for (int i = 0; i < temp ["data"].Count; i++) {
										recommendList.Add (JsonMapper.ToObject<RecommendUser> (temp ["data"] [i].ToJson ()));
								}
								Debug.Log (recommendList.Count);
								msg.SetResult (true);
						}
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		/// <summary>
		///	获取奖品数据
		/// </summary>
		/// <param name="msg">Message.</param>
		public void GetAward (HttpMessage msg, Action<HttpMessage> action)
		{

				try {
						JsonData temp = ResponseData (msg);

						if (!string.IsNullOrEmpty (temp.ToJson ())) {

								// The whole body maps into mAward, while its "records" array is
								// appended entry by entry to awardRecList.
								mAward = JsonMapper.ToObject<Award> (temp.ToJson ());

								for (int i = 0; i < temp ["records"].Count; i++) {
										awardRecList.Add (JsonMapper.ToObject<AwardRecords> (temp ["records"] [i].ToJson ()));
								}

								msg.SetResult (true);
						}
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		/// <summary>
		/// 	奖品兑换提交
		/// </summary>
		/// <param name="msg">Message.</param>
		public void Withdraw (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						// Writes through Instance(), which is this same shared object.
						Instance ().message = ResponseMessage (msg);
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		/// <summary>
		/// 	查看某个用户的详细信息
		/// </summary>
		/// <param name="msg">Message.</param>
		public void GetOtherUserInfo (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						
						JsonData temp = ResponseData (msg);
						// No success flag is set here, so the callback sees whatever ResponseData
						// set.
						mOherUser = JsonMapper.ToObject<OtherUser> (temp.ToJson ());
						
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		/// <summary>
		/// 商城页面 充值余额显示
		/// </summary>
		/// <param name="msg"></param>
		public void GetShopList (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);
						// The "{}" test skips an empty object. Balances of type 1 go to
						// diamondList and type 2 to magicList; other types are dropped. Both lists
						// are appended to, not cleared.
						if (temp.Keys.Contains ("balances") && temp ["balances"].ToJson () != "{}") {
								for (int i = 0; i < temp["balances"].Count; i++) {
										Balances balance = JsonMapper.ToObject<Balances> (temp ["balances"] [i].ToJson ());
										if (balance.type == 1) {
												diamondList.Add (balance);
										} else if (balance.type == 2) {
												magicList.Add (balance);
										}
								}
						}
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		/// <summary>
		/// pay4
		/// </summary>
		/// <param name="msg"></param>
		public void PayforSubmit (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);
						// The result flags come only from ResponseData.
						payPams = JsonMapper.ToObject<WxpayPam> (temp.ToJson ());
						Debug.Log (payPams);
				} catch (Exception e) {

						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		public void PayforOrder (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						TipUtilty.ShowToast (ResponseMessage (msg));
				} catch (Exception e) {

						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}


		/// <summary>
		/// 退出房间时，清除的数据
		/// </summary>
		public void ClearRoomData ()
		{
				//提交房间后清除掉的数据(不让别人看见我拥有的代金券数量)
				rGiftModel = null;
				// Clearing these makes HasGiftList and HasBetsList return false until the room
				// data is loaded again.
				rLuckyGiftModel = null;
				#region 清除投注信息
				rJoinBetModel = null;
				rWatchBetModel = null;
				rGroupBetModel = null;
				rBetMultiple = null;
				rBetDefaultMul = 1;
				#endregion
		}


		#region 统一调用的方法

		/// <summary>
		/// 获取用户的所有记录（线上，老虎机，兑换，支付，礼物，奖品，送礼，中奖）
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="action"></param>
		public void GetUserRecord (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);

						rUserRecord = JsonMapper.ToObject<UserRecord> (temp.ToJson ());
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		/// <summary>
		/// 获取所有礼物列表
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="action"></param>
		public void GetGiftList (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);
						// The whole data body must be a JSON array of gifts.
						rGiftModel = JsonMapper.ToObject<GiftModel[]> (temp.ToJson ());
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}
		public bool HasGiftList ()
		{
				// Returns true only when the gift list is loaded and has at least one entry.
				if (rGiftModel != null) {
						if (rGiftModel.Length > 0)
								return true;
						else
								return false;
				} else {
						return false;
				}
		}

		/// <summary>
		/// 获取礼物信息
		/// </summary>
		/// <param name="msg">Message.</param>
		/// <param name="action">Action.</param>
		public void GetLuckyGift (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);
						rLuckyGiftModel = JsonMapper.ToObject<LuckyGiftModel> (temp.ToJson ());						
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		/// <summary>
		/// 获取所有投注信息
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="action"></param>
		public void GetBetsList (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);
						// Five members are read in order. If a later one is missing, the earlier
						// fields already hold the new values, the listener call below is skipped,
						// and the call is marked as failed.
						rJoinBetModel = JsonMapper.ToObject<BetModel[]> (temp ["bets"].ToJson ());
						rWatchBetModel = JsonMapper.ToObject<BetModel[]> (temp ["watch_bets"].ToJson ());
						rGroupBetModel = JsonMapper.ToObject<BetModel[]> (temp ["group_bets"].ToJson ());
						rBetMultiple = JsonMapper.ToObject<int[]> (temp ["multiple"].ToJson ());
						rBetDefaultMul = int.Parse (temp ["default_multiple"].ToString());
						// AddListener runs only after every bet field is assigned, so it sees the
						// new arrays.
						RoomManager.Instance ().betUI.AddListener ();
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		public void GetBetsListWithNewPlayer (string msg)
		{
				try {
						// Same parsing as GetBetsList, but from a raw JSON string, with no
						// HttpResult, flags or callback; errors are only logged.
						JsonData temp = JsonMapper.ToObject (msg);
						UnityEngine.Debug.Log ("tempJson__" + temp.ToJson ());
						rJoinBetModel = JsonMapper.ToObject<BetModel[]> (temp ["bets"].ToJson ());
						rWatchBetModel = JsonMapper.ToObject<BetModel[]> (temp ["watch_bets"].ToJson ());
						rGroupBetModel = JsonMapper.ToObject<BetModel[]> (temp ["group_bets"].ToJson ());
						rBetMultiple = JsonMapper.ToObject<int[]> (temp ["multiple"].ToJson ());
						rBetDefaultMul = int.Parse (temp ["default_multiple"].ToString());
						RoomManager.Instance ().betUI.AddListener ();
				} catch (Exception e) {
						UnityEngine.Debug.Log (e.Message);
				}

		}

		public bool HasBetsList ()
		{
				// All four arrays must exist and each must have an entry; for example, an empty
				// group bet array gives false.
				if (rJoinBetModel != null && rWatchBetModel != null && rGroupBetModel != null && rBetMultiple != null) {
						UnityEngine.Debug.Log (rJoinBetModel.Length + "_____" + rWatchBetModel.Length + "_____" + rGroupBetModel.Length + "_____" + rBetMultiple.Length);
						if (rJoinBetModel.Length > 0 && rWatchBetModel.Length > 0 && rGroupBetModel.Length > 0 && rBetMultiple.Length > 0) {
								return true;
						} else {
								return false;
						}
				} else {
						UnityEngine.Debug.Log (rJoinBetModel + "_____" + rWatchBetModel + "_____" + rGroupBetModel + "_____" + rBetMultiple);
						return false;
				}
		}

		/// <summary>
		/// 2.4.5
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="action"></param>
		public void GetWatchGameRecord (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);
						// A count is never negative, so the list is always replaced. Each entry is
						// parsed from its ToJson text and must be a plain JSON number.
						if (temp["records"].Count >= 0) {
								baccaratRecords.records = new List<int> ();
								for (int i = 0; i < temp["records"].Count; i++) {

										baccaratRecords.records.Add (int.Parse (temp ["records"] [i].ToJson ()));
								}
						}
			
						// The five counters are read the same way; a missing one throws, and the
						// call is marked as failed.
						baccaratRecords.win = int.Parse (temp ["win"].ToJson ());
						baccaratRecords.tie = int.Parse (temp ["tie"].ToJson ());
						baccaratRecords.lose = int.Parse (temp ["lose"].ToJson ());
						baccaratRecords.miracle = int.Parse (temp ["miracle"].ToJson ());
						baccaratRecords.busted = int.Parse (temp ["busted"].ToJson ());
						
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		/// <summary>
		/// Neither this method nor GetProtect invokes the callback.
		/// </summary>
		public void GetShareSuccess (HttpMessage msg, Action<HttpMessage> action)
		{
				//no needParse
		}


		public void GetProtect (HttpMessage msg, Action<HttpMessage> action)
		{
				//no needParse
		}

		//获取最新版本信息
		public void GetVersion (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);
						// A missing version, or an empty "{}" version, sets versionInfo to null
						// instead of keeping the old value.
						if (temp.Keys.Contains ("version") && temp ["version"].ToJson () != "{}") {
								versionInfo = JsonMapper.ToObject<VersionInfo> (temp ["version"].ToJson ());
						} else {
								versionInfo = null;
						}
						
						
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);

		}

		//获取配置文件
		public void GetConfig (HttpMessage msg, Action<HttpMessage> action)
		{
				// The banner list is replaced before parsing, so a failing reply leaves it empty
				// rather than holding the previous banners.
				bananers = new List<Bananer> ();
				try {

						JsonData temp = ResponseData (msg);
						// Each section is applied only if it is present and not "{}". An exception
						// in one section stops the later sections, but the earlier ones keep their
						// new values.
						if (temp.Keys.Contains ("pay") && temp ["pay"].ToJson () != "{}") {
								config.pay = JsonMapper.ToObject<Pay> (temp ["pay"].ToJson ());
						}
						if (temp.Keys.Contains ("banner") && temp ["banner"].ToJson () != "{}") {
								for (int i = 0; i < temp["banner"].Count; i++) {
										// config.bananer ends up holding the last banner in the
										// array.
										config.bananer = JsonMapper.ToObject<Bananer> (temp ["banner"] [i].ToJson ());
										bananers.Add (config.bananer);
								}
						}
						if (temp.Keys.Contains ("rank") && temp ["rank"].ToJson () != "{}") {
								// ToString on a string node gives its text, without the quotes
								// that ToJson would keep.
								config.rank = temp ["rank"] ["url"].ToString ();
						}
						if (temp.Keys.Contains ("activity") && temp ["activity"].ToJson () != "{}") {
								config.activity = temp ["activity"] ["url"].ToString ();
						}
						if (temp.Keys.Contains ("share") && temp ["share"].ToJson () != "{}") {
								config.share = temp ["share"] ["url"].ToString ();
						}
						if (temp.Keys.Contains ("rule") && temp ["rule"].ToJson () != "{}") {
								// ToJson keeps JSON escape sequences, and Regex.Unescape turns
								// sequences such as \n back into characters.
								config.rule = System.Text.RegularExpressions.Regex.Unescape (temp ["rule"] ["text"].ToJson ());
						}
						if (temp.Keys.Contains ("award") && temp ["award"].ToJson () != "{}") {
								config.award = Regex.Unescape (temp ["award"] ["text"].ToJson ());
								config.awardStatus = int.Parse (temp ["award"] ["status"].ToJson ());
								// Status 0 gives true and 1 gives false; any other value leaves
								// IOSChecking unchanged.
								switch (config.awardStatus) {
								case 0:
										IOSChecking = true;
										break;
								case 1:
										IOSChecking = false;
										break;
								}
						}
						if (temp.Keys.Contains ("game_share") && temp ["game_share"].ToJson () != "{}") {
								config.game_share = temp ["game_share"] ["url"].ToString ();
						}
						if (temp.Keys.Contains ("group") && temp ["group"].ToJson () != "{}") {
								config.groupStatus = int.Parse (temp ["group"] ["status"].ToJson ());
						}
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);

		}

		// 获取 2.3.0 匹配
		public void GetMatchBroadcaster (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);

						// 赋值
						goldGame = JsonMapper.ToObject<GoldGameEnter> (temp.ToJson ());


						Instance ().broadcasterHead = goldGame.headimgurl;

				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		public void GetInviteCode (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);
						if (temp.Keys.Contains ("ticket") && temp ["ticket"].ToString () != null) {
								// The ticket is parsed from ToString, so a number or a numeric
								// string both work.
								goldGame.ticket = int.Parse (temp ["ticket"].ToString ());
						}

				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		public void GameRankData (string data, Action action)
		{
				try {
						JsonData temp = JsonMapper.ToObject (data);

						// The reply must hold a "game_rank" array; the full array is stored on the
						// room's toy105UI.
						JsonData jsondata = JsonMapper.ToObject (temp ["game_rank"].ToJson ());
						int count = 0;
						RoomManager.Instance ().toy105UI.game_rank = JsonMapper.ToObject<RoomModel.Game_rank[]> (jsondata.ToJson ());
						gameRankList = new List<RoomModel.Game_rank> ();
						// The list is capped at five entries: 8 ranks copy 5, and 3 ranks copy 3.
						count = RoomManager.Instance ().toy105UI.game_rank.Length > 5 ? 5 : RoomManager.Instance ().toy105UI.game_rank.Length;
						for (int i = 0; i < count; i++) {
								gameRankList.Add (RoomManager.Instance ().toy105UI.game_rank [i]);
						}
						// The callback runs only on success; on failure InitRank and errorHandle
						// are called instead.
						action ();
				} catch (Exception e) {
						RoomManager.Instance ().toy105UI.InitRank ();
						AuthRequest.Instance.errorHandle ("GameRankData", data, e);
				}
		}


		public void GetGoldGameShareURl (HttpMessage msg, Action<HttpMessage> action)
		{
				try {
						JsonData temp = ResponseData (msg);
						// ToJson of a string node gives quoted text, and Replace removes every
						// double quote, including any inside the value.
						url_Invite = temp ["url"].ToJson ().ToString ().Replace ("\"", string.Empty);
						Debug.Log (url_Invite);
				} catch (Exception e) {
						msg.SetResult (false);
						Debug.Log (e.Message);
				}
				action (msg);
		}

		/// <summary>
		/// 领取支牌
		/// </summary>
		/// <param name="result"></param>
		public void GetTaskReceive (string result)
		{
				try {
						// Takes the full raw body, not an HttpResult, and reads the balances from
						// its nested "data" member.
						JsonData temp = JsonMapper.ToObject (result);
						if (temp == null) {
								return;
						}

						JsonData data = JsonMapper.ToObject (temp ["data"].ToJson ());
						if (data != null) {
								if (data.Keys.Contains ("wealth")) {
										// wealth is parsed as a double and diamond as an int; a
										// missing key leaves the old value.
										Instance ().playerInfo.wealth = double.Parse (data ["wealth"].ToJson ().ToString ());
								}
								if (data.Keys.Contains ("diamond")) {
										Instance ().playerInfo.diamond = int.Parse (data ["diamond"].ToJson ().ToString ());
								}
						}

				} catch (Exception e) {
						// Exceptions are rethrown, so the caller must handle malformed replies.
						throw e;
				}
		}

		public void GetBuyWealth (string result, bool success)
		{

				try {
						Debug.Log ("一间转换___________________________-" + result);
						JsonData temp = JsonMapper.ToObject (result);
						// The success flag comes from the caller and decides whether the "result"
						// balances or the "errors" message is read; exceptions are only logged.
						if (success) {

								JsonData balances = JsonMapper.ToObject (temp ["result"].ToJson ());
								Instance ().playerInfo.wealth = double.Parse (balances ["wealth"].ToString ());
								Instance ().playerInfo.diamond = int.Parse (balances ["diamond"].ToString ());
						} else {

								JsonData error = JsonMapper.ToObject (temp ["errors"].ToJson ());
								Instance ().errors.message = error ["message"].ToString ();
								Debug.Log (Instance ().errors.message);
						}
				} catch (Exception e) {
						Debug.Log ("error: " + e);
				}
		}

		public bool OrderQuer (string result)
		{
				bool qureResult = false;

				try {
						Debug.Log ("OrderQuer___________________________-" + result);
						JsonData temp = JsonMapper.ToObject (result);
						// The code is read from the JSON body, not from an HTTP status.
						if (int.Parse (temp ["code"].ToString ()) == 200) {
								qureResult = true;
						} else {
								qureResult = false;
						}
						Debug.Log (qureResult);
						// On code 200 both balances and the message are updated; otherwise only
						// the message is stored.
						if (qureResult) {
								JsonData data = JsonMapper.ToObject (temp ["data"].ToJson ());
								Instance ().playerInfo.wealth = double.Parse (data ["wealth"].ToString ());
								Instance ().playerInfo.diamond = int.Parse (data ["diamond"].ToString ());
								Instance ().msg.message = temp ["message"].ToString ();
								return qureResult;
						} else {
								Instance ().msg.message = temp ["message"].ToString ();
								return qureResult;
						}
				} catch (Exception e) {
						// Returns the flag as it stood when the exception was thrown: false if
						// parsing failed before the code check, and true if it failed after a 200
						// code was seen.
						Debug.Log ("error: " + e);
						return qureResult;
				}
		}

		// 第二种获取方式 
		public bool OrderQuer_IOS (string result)
		{
				try {
						Debug.Log ("OrderQuer____ios_______________________-" + result);
						JsonData temp = JsonMapper.ToObject (result);
						// There is no status check; the method returns true exactly when
						// result.wealth and result.diamond both parse.
						JsonData balances = JsonMapper.ToObject (temp ["result"].ToJson ());
						Instance ().playerInfo.wealth = double.Parse (balances ["wealth"].ToString ());
						Instance ().playerInfo.diamond = int.Parse (balances ["diamond"].ToString ());
						return true;
				} catch (Exception e) {
						Debug.Log ("error: " + e);
						return false;
				}
		}
		#endregion
}
