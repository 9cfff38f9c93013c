/// <summary>
/// Static scene names for the start screen and the main room.
/// </summary>
public class ScenesModel
{
    public ScenesModel()
    {
 
    }

     // 开始界面
    public static readonly string LoginScene = "StartScene";
    // 主房间
    public static readonly string MainRoom = "MainScene";
}
