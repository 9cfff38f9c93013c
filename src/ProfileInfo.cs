/*
 * Lazily created shared holder for cached room player and broadcaster models, a version string and
 * ios_pay_type, which starts as "0". The constructor is public, so other instances can exist
 * beside the one Instance returns.
 */
using UnityEngine;
public class ProfileInfo
{
    private static ProfileInfo profileInfo;


    /// <summary>
    /// 用于缓存房间信息
    /// </summary>
	public RoomModel.Player player = new RoomModel.Player();
	public RoomModel.Broadcaster broadcaster = new RoomModel.Broadcaster();
    public string version;
    public string ios_pay_type = "0";

    public ProfileInfo()
    { }
    public static ProfileInfo Instance()
    {
        if (profileInfo == null)
        {
            profileInfo = new ProfileInfo();
        }
        return profileInfo;
    }
}
