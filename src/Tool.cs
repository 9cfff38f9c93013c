using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System;
using LitJson;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;
public class Tool : MonoBehaviour
{
    public GameObject mainCamera;
#pragma warning disable 649  
    private static Dictionary<string, Sprite> dic = new Dictionary<string, Sprite>();

    /// <summary>
    /// 数字转换
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string numberMapping(int s)
    {
        int mapped = s;
        if (mapped == 50)
        {
            mapped = 501;
        }
        else if (mapped == 55)
        {
            mapped = 502;
        }
        else if (mapped == 60)
        {
            mapped = 503;
        }
        else if (mapped == 65)
        {
            mapped = 504;
        }
        else if (mapped == 70)
        {
            mapped = 55;
        }
        return mapped.ToString();
    }

    public static string numberValueMapping(int s)
    {
        string mapped = string.Empty;
        if (s >= 50 && s < 70)
        {
            mapped = "50";
        }
        else if (s == 70)
        {
            mapped = "5/55";
        }
        else
        {
            mapped = s.ToString();
        }
        return mapped;
    }

    public static string normalValueMapping(int s)
    {
        string mapped = string.Empty;
        if (s >= 10 && s < 14)
        {
            mapped = "10";
        }
        else if (s == 14)
        {
            mapped = "1/11";
        }
        else
        {
            mapped = s.ToString();
        }
        return mapped;
    }

    /// <summary>
    /// 给Image添加材质
    /// </summary>
    /// <param name="img"></param>
    /// <param name="materialName"></param>
    public static void addMaterial(Image img, string materialName)
    {
        Material mat = Instantiate(Resources.Load("Material/" + materialName)) as Material;
        if (img != null)
        {
            if (mat != null)//判空
            {
                img.material = mat;
            }
        }
    }

    /// <summary>
    /// 修改Image材质颜色为灰色
    /// </summary>
    /// <param name="img"></param>
    public static void addGrayMaterial(Image img)
    {
        addMaterial(img, "colorGrayMat");
    }

    /// <summary>
    /// 淡入关闭该界面
    /// </summary>
    /// <param name="targetGO"></param>
    public static void FadeSetAlpha(GameObject targetGO)
    {
        //知道targetGO对象时，获取其下所有Graphic子对象，优点在于速度快，不需要逐一取得Graphic组件，缺点在于需要强制列出所有需要的成份；
        Component[] allChildren = targetGO.GetComponentsInChildren(typeof(Component));//获取所有子组件
        foreach (Component nowComponent in allChildren)
        {
            if (nowComponent is Graphic)//判断子组件是否是Graphic
            {
                (nowComponent as Graphic).GetComponent<CanvasRenderer>().SetAlpha(0);
            }
        }
    }

    /// <summary>
    /// 淡入打开该界面
    /// </summary>
    /// <param name="targetGO"></param>
    public static void FadeOpenMenu(GameObject targetGO)
    {
        //知道targetGO对象时，获取其下所有Graphic子对象，优点在于速度快，不需要逐一取得Graphic组件，缺点在于需要强制列出所有需要的成份；
        Component[] allChildren = targetGO.GetComponentsInChildren(typeof(Component));//获取所有子组件
        foreach (Component nowComponent in allChildren)
        {
            if (nowComponent is Graphic)//判断子组件是否是Graphic
            {
                (nowComponent as Graphic).CrossFadeAlpha(1, 0.5f, true); //执行alpha值过渡动画
            }
        }
    }

    public static void FadeOpenMenu(GameObject targetGO, float time = 0.5f, float alpha = 1)
    {
        //知道targetGO对象时，获取其下所有Graphic子对象，优点在于速度快，不需要逐一取得Graphic组件，缺点在于需要强制列出所有需要的成份；
        Component[] allChildren = targetGO.GetComponentsInChildren(typeof(Component));//获取所有子组件
        foreach (Component nowComponent in allChildren)
        {
            if (nowComponent is Graphic)//判断子组件是否是Graphic
            {
                (nowComponent as Graphic).CrossFadeAlpha(alpha, time, true); //执行alpha值过渡动画
            }
        }
    }

    /// <summary>
    /// 淡出关闭该界面
    /// </summary>
    /// <param name="targetGO"></param>
    public static void FadeCloseMenu(GameObject targetGO)
    {
        //知道targetGO对象时，获取其下所有Graphic子对象，优点在于速度快，不需要逐一取得Graphic组件，缺点在于需要强制列出所有需要的成份；
        Component[] allChildren = targetGO.GetComponentsInChildren(typeof(Component));//获取所有子组件,返回Component数组类型
        foreach (Component nowComponent in allChildren)
        {
            if (nowComponent is Graphic)//判断子组件是否是Graphic
            {
                (nowComponent as Graphic).CrossFadeAlpha(0f, 0.5f, true); //执行alpha值过渡动画
            }
        }
    }

