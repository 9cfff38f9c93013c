/*
 * Serves as the home page's scene-wide entry point. Awake stores the instance in a static field
 * and sets the frame rate and background running. Its methods open or close GameObjects, push or
 * pop UIFrame contexts, forward page changes to HomeView and answer room-state questions. It also
 * signs the user out by clearing the stored and cached tokens and loading the login scene, and it
 * slides views off screen with iTween, deactivating them when the tween completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeManager : MonoBehaviour
{

    public static HomeManager instance;
    public managerConnect managerconnect;
    public delegate void MovePage();
    public MovePage mMovePage;

    public HomeView home;

    void Awake()
    {
        // Other scripts reach this object through HomeManager.instance, which stays null until
        // this Awake runs; if there are several instances, the last Awake wins.
        instance = this;
        Application.targetFrameRate = 300;
        Application.runInBackground = true;
    }

    public void CloseHomePage()
    {
        this.gameObject.SetActive(false);
    }


    public void OpenHomePage()
    {
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// Blocks repeat taps for 2 seconds. The re-enable runs as a coroutine on managerconnect, which
    /// stays active while the home page is closed (a room opened by the tap), so it always fires.
    /// </summary>
    public void OnClick(Transform btn)
	{
        btn.GetComponent<Button>().interactable = false;
        managerconnect.StartCoroutine(CloseLoading(btn.GetComponent<Button>()));
    }

    static IEnumerator CloseLoading(Button btn)
    {
        yield return new WaitForSeconds(2f);
        btn.interactable = true;
    }

    public void Open(GameObject obj)
	{
		obj.SetActive(true);
	}
	public void Close(GameObject obj)
	{
		obj.SetActive(false);
		
	}

	IEnumerator Close_IE(GameObject obj)
	{
		yield return new WaitForSeconds(0.1f);
		obj.SetActive(false);
	}

    public void CloseAll()
    {
        this.gameObject.SetActive(false);
    }

    public void OpenBroadCasterInfo()
	{
        Debug.Log(instance.curContext().ViewType.Name);
        // Returns early when the broadcaster view is already current, so tapping again does not
        // push a second copy.
        if (instance.curContext().ViewType.Name == "BroadcasterView")
        {
            return;
        }

        UIFrame.ContextManager.Instance.Push(new BroadcasterContext());
    }
    public void OpenShop(int type)
    {
		UIFrame.ContextManager.Instance.Push(new ShopContext());

    }
    public void ShopPageChange(bool isOpen)
    {
        home.ShopPageChage(isOpen);
    }

    public void PageChange(bool isOpen)
    {
        home.PageChage(isOpen);
    }

    public void RefreshBroadcaster()
    {
    }

    public void OpenUserInfo(int id)
	{
        // The id is set on the single OtherUserView instance before the context is pushed.
        OtherUserView user = UIFrame.UIManager.Instance.GetSingleUI(UIFrame.UIType.OtherUserView).GetComponent<OtherUserView>();
        user.id = id;

        UIFrame.ContextManager.Instance.Push(new OtherUserInfoContext());
	}

    public void OpenElement()
    {
        UIFrame.ContextManager.Instance.Push(new BananerContext());
    }

    public void OpenConvention()
    {
        UIFrame.ContextManager.Instance.Push(new ConventionContext());
    }

	public void ClosePlayer()
	{
        home.ClosePlayer();
    }

	public void ReturnLogin()
	{
        Debug.Log("退出登录");

		// The token is written empty and then deleted, and both in-memory copies are nulled as
		// well, so neither DorteviaResultInfo nor HttpControl keeps the old token across the scene
		// load.
		PlayerPrefs.SetString("token", string.Empty);
		PlayerPrefs.DeleteKey("token");
		DorteviaResultInfo.Instance().token = null;
		HttpControl.Instance.token = null;
		DorteviaResultInfo.Instance().ClearRoomData();
        DorteviaResultInfo.Instance().LoadShop = false;
        SceneManager.LoadScene(ScenesModel.LoginScene);
	}
    public void Pop()
    {
        Debug.Log("Pop");
        UIFrame.ContextManager.Instance.Pop();
    }

    public void Pop(bool isH5)
    {
        UIFrame.ContextManager.Instance.Pop(isH5);
    }
    public bool IsRoom()
	{
		return managerconnect.roomManager.gameObject.activeSelf;
	}

	public bool IsGroupRoom()
	{
		// All three tests must hold. The middle one depends only on the sign of group_time minus
		// the current timestamp plus difftime, since dividing by 1000 does not change the sign.
		// For example, group_time 10000, timestamp 12000 and difftime 500 give -1.5, which passes.
		return DorteviaResultInfo.Instance ().toy_type == TOY_TYPE.GROUP && (RoomModel.Instance.roomData.group_time-GameStepsCtrl.getGameStepsCtrl().GetTimeStamp()+RoomModel.difftime)/1000f < 0f && ProfileInfo.Instance().player.outed != 0;
	}

	public bool IsCanBackRoom()
	{
		return true;
	}
	public void Payfor()
	{
		Balances balances = new Balances();
		// For example, first = 60 gives quantity 60 and cost 6.
		balances.quantity = (int)(DorteviaResultInfo.Instance().config.pay.first);
		balances.ios_product_id = string.Empty;
		balances.cost = DorteviaResultInfo.Instance().config.pay.first/10;
		balances.id = 0;
		balances.name = "首冲";
		home.playerInfo.shop.Payfor(balances);
	}

    
    public UIFrame.BaseContext curContext()
    {
        return UIFrame.ContextManager.Instance.curContext;
    }

    public UIFrame.BaseContext LastContext()
    {
        return UIFrame.ContextManager.Instance.lastContext;
    }

    public UIFrame.BaseContext nextContext()
    {
        return UIFrame.ContextManager.Instance.nextContext;
    }

    public void ExitViewAnimation(GameObject obj)
    {
        obj.transform.localPosition = new Vector3(0, 0, 0);
        // The target is 1080 local units to the right of the origin set on the line above.
        Vector3 pos = new Vector3(1080, y: 0);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("oncomplete", "AnimationEnd");
        hashtable.Add("oncompleteparams", obj);
        // The completion callback targets this HomeManager's object because AnimationEnd is
        // defined here, not on obj; obj arrives as the callback's parameter.
        hashtable.Add("oncompletetarget", gameObject);
        hashtable.Add("position", pos);
        hashtable.Add("islocal", true);
        hashtable.Add("time", 0.35f);
        iTween.MoveTo(obj, hashtable);
    }
    
    
    public void AnimationEnd(GameObject obj)
    {
        obj.SetActive(false);
    }

}
