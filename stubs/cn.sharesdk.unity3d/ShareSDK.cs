// Stands in for ShareSDK's Unity plugin (cn.sharesdk.unity3d): the component the app asks whether a
// client app is installed and through which it shares. No WeChat is installed on this machine, so
// IsClientValid answers false unless a test sets ClientInstalled, and every share reports Fail
// through shareHandler on the next frame, as the plugin's native callback would.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        WeChat = 22,
        WeChatMoments = 23,
    }

    public enum ResponseState
    {
        Success = 1,
        Fail = 2,
        Cancel = 3,
    }

    public class ContentType
    {
        public const int Webpage = 4;
    }

    public class ShareContent
    {
        Hashtable shareParams = new Hashtable();

        public void SetTitle(string title) { shareParams["title"] = title; }
        public void SetText(string text) { shareParams["text"] = text; }
        public void SetUrl(string url) { shareParams["url"] = url; }
        public void SetImageUrl(string imageUrl) { shareParams["imageUrl"] = imageUrl; }
        public void SetShareType(int type) { shareParams["type"] = type; }

        public Hashtable GetShareParams() { return shareParams; }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler shareHandler;

        /// <summary>The host's (a test's) side: whether the WeChat client counts as installed.</summary>
        public static bool ClientInstalled;

        int reqID;

        public bool IsClientValid(PlatformType platform)
        {
            return ClientInstalled;
        }

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            int id = ++reqID;
            Debug.Log("ShareSDK share to " + platform + ": " + content.GetShareParams()["url"]);
            Hashtable error = new Hashtable();
            error["error_code"] = 208;
            error["error_msg"] = "WeChat is not available";
            Host.Post(() =>
            {
                if (shareHandler != null)
                    shareHandler(id, ResponseState.Fail, platform, error);
            });
            return id;
        }
    }
}
