/*
 * Sets up and tears down the live room, and receives string callbacks that it splits on commas or
 * semicolons. It passes them on to pay handlers, barrage, wealth refresh, push registration and
 * room login. OpenRoom chooses flat or sphere playback by stream type, then hands the same string
 * to showUnityObject, which starts the media player on the sphere and logs into the room. Head
 * images are downloaded through WWW with resize parameters appended and swapped into UI images,
 * and the downloaded textures they replace are destroyed.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Pomelo.DotNetClient;

public class managerConnect : MonoBehaviour
{
		/// <summary>
		/// Result codes expected as the first field of the WX pay callback string; IOSWXPayCallBack
		/// maps each one to a toast.
		/// </summary>
		private enum WXErrCode  {
		WXSuccess           = 0,
		WXErrCodeCommon     = -1,
		WXErrCodeUserCancel = -2,
		WXErrCodeSentFail   = -3,
		WXErrCodeAuthDeny   = -4,
		WXErrCodeUnsupport  = -5,
	};
	//direct
	public GameObject sphereObject;
	public GameObject eventSystemObject;
	public RoomManager roomManager;
	public HomeManager mainRoomCtrl;

	[HideInInspector]
	public string erroStatus;
	public GameObject videoPane;
	public AuthRequest authRequest;

	//iOS Passback:
	static string[] messageUnity = {"", "", ""};
	public static bool normalUser = true;
	public static bool demoVideo = false;
	public static bool normLive = true;
	public static bool stopBettingStatus = false;
	public static bool giftStatus = false;
	public static string voiceStop = "";
	public static string urlName = "";

	public static AsyncOperation async = null;

	public GameObject ump_sphere;

	public static bool isShowBarrage = true;
	private Texture waiting;

	public static string jpush_registration_id = "";
	public static string deviceToken = "";

	/// <summary>
	/// Because this is static, the 9:16 resize in Update happens once per app session, not once per
	/// instance.
	/// </summary>
	private static bool videoPlaneSize = true;
	private float screen_width;
	private float screen_height;
	
	private float screenRatio;
	private float initRatio = 9.0f/16.0f;
	
	
	void Start () {
		waiting = (Texture)Resources.Load ("waiting");
		
	}

	public static string LiveRoomType;

	public static string currVersion;



    /**
     * 首页开播按钮，进入直播（游戏）间
     * 参数：WebView地址、URL地址、游戏类型
     * */
    public void OpenRoom(string RoomConnectString)
    {
        // An empty string opens nothing. Otherwise the string must hold at least a path and a room
        // type separated by commas, as parsed in showUnityObject.
        if (RoomConnectString != "")
        {
			if(DorteviaResultInfo.Instance().currStreamType == (int)ConfigStreamType.UNITY)
			{
				CameraControl.Instance().enabled = true;
				videoPane.SetActive(false);
				ump_sphere.SetActive(true);
			}
			else if(DorteviaResultInfo.Instance().currStreamType == (int)ConfigStreamType.RTMP)
			{
				CameraControl.Instance().enabled = true;
				videoPane.SetActive(false);
				ump_sphere.SetActive(true);
			}
			else if(DorteviaResultInfo.Instance().currStreamType == (int)ConfigStreamType.HLS)
			{
				
				// Only HLS plays on the flat videoPane, with camera control off and the waiting
				// texture shown. Every other stream type, known or not, uses the sphere with
				// camera control on.
				CameraControl.Instance().enabled = false;
				videoPane.SetActive(true);
				ump_sphere.SetActive(false);
				videoPane.transform.GetComponent<RawImage>().texture = waiting;
			}
			else
			{
				CameraControl.Instance().enabled = true;
				videoPane.SetActive(false);
				ump_sphere.SetActive(true);
			}

			authRequest.gameObject.SetActive(true);
			roomManager.gameObject.transform.gameObject.SetActive(true);
			
			roomManager.ChangeInstance ();
			showUnityObject (RoomConnectString);

        }
    }

	private void InitScreen()
	{
		// Fits a 9:16 box that covers the parent. For a 1200x1920 parent the ratio 0.625 exceeds
		// 0.5625, so the height becomes 1200*16/9 ≈ 2133; for 900x1920 the width becomes 1920*9/16
		// = 1080. An exact 9:16 parent keeps its size.
		screen_width=videoPane.transform.parent.GetComponent<RectTransform>().sizeDelta.x;
		screen_height = videoPane.transform.parent.GetComponent<RectTransform>().sizeDelta.y;
		screenRatio = screen_width/screen_height;
		if(screenRatio >initRatio)
		{
			screen_height = screen_width*16/9;
		}
		else if(screenRatio<initRatio)
		{
			screen_width = screen_height*9/16;
		}
	}
	
	private void AdaptiveScreen()
	{
		videoPane.GetComponent<RectTransform>().sizeDelta=new Vector2(screen_width,screen_height);
	}
	
	void Update()
	{
		if((SceneManager.GetActiveScene().name == "MainScene")
		   && (videoPane.activeSelf))
		{
			// Resizes only while the flag is set and the parent's width exceeds 100, then clears
			// the flag.
			if(videoPlaneSize && ( videoPane.transform.parent.GetComponent<RectTransform>().sizeDelta.x>100))
			{
				videoPlaneSize =false;
				InitScreen();
				AdaptiveScreen();
			}
		}
	}

	//返回首页
	public void leaveUnityRoom()
	{
		roomManager.reEntryRoom ();
		
		// The player is stopped while its object is still active; then the object is hidden and
		// the component disabled.
		sphereObject.GetComponent<UniversalMediaPlayer>().Stop ();
		sphereObject.SetActive (false);
		sphereObject.GetComponent<UniversalMediaPlayer>().enabled = false;
		videoPane.SetActive (false);
		ump_sphere.SetActive (false);
		roomManager.gameObject.SetActive (false);
		
		// As Back does, the room's page and those opened on it leave the view stack; the room is closed
		// by now, so RoomView.OnExit sends no second leave.
		while (UIFrame.ContextManager.Instance.Contains (UIFrame.UIType.RoomView)) {
			HomeManager.instance.Pop ();
		}
	}

	#region Method
    public void JPushRegistrationID(string initVar) {
        Debug.Log("--------------------------ios-  jpush :" + initVar);
        // Expects "registrationId,deviceToken"; a string without a comma throws at messages[1]. An
        // empty field leaves that value unchanged.
        string[] messages = initVar.Split(',');
        if (messages[0] != "")
        {
            PlayerPrefs.SetString("jpush_registration_id", messages[0]);
            jpush_registration_id = messages[0];
        }
        if (messages[1] != "")
        {
            deviceToken=messages[1];
        }
    }

	//ios内购支付回调
	public void IOSPayCallBack(string initVar) {
		Debug.Log("--------------------------ios-  paycallback :" + initVar);
		LoadingUtilty.CloseLoading ();
		string[] messages = initVar.Split (',');
		// Handled only when ios_pay_type is "0". "true,payload" passes the payload to the shop and
		// "false,message" toasts the message; the loading overlay is closed first either way.
		if(ProfileInfo.Instance().ios_pay_type=="0")
		{
			if (messages[0] == "true") {
				HomeManager.instance.home.playerInfo.shop.WXPayCallBack_ios(messages[1]);
			} else if(messages[0]=="false" && messages.Length > 1){
				TipUtilty.ShowToast(messages[1]);
			}
		}
	}
	 
	//微信支付回调,调底层
	public void IOSWXPayCallBack(string initVar) {
		Debug.Log("--------------------------ioswx-  paycallback :" + initVar);
		LoadingUtilty.CloseLoading ();
		string[] messages = initVar.Split(',');
		if (DorteviaResultInfo.Instance().PayType == 1)
		{
			// Nothing happens unless PayType is 1. The first field must parse as an integer or
			// int.Parse throws, and codes outside the enum match no branch.
			WXErrCode result = (WXErrCode)int.Parse(messages[0]);
			if(result == WXErrCode.WXSuccess)
			{
				HomeManager.instance.home.playerInfo.shop.PayWXCallBack_ios();
			}
			else if(result == WXErrCode.WXErrCodeCommon)
			{
				TipUtilty.ShowToast("微信支付失败");
			}
			else if(result == WXErrCode.WXErrCodeUserCancel)
			{
				TipUtilty.ShowToast("用户点击取消并返回");
			}
			else if(result == WXErrCode.WXErrCodeSentFail)
			{
				TipUtilty.ShowToast("发送失败");
			}
			else if(result == WXErrCode.WXErrCodeAuthDeny)
			{
				TipUtilty.ShowToast("授权失败");
			}
			else if(result == WXErrCode.WXErrCodeUnsupport)
			{
				TipUtilty.ShowToast("微信不支持");
			}
		}
	}

	//创建直播间：游戏名字，机位，类型, 房间号
	public void showUnityObject(string initVar) {
		// Fields are path, room type and room id. For "path,normalLive,123" the player loads path,
		// the live UI shows, and login gets "123". An empty path skips loading, and at least two
		// fields are required.
		string[] messages = initVar.Split (',');
		Debug.Log ("--------------------- " + messages[0]);
		if(messages[0] != "")
		{
			loadUMPPlayer (messages[0]);
		}


		RoomManager.Instance().roomUI.ShowLiveUI();
		LiveRoomType = messages [1];

		if(messages[1] == "normalLive")
		{
			RoomManager.Instance().login(messages[2]);
		}
		else if(messages[1] == "new")
		{
			RoomManager.Instance().NewPlayerRoomSet();
			// Runs after loadUMPPlayer, so it overrides the Loop = true that iOS would have set.
			sphereObject.GetComponent<UniversalMediaPlayer>().Loop = false;
		}
	}

	private void loadUMPPlayer(string path)
	{
		try
		{
			UniversalMediaPlayer ump = sphereObject.GetComponent<UniversalMediaPlayer>();
			// After SetActive(false), activeSelf is false, so the reactivation below always runs
			// and the object goes through a full disable and enable.
			sphereObject.SetActive (false);
			if(!sphereObject.activeSelf)
			{
				sphereObject.SetActive(true);
			}
			ump.enabled = true;
			ump.Path = path;
			ump.Play ();
			
			if (Application.platform == RuntimePlatform.Android)
			{
				ump.Volume = 100;
				ump.Loop = false;
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				ump.Loop = true;
			}
		}
		catch (Exception)
		{
			throw;
		}
		
	}


	
	//压缩包下载回调
	public void RetVersions(string version) {
		currVersion = version;
	}
	
	//发送弹幕
	public void SendBarrage(string infor){
		// For "3;hello", sendMessage gets "hello" and 3. Text after a further ';' is dropped, and
		// a non-integer first field throws.
		string[] messages = infor.Split (';');
		if (messages.Length > 1) {
			BarrageCtr.instance.sendMessage(messages[1], Int32.Parse(messages[0]));
		}
	}

	//刷新当前财富
	public void RefreshRes(string res){
		// Expects "diamond;wealth". With only one field nothing is updated, but the UI still
		// resyncs.
		string[] messages = res.Split (';');
		if (messages.Length > 1) {
			ProfileInfo.Instance().player.diamond = Int32.Parse (messages [0]);
			ProfileInfo.Instance().player.wealth=Int32.Parse (messages [1]);
		}
		RoomManager.Instance().roomUI.SyncUserProperty();
	}
	//关注主播
	public void SendFollow() { 
	}
	
	//离开房间
	public void RequestLeave()
	{
    }

	private void followHandle(Message result) {
    }
	
	//callback
	//场景加载进度
	public void sceneProgress(string s)
	{
		if(async.isDone)
		{
			s = "done";
		}
		else
		{
			s = "notDone";
		}
	}
	
	public void CancelHeadIE() {
		// Stops every coroutine on this component, the head loads and gift-head loads alike.
		StopAllCoroutines ();
	}
	
	private IEnumerator LoadHeadImage(bool player) {
		
		string avatar;
		if(player) {
			// Placeholders are set before any download, so a null, empty or default avatar
			// address, or a failed request, leaves them showing.
			RoomManager.Instance().liveUI.InitPlayerImages();
			avatar = ProfileInfo.Instance().player.headimgurl;
		} else {
			RoomManager.Instance().liveUI.InitBroadcasterImages();
			avatar = ProfileInfo.Instance().broadcaster.headimgurl;
		}
		if (avatar==null || avatar.Contains("http://avatars.example/default_avatar") || avatar=="") {
			yield break;
		}
		
		// The resize parameters join with '&' when the URL already has a query; otherwise they
		// start one with '?'.
		if(avatar.Contains("?")) {
			avatar+="&imageView2/1/w/64/h/64/";
		} else {
			avatar+="?&imageView2/1/w/64/h/64/";
		}
		
		WWW www = new WWW(avatar);
		yield return www;
		if(www.error != null) {
			yield break;
		}
		else
		{
			Texture2D texture = www.texture;
			
			if (player)
				RoomManager.Instance().liveUI.SetPlayerImages(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero));
			else
				RoomManager.Instance().liveUI.SetBroadcasterImages(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero));
		}
	} 
	
	
	//头像更新
	public void SetAllHeads() {
		StartCoroutine("LoadHeadImage", true);
		StartCoroutine("LoadHeadImage", false);
		
		if(BarrageCtr.instance)
		{
			BarrageCtr.instance.ResetPositionY();
		}
	}
	
	public void CancelHeads() {
		// Stops both loads that SetAllHeads started by this name.
		StopCoroutine ("LoadHeadImage");
	}
	
	public void StartGiftHeads(Image headImage, string headUrl) {
		
		StartCoroutine (LoadLocalImage (headImage, headUrl));
	}
	
	//加载用户头像
	private IEnumerator LoadLocalImage(Image headImage, string headUrl) {
		
		// A missing or default address sets liveUI's initHead placeholder, but only if the image
		// still exists.
		if (headUrl == null || headUrl.Contains ("http://avatars.example/default_avatar") || headUrl == "") {
			if(headImage){
				headImage.sprite = RoomManager.Instance().liveUI.initHead;
			}
			yield break;
		}
		
		WWW www;
		if(headUrl.Contains("?")) {
			www = new WWW(headUrl + "&imageView2/1/w/64/h/64/");
		} else {
			www = new WWW(headUrl + "?&imageView2/1/w/64/h/64/");
		}
		
		yield return www;
		
		// The row may have been destroyed while the download ran.
		if(!headImage) {
			yield break;
		}
		
		if(www.error != null) {
			// The old sprite's texture is destroyed before it is replaced, unless it is named
			// default or holder; the success path below follows the same rule.
			if (headImage.sprite != null && headImage.sprite.texture != null && headImage.sprite.texture.name != "default" && headImage.sprite.texture.name != "holder") {
				DestroyImmediate(headImage.sprite.texture, false);
			}
			headImage.sprite = RoomManager.Instance().liveUI.initHead;
			yield break;
		}
		
		Texture2D headImg = www.texture;
		
		if (headImage.sprite != null && headImage.sprite.texture != null && headImage.sprite.texture.name != "default" && headImage.sprite.texture.name != "holder") {
			DestroyImmediate(headImage.sprite.texture, false);
		}
		headImage.sprite = Sprite.Create(headImg, new Rect(0,0,headImg.width,headImg.height),Vector2.zero);
	}

	#endregion
}
