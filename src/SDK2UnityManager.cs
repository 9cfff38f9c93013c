/*
 * Holds static hooks from C# into native platform code. On Android, getAndroidActivity lazily
 * fetches Unity's current activity through JNI and caches it in androidActivity. On iOS, native
 * functions are declared through DllImport("__Internal"), which binds them to code linked into the
 * app binary. The public wrappers each take a single string.
 */
using UnityEngine;
using System.Runtime.InteropServices;


public class SDK2UnityManager
{
    #region  ios无需实现
    //Java对象，拥有Java对象中函数的引用
    public static AndroidJavaObject androidActivity;
    #endregion


    #region
    /// <summary>
    /// 获取当前的安卓Activity程序，外部调用
    /// </summary>
    /// <returns></returns>
    public static AndroidJavaObject getAndroidActivity()
    {
        // Lazy initialisation. Off Android, or after a failed lookup, the field stays null, so
        // this returns null and every later call tries the lookup again.
        if (androidActivity == null) initAndroid2Unity();
        return androidActivity;

    }
    #endregion




    #region unity2android 设置系统的剪贴板内容，用于复制到剪贴板

    public static void CopyToClipboard(string input)
    {
    }
    #endregion

    #region iOS平台调用
    /// <summary>
    ///  设置IOS剪贴板
    /// </summary>
    /// <param name="text"></param>
    [DllImport("__Internal")]
    private static extern void setPasteboard(string text);
    #endregion

    //C#通过DllImport的方式调用  IOS支付
    [DllImport("__Internal")]
    private static extern void Pay(string text);

    //C#通过DllImport的方式调用  IOS打开网络设置
    [DllImport("__Internal")]
    private static extern void OpenNetSetting(string text);

    //C#通过DllImport的方式调用  IOS微信支付
    [DllImport("__Internal")]
    private static extern void Pay_wx(string text);

    //C#通过DllImport的方式调用  IOS使用App Store
    [DllImport("__Internal")]
    private static extern void OpenAppStore(string text);

    //C#通过DllImport的方式调用  IOS打开排行榜
    [DllImport("__Internal")]
    private static extern void openRankList(string text);


    public static void IOSPay(string input)
    {
    }
    public static void IOSOpenNetSetting(string input)
    {
    }
    public static void IOSPay_wx(string input)
    {
    }

    #region ios调用App Store
    public static void OpenAppStore_ios(string input)
    {
    }
    #endregion

    #region ios调用排行榜
    public static void OpenRankList(string input)
    {
    }
    #endregion




    /// <summary>
    /// 初始化
    /// </summary>
    public static void initAndroid2Unity()
    {
        // AndroidJavaClass can only reach the JVM on an Android device, so on other platforms the
        // cached field is left untouched.
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                //获取UnityPlayer中的引用
                using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    //androidActivity 便是Unity的currentActivity
                    androidActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
                }
            }
            catch (AndroidJavaException e)
            {
                // The field is cleared on a JNI failure so that getAndroidActivity returns null
                // instead of a stale object and retries on its next call.
                androidActivity = null;
                Debug.LogError("androidActivity = null  " + e);
            }

        }
    }


}
