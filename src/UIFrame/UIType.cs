/*
 * Describes one UI element by its hierarchy path, the last path segment as Name, and a Type that
 * tells UIManager where to search. The static readonly fields are the shared keys for UIManager's
 * cache and for the contexts. Since Equals is not overridden, keys match by reference, so a new
 * UIType with the same path would be a separate cache entry.
 */
using UnityEngine;

namespace UIFrame
{
    public class UIType
    {
        /// <summary>
        /// scene defaults to Type.HomePage, so entries without a second argument are found under
        /// the HomePage object.
        /// </summary>
        public UIType(string path, Type scene = Type.HomePage)
        {
            Path = path;
            // Name is the text after the last slash: "UIView/Bottom/MatchGameView" gives
            // LastIndexOf 13 and Name "MatchGameView". A path with no slash, such as "HomeView",
            // gives -1 + 1 = 0, so Name is the whole path.
            Name = path.Substring(path.LastIndexOf('/') + 1);
            type = scene;
        }

        public string Path { get; private set; }
        public string Name { get; private set; }

		/// <summary>
		/// The setter is public, and each field below is one shared instance, so changing type on
		/// it changes the lookup for every user.
		/// </summary>
		public Type type { get; set; }

        public static readonly UIType BottomBtn = new UIType("UIView/Bottom");
        public static readonly UIType MatchGame = new UIType("UIView/Bottom/MatchGameView");
        public static readonly UIType HomeView = new UIType("HomeView");

        public static readonly UIType RankList = new UIType("UIView/RankListView");
        public static readonly UIType Bananer = new UIType("HomeView/Home/Banner");
        public static readonly UIType Task = new UIType("UIView/TaskView");
        public static readonly UIType Acitivity = new UIType("UIView/AcitivityView");
        public static readonly UIType Fans = new UIType("UIView/FansView");
        public static readonly UIType Convention = new UIType("UIView/ConventionView");
        public static readonly UIType GoldGame = new UIType("UIView/GoldGame");
        public static readonly UIType GoldGameEnter = new UIType("UIView/GoldGameEnter");
        public static readonly UIType GoldGameRuleEnter = new UIType("UIView/GoldGameRule");
        public static readonly UIType GoldGameRank = new UIType("UIView/GoldGameEnter/GoldGameRank");
        public static readonly UIType FollowView = new UIType("UIView/FollowView");
        public static readonly UIType ShopView = new UIType("UIView/ShopPanel");

        public static readonly UIType PlayerView = new UIType("UIView/PlayerView");
        public static readonly UIType UserInfoView = new UIType("UIView/UserInfoView");
        public static readonly UIType EditorView = new UIType("UIView/UserInfoView/EditorView");
        public static readonly UIType EditorNameView = new UIType("UIView/UserInfoView/EditorView/EditorNameView");
        public static readonly UIType EditorBioView = new UIType("UIView/UserInfoView/EditorView/EditorBioView");
        public static readonly UIType RecommendView = new UIType("UIView/PlayerView/RecommendView");
        public static readonly UIType ShareView = new UIType("UIView/PlayerView/ShareView");
        public static readonly UIType RedPacketView = new UIType("UIView/RedPacketView");
        public static readonly UIType ShareTipView = new UIType("UIView/RedPacketView/RedPacketeHome/RedPacket/Panel/Tip");
        public static readonly UIType RedDetailsView = new UIType("UIView/RedPacketView/Details");
        public static readonly UIType Exchange = new UIType("UIView/RedPacketView/ExchangeView");
        public static readonly UIType Withdraw = new UIType("UIView/RedPacketView/WithdrawView");
        public static readonly UIType GiftRecordView = new UIType("UIView/PlayerView/GiftRecordView");
        public static readonly UIType GameRecordView = new UIType("UIView/PlayerView/GameRecordView");
        public static readonly UIType PayRecordView = new UIType("UIView/PlayerView/PayRecordView");
        public static readonly UIType LvExplainView = new UIType("UIView/PlayerView/LvExplainView");
        public static readonly UIType AboutView = new UIType("UIView/PlayerView/AboutView");
        public static readonly UIType BroadCasterView = new UIType("UIView/BroadcasterView");
        public static readonly UIType OtherUserView = new UIType("UIView/OtherUserView");

        /// <summary>
        /// UIManager compares a Room-type path with RoomView.Path, so this entry returns the room
        /// manager object itself, and every other Room-type path is searched as its child.
        /// </summary>
        public static readonly UIType RoomView = new UIType("Room", Type.Room);

        public static readonly UIType BroadCasterRoomView = new UIType("Canvas_Main/BroadcasterView", Type.Room);
        /// <summary>
        /// For Tip, UIManager ignores this path and loads the Prefab/NewTips asset instead.
        /// </summary>
        public static readonly UIType Tip = new UIType("NewTips", Type.Tip);
        public static readonly UIType PayDiamond = new UIType("UIView/PayDiamond");

        /// <summary>
        /// Used for logging, for example "path : UIView/TaskView name : TaskView".
        /// </summary>
        public override string ToString()
        {
            return string.Format("path : {0} name : {1}", Path, Name);
        }
    }
}
