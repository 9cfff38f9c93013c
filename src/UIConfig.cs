/*
 * Binds each home-page screen to its UIType. Every class below derives from BaseContext and only
 * passes one shared UIType instance to the base constructor, so an instance such as new
 * AcitivityContext() can be pushed onto Singleton<ContextManager>.Instance to name the screen to
 * show. Most pass a HomePage-type entry, whose path UIManager finds under the HomePage object.
 * RoomContext and BroadcasterRoomContext pass Room-type entries, which UIManager looks up under
 * the room manager instead.
 */
using UnityEngine;
using UIFrame;

public class UIConfig
{

}

#region HomeStart
/// <summary>
/// RoomView has the path "Room", which UIManager treats as the room manager object itself rather
/// than as a child path.
/// </summary>
public class RoomContext : BaseContext
{
    public RoomContext() : base(UIType.RoomView) { }
}

public class BottomBtnContext : BaseContext
{
    public BottomBtnContext() : base(UIType.BottomBtn) { }
}
public class MatchGameContext : BaseContext
{
    public MatchGameContext() : base(UIType.MatchGame) { }
}

public class HomeContext : BaseContext
{
    public HomeContext() : base(UIType.HomeView) { }
}

public class FansContext : BaseContext
{
    public FansContext() : base(UIType.Fans) { }
}

public class ConventionContext : BaseContext
{
    public ConventionContext() : base(UIType.Convention) { }
}

public class AcitivityContext : BaseContext
{
    public AcitivityContext() : base(UIType.Acitivity) { }
}

public class RankListContext : BaseContext
{
    public RankListContext() : base(UIType.RankList) { }
}

/// <summary>
/// Unlike most entries, Bananer points under HomeView/Home rather than UIView, so its object lives
/// in the home screen hierarchy.
/// </summary>
public class BananerContext : BaseContext
{
    public BananerContext() : base(UIType.Bananer) { }
}

public class TaskContext : BaseContext
{
    public TaskContext() : base(UIType.Task) { }
}

public class FollowViewContext : BaseContext
{
    public FollowViewContext() : base(UIType.FollowView) { }
}

public class PlayerContext : BaseContext
{
    public PlayerContext() : base(UIType.PlayerView) { }
}

public class UserInfoContext : BaseContext
{
    public UserInfoContext() : base(UIType.UserInfoView) { }
}

public class EditoContext : BaseContext
{
    public EditoContext() : base(UIType.EditorView) { }
}
public class EditoNameContext : BaseContext
{
    public EditoNameContext() : base(UIType.EditorNameView) { }
}
public class EditoBioContext : BaseContext
{
    public EditoBioContext() : base(UIType.EditorBioView) { }
}

public class RecommendContext : BaseContext
{
    public RecommendContext() : base(UIType.RecommendView) { }
}

public class ShareContext : BaseContext
{
    public ShareContext() : base(UIType.ShareView) { }
}

public class RedPacketContext : BaseContext
{
    public RedPacketContext() : base(UIType.RedPacketView) { }
}
/// <summary>
/// ShareTipView resolves to a Tip child deep inside RedPacketView, so renaming any object along
/// RedPacketView/RedPacketeHome/RedPacket/Panel breaks its lookup.
/// </summary>
public class ShareTipContext : BaseContext
{
    public ShareTipContext() : base(UIType.ShareTipView) { }
}

public class ExchangeContext : BaseContext
{
    public ExchangeContext() : base(UIType.Exchange) { }
}

public class WithdrawContext : BaseContext
{
    public WithdrawContext() : base(UIType.Withdraw) { }
}
public class GiftRecordContext : BaseContext
{
    public GiftRecordContext() : base(UIType.GiftRecordView) { }
}
public class GameRecordContext : BaseContext
{
    public GameRecordContext() : base(UIType.GameRecordView) { }
}
public class PayRecordContext : BaseContext
{
    public PayRecordContext() : base(UIType.PayRecordView) { }
}
public class LvExplainContext : BaseContext
{
    public LvExplainContext() : base(UIType.LvExplainView) { }
}

public class AboutContext : BaseContext
{
    public AboutContext() : base(UIType.AboutView) { }
}

public class BroadcasterContext : BaseContext
{
    public BroadcasterContext() : base(UIType.BroadCasterView) { }
}

/// <summary>
/// This is also a Room-type entry: UIManager finds Canvas_Main/BroadcasterView as a child of the
/// room manager object, not under HomePage.
/// </summary>
public class BroadcasterRoomContext : BaseContext
{
    public BroadcasterRoomContext() : base(UIType.BroadCasterRoomView) { }
}

public class OtherUserInfoContext : BaseContext
{
	public OtherUserInfoContext() : base(UIType.OtherUserView) { }
}
#endregion