    public static void FadeCloseMenu(GameObject targetGO, float time = 0.5f, float alpha = 0)
    {
        //知道targetGO对象时，获取其下所有Graphic子对象，优点在于速度快，不需要逐一取得Graphic组件，缺点在于需要强制列出所有需要的成份；
        Component[] allChildren = targetGO.GetComponentsInChildren(typeof(Component));//获取所有子组件,返回Component数组类型
        foreach (Component nowComponent in allChildren)
        {
            if (nowComponent is Graphic)//判断子组件是否是Graphic
            {
                (nowComponent as Graphic).CrossFadeAlpha(alpha, time, true); //执行alpha值过渡动画
            }
        }
    }

    public static void FadeCloseM(GameObject targetGO)
    {
        //知道targetGO对象时，获取其下所有Graphic子对象，优点在于速度快，不需要逐一取得Graphic组件，缺点在于需要强制列出所有需要的成份；
        Component[] allChildren = targetGO.GetComponentsInChildren(typeof(Component));//获取所有子组件,返回Component数组类型
        foreach (Component nowComponent in allChildren)
        {
            if (nowComponent is Graphic)//判断子组件是否是Graphic
            {
                (nowComponent as Graphic).CrossFadeAlpha(0f, 2f, true); //执行alpha值过渡动画
            }
        }
    }

    /// <summary>
    /// 延时隐藏
    /// </summary>
    /// <param name="gobject"></param>
    /// <returns></returns>
    public static IEnumerator setActive(GameObject gobject)
    {
        yield return new WaitForSeconds(0.5f);
        gobject.SetActive(false);
    }

    /// <summary>
    /// url为图片地址
    /// path为存储位置地址
    /// image为呈现图片的Image组件
    /// </summary>
    /// <param name="url"></param>
    /// <param name="path"></param>
    /// <param name="image"></param>
    /// <returns></returns>
    public static IEnumerator DownloadImage(string url, string path, Image image)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            Texture2D texture = www.texture;
            if (image.sprite != null && image.sprite.texture != null && image.sprite.texture.name != "holder" && image.sprite.texture.name != "default")
            {
                DestroyImmediate(image.sprite.texture, false);
            }
            File.WriteAllBytes(path + url.GetHashCode(), texture.EncodeToPNG());
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        }
    }

    public static IEnumerator LoadImage(string url, Image image)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            string failed = url;
            url = "http://images.example/img/broadcaster_picture.jpg";
            url = PictureSplice(url, 512, 512);
            if (failed != url)
            {
                yield return LoadImage(url, image);
            }
        }
        if (www.error == null)
        {
            Texture2D texture = www.texture;
            yield return 0;
            Sprite m_sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            image.sprite = m_sprite;
            if (!DorteviaResultInfo.Instance().mBCAvatarDic.ContainsKey(url.GetHashCode()))
            {
                DorteviaResultInfo.Instance().mBCAvatarDic.Add(url.GetHashCode(), m_sprite);
            }
        }
    }

    public static IEnumerator LoadImage(string url, string path, Image image)
    {
        WWW www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            string failed = path;
            path = "http://avatars.example/default_avatar?&imageView2/1/w/256/h/256/";
            if (failed != path)
            {
                yield return LoadImage(string.Empty, path, image);
            }
        }
        if (www.error == null)
        {
            Texture2D texture = www.texture;
            Sprite m_sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            yield return new WaitForEndOfFrame();
            image.sprite = m_sprite;
            if (!DorteviaResultInfo.Instance().mBCAvatarDic.ContainsKey(url.GetHashCode()))
            {
                DorteviaResultInfo.Instance().mBCAvatarDic.Add(url.GetHashCode(), m_sprite);
            }
        }
    }

    public static IEnumerator LoadLocalImage(string url, Image image)
    {
        if (url == string.Empty || url.Contains("http://avatars.example/default_avatar"))
        {
            url = "http://avatars.example/default_avatar?&imageView2/1/w/64/h/64/";
        }
        else if (url.Contains("?"))
        {
            url = url + "&imageView2/1/w/64/h/64/";
        }
        else
        {
            url = url + "?&imageView2/1/w/64/h/64/";
        }
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            if (image.sprite != null && image.sprite.texture != null && image.sprite.texture.name != "holder" && image.sprite.texture.name != "default")
            {
                DestroyImmediate(image.sprite.texture, false);
            }

            image.sprite = RoomManager.Instance().liveUI.initHead;
        }
        else
        {
            Texture2D texture = www.texture;
            if (image.sprite != null && image.sprite.texture != null && image.sprite.texture.name != "holder" && image.sprite.texture.name != "default")
            {
                DestroyImmediate(image.sprite.texture, false);
            }
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        }
    }

    public static IEnumerator LoadCachImage(string url, Image image)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        var www = WWW.LoadFromCacheOrDownload(url, 1);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            yield  break;
        }
        Texture2D texture = www.texture;
        DestroyImmediate(image.sprite.texture, false);
        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);

    }

    public static IEnumerator LoadTexture_IE(string url, Texture2D texture2D)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("!!!!!!www.error" + www.error);
            yield break;
        }

        www.LoadImageIntoTexture(texture2D);
    }

    public static IEnumerator LoadCachTexture(string url, Material mat)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        var www = new WWW(url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);

            yield break;
        }
        mat.mainTexture = www.texture;
    }

    /// <summary>
    /// 物体在视野内固定某一特定距离
    /// </summary>
    /// <param name="showObject"></param>
    /// <param name="distance"></param>
    public static void showInfrontOfCamera(Transform showObject, float distance)
    {
        float androidHeight = 1.0f;
#if UNITY_EDITOR || UNITY_STANDALONE || UNITY_IOS
        androidHeight = 0;
#else
        androidHeight = 1.0f;
#endif
        Vector3 toHolog = new Vector3(Camera.main.transform.forward.x * distance, Camera.main.transform.forward.y * distance + androidHeight, Camera.main.transform.forward.z * distance);
        showObject.localRotation = Quaternion.LookRotation(Camera.main.transform.forward, Camera.main.transform.up);

        showObject.position = toHolog;
    }

    public static IEnumerator scaleFrom(Transform obj, Vector3 ori, Vector3 target)
    {
        Debug.Log("scaleFromBegin"+ori);
        while (ori != target)
        {
            Debug.Log("scaleFromLooping" + ori);
            ori = Vector3.MoveTowards(ori, target, 0.1f * Time.deltaTime);
            obj.localScale = ori;
            yield return 0;
        }
    }

    public static IEnumerator SendPost(string _url, WWWForm _wForm)
    {
        WWW postData = new WWW(_url, _wForm);
        yield return postData;
        if (postData.error != null)
        {
            Debug.Log(postData.error);
        }
        else
        {
            Debug.Log(postData.text);
        }
    }

    public static Vector3 WorldToUI(Vector3 point)
    {

        Vector3 screenPos = Camera.main.WorldToScreenPoint(point);

        Camera UICamera = GameObject.Find("UICamera").GetComponent<Camera>();

        Vector3 vec = UICamera.ScreenToWorldPoint(screenPos);

        vec.z = 0f;

        return vec;
    }





    public static Color RandomColor()
    {
        int xc = UnityEngine.Random.Range(0, 8);

        Color color;

        if (xc == 0)
            color = Color.yellow;
        else if (xc == 1)
            color = Color.cyan;
        else if (xc == 2)
            color = new Color(0, 1f, .5f);
        else if (xc == 3)
            color = Color.green;
        else if (xc == 4)
            color = Color.yellow;
        else if (xc == 5)
            color = Color.magenta;
        else if (xc == 6)
            color = new Color(.5f, 1f, 0f);
        else if (xc == 7)
            color = new Color(1f, .5f, 0f);
        else
            color = Color.white;

        return color;
    }


    /// <summary>
    /// 等级颜色分划
    /// </summary>
    /// <param name="level">当前等级</param>
    /// <returns></returns>
    public static Color LevelColorDivision(int level)
    {
        if (0 >= level || 100 < level)
        {
            Debug.LogError("还没有当前等级，请确认级数是否正确");
        }
        Color colo = new Color();
        if (1 <= level && 9 >= level)
        {
            colo = new Color(155f / 255, 189f / 255, 177f / 255);
        }
        else if (10 <= level && 19 >= level)
        {
            colo = new Color(71f / 255, 220f / 255, 166f / 255);
        }
        else if (20 <= level && 29 >= level)
        {
            colo = new Color(22f / 255, 163f / 255, 52f / 255);
        }
        else if (30 <= level && 39 >= level)
        {
            colo = new Color(37f / 255, 194f / 255, 212f / 255);
        }
        else if (40 <= level && 49 >= level)
        {
            colo = new Color(25f / 255, 129f / 255, 188f / 255);
        }
        else if (50 <= level && 59 >= level)
        {
            colo = new Color(20f / 255, 75f / 255, 158f / 255);
        }
        else if (60 <= level && 69 >= level)
        {
            colo = new Color(205f / 255, 55f / 255, 200f / 255);
        }
        else if (70 <= level && 79 >= level)
        {
            colo = new Color(147f / 255, 13f / 255, 209f / 255);
        }
        else if (80 <= level && 89 >= level)
        {
            colo = new Color(249f / 255, 104f / 255, 33f / 255);
        }
        else if (90 <= level && 100 >= level)
        {
            colo = new Color(212f / 255, 9f / 255, 38f / 255);
        }
        return colo;
    }

    /// <summary>
    /// 点的数字化万
    /// </summary>
    /// <param name="n"></param>
    /// <param name="high">是否含高层</param>
    /// <returns></returns>
    public static string toPointMiriade(long n, bool high)
    {
        double s = n / 10000L;
        if (s != 0)
        {
            s = n / 10000d;
            return s + "万";
        }
        return n.ToString();
    }

    public static string toPointMiriade(long n)
    {
        double s = n / 10000000L;
        if (s != 0)
        {
            s = n / 10000L;
            return s + "万";
        }
        return n.ToString();
    }

    /// <summary>
    /// 获取用户技能
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string skillName(int id)
    {
        if (id == 1)
        {
            //免费
            return "免费";
        }
        else if (id == 2)
        {
            //双倍
            return "双倍";
        }
        else if (id == 3)
        {
            return "投降";
        }
        else if (id == 4)
        {
            //突破
            return "突破";
        }
        else if (id == 5)
        {
            //换牌
            return "换牌";
        }
        return string.Empty;
    }


    public static void CopyToClipboard(string input, System.Action succeed)
    {
        using (AndroidJavaObject jo = new AndroidJavaObject("dortevia.braverix.com.luluastools.dorteviaASTool"))
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            if (currentActivity == null)
                return;
            jo.Call("copyTextToClipboard", currentActivity, input);
        }

        succeed();
    }

    public static void OpenKeyboard(string text, bool multiLines)
    {
        try
        {
            using (var JO = new AndroidJavaObject("com.luluvr.www.luluvr.AndroidKeyboard"))
            {
                {
                    JO.Call("Open", text, multiLines);
                }

            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            throw;
        }
    }

    public static void Wxpayfor(string prepayId, string nonceStr, string timeStamp, string sign)
    {
        Debug.Log("安卓微信支付  ");
        try
        {
            using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {

                    currentActivity.Call("StartActivity0", prepayId, nonceStr, timeStamp, sign);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            throw;
        }
    }

    /// <summary>
    ///  开启推送 
    /// </summary>
    public static void StartJpush()
    {
        Debug.Log("开启推送");

        try
        {
            using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    currentActivity.Call("startJPush");
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            throw;
        }



    }

    /// <summary>
    /// 获取推送ID
    /// </summary>
    public static string GetRegsterId()
    {
        Debug.Log("获取推送ID");

        try
        {
            using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    return currentActivity.Call<string>("callBackJPushID");
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            throw;
        }
    }

    /// <summary>
    /// 时间戳
    /// </summary>
    public static double GetTimeStamp(string time)
    {
        DateTime time1 = DateTime.Parse(time);
        DateTime time2 = new DateTime(1970, 1, 1, 8, 0, 0);
        return (time1 - time2).TotalMilliseconds;
    }

    public static void ShowImage(Image image, string value)
    {
        Sprite temp = new Sprite();

        temp = (Sprite)Resources.Load("NumIcons/" + value, temp.GetType());

        image.sprite = temp;

    }

    public static void LoadImage(Image image, string value)
    {
        if (!dic.ContainsKey(value) || dic[value] == null)
        {
            Sprite temp = new Sprite();

            temp = (Sprite)Resources.Load("NumIcons/" + value, temp.GetType());

            dic[value] = temp;
            image.sprite = temp;
        }
        else
        {
            image.sprite = dic[value];
        }


    }

    public static string StringAppend(Dictionary<string, string> dic)
    {
        StringBuilder str = null;
        foreach (string key in dic.Keys)
        {

            if (dic.Count != 0)
            {
                if (str == null)
                {
                    str = new StringBuilder();
                    str.Append("?");
                }
                else
                {
                    str.Append("&");
                }
                str.Append(key);
                str.Append("=");
                str.Append(dic[key]);
            }
        }

        return str == null ? string.Empty : str.ToString();
    }
    public static string StringAppend(JsonData data)
    {
        StringBuilder str = null;
        if (data.Keys.Count != 0)
        {
            foreach (string key in data.Keys)
            {

                if (str == null)
                {
                    str = new StringBuilder();
                    str.Append("?");
                }
                else
                {
                    str.Append("&");
                }
                str.Append(key);
                str.Append("=");
                str.Append(data[key]);
            }
        }

        return str == null ? string.Empty : str.ToString();
    }
    /// <summary>
    /// 验证手机号码格式是否正确
    /// </summary>
    /// <param name="str_handset"></param>
    /// <returns></returns>
    public static bool IsHandset(string str_handset)
    {
        return Regex.IsMatch(str_handset, "^(1[0-9][0-9]|(13[0-9])|(15[0-9])|(18[0-9])|(17[0-9])|(147))\\d{8}$");
    }
    /// <summary>
    /// 图片的拼接 传入 图片的url 以及图片的长和宽
    /// </summary>
    /// <returns></returns>
    public static string PictureSplice(string url, int width, int height) 
    {
        StringBuilder str = new StringBuilder();//对拼串采用stringBuilder 优化
        if(String.IsNullOrEmpty(url))//拿到用户头像
        {
            url = "http://images.example/img/broadcaster_picture.jpg";//加载默认头像
        }
        str.Append(url);
        if(!url.Contains("?"))//没有？
        {
            str.Append("?");
        }
        str.Append(
            string.Format("&imageView2/1/w/{0}/h/{1}/",width,height));//默认进行拼接 保存
        return str.ToString();
    }
    /// <summary>
    /// 房间名字为长度控制 超过几个字 就加省略号，但是第一个形参是控制显示几个
    /// </summary>
    /// <param name="i"></param>
    /// <param name="obj"></param>
    public static void Setnamelength(int i, GameObject obj) 
    {
        string s = obj.GetComponent<Text>().text;
        if(obj.GetComponent<Text>().text.Length>i)
        {
            obj.GetComponent<Text>().text = s.Substring(0, i).ToString()+ "…";
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// 传过来的OBJ是打开的OBJ       
    /// 面板打开的时候的动画效果
    /// </summary>
    /// <param name="obj"></param>
    public static void EnterViewAnimation(GameObject obj)
    {
        obj.SetActive(true);
        obj.transform.localPosition = new Vector3(1080, 0, 0);

        iTween.MoveTo(obj, iTween.Hash("position", Vector3.zero, "islocal", true, "time", 0.35f));

    }

    /// <summary>
    /// 传过来的OBJ是正要关闭的OBJ    
    /// 面板关闭的时候的动画效果
    /// </summary>
    /// <param name="obj"></param>
    public static void PauseViewAnimation(GameObject obj) 
    {
        obj.transform.localPosition = new Vector3(0, 0, 0);//现将UI设置为origin

        Vector3 endPos = new Vector3(-1080, 0, 0);//设置中间变量存储偏移量
        Hashtable ht = new Hashtable();//保存暂存的键值对
        ht.Add("oncomplete", "AnimationEnd");//动画执行结束后调用的方法
        ht.Add("oncompleteparams", obj);//动画执行结束后调用方法所需的参数
        ht.Add("oncompletetarget", obj);//动画执行结束后调用的目标
        ht.Add("position", endPos);
        ht.Add("islocal", true);
        ht.Add("time", 0.35f);
        ht.Add("easetype", iTween.EaseType.easeInOutSine);
        iTween.MoveTo(obj, ht);
    }

    /// <summary>
    /// 恢复动画 传过来的OBJ是动画要显示的OBJ        
    /// 
    /// </summary>
    /// <param name="obj"></param>
    public static void ResumeViewAnimation(GameObject obj) 
    {
        obj.SetActive(true);
        obj.transform.localPosition = new Vector3(1080, 0, 0);

        iTween.MoveTo(obj, iTween.Hash("position", Vector3.zero, "islocal", true, "time", 0.35f, "easetype", iTween.EaseType.easeInOutSine));

    }

    public static void ExitViewAnimation(GameObject obj)
    {
        HomeManager.instance.ExitViewAnimation(obj);

    }

    //拆分字符串 传递到二级界面有利于数据的筛选整理 后面用&相连
    public static string URLSplit(string url, string str)
    {
        if (url.Contains("?"))
        {
            return url + "&" + str;
        }
        else
        {
            return url + "?" + str;
        }
    }

    public static string URLSplit(string url, string str1, string str2)
    {
        if (url.Contains("?"))
        {
            return url + "&" + str1 + "&" + str2;
        }
        else
        {
            return url + "?" + str1 + "&" + str2;
        }
    }
}
