/*
 * Menu view with a fight button and a watch button that slide and fade in on enter, and that
 * starts a quick match on request. QuickGame uses isClick to ignore repeat taps while a request is
 * pending, clears the accept-watch setting and asks HttpControl for a match. On success it reads
 * stream and room from DorteviaResultInfo, sets gameType to 1 and enters that room. Both success
 * and failure clear isClick. On exit the view hides, posts new_user = 0 when the flag is 1, and
 * moves both buttons back to their start position.
 */
using UnityEngine;
using UnityEngine.UI;
using UIFrame;

using LitJson;


public class MatchGameView : AnimateView {

	public GameObject bFight;
	public GameObject bWatch;
	public HomeView homeView;

	/// <summary>
	/// True while a quick-match request is pending; only InvokeClick clears it.
	/// </summary>
	private bool isClick = false;

	/// <summary>
	/// Local target positions: left and right of centre at the same height. OpenQuickChose moves
	/// the buttons to these points and Close animates back from them.
	/// </summary>
	private Vector3  v1 =new Vector3(-270, 91, 0);
	private Vector3  v2 =new Vector3(270, 91, 0);

	public override void OnEnter(BaseContext context)
	{
		base.OnEnter(context);
		this.gameObject.SetActive(true);
        OpenQuickChose();
	}
	public override void OnExit(BaseContext context)
	{
		base.OnExit(context);

        gameObject.SetActive(false);
        EditorUserConfig();
        // Puts both buttons back at (0, -228) so the next OpenQuickChose slides them out from the
        // centre again.
        bFight.transform.GetComponent<RectTransform>().localPosition = new Vector3(0f, -228f, 0f);
        bWatch.transform.GetComponent<RectTransform>().localPosition = new Vector3(0f, -228f, 0f);
    }
	public override void OnPause(BaseContext context)
	{
		base.OnPause(context);
	}
	public override void OnResume(BaseContext context)
	{
		base.OnResume(context);
        homeView.OnResume(context);
        
    }
	public override void BackCallBack()
	{
        base.BackCallBack();
    }

    #region 方法
    //快速游戏
    public void QuickGame()
    {
        if (isClick)
        {
            return;
        }
        isClick = true;
        LocalSave.setAcceptWatchStatus(false);
        // InvokeClick doubles as the failure callback, so a failed match request also releases the
        // tap guard.
        HttpControl.Instance.QuickMatch(QuickMatchSuc, InvokeClick);
    }

    private void OpenQuickChose()
	{
		bFight.GetComponent<Button>().interactable = true;
		bWatch.GetComponent<Button>().interactable = true;
		// MoveTo with islocal true tweens from the current localPosition to v1 over 0.5 s, while
		// FadeFrom starts at alpha 0 and fades up to the current alpha.
		iTween.MoveTo(bFight,iTween.Hash("position",v1,"islocal",true,"time",0.5f,"easetype", iTween.EaseType.easeOutQuint));
		iTween.FadeFrom(bFight,iTween.Hash("time",0.5f,"alpha",0));
		iTween.MoveTo(bWatch,iTween.Hash("position",v2,"islocal",true,"time",0.5f,"easetype",iTween.EaseType.easeOutQuint));
		iTween.FadeFrom(bWatch,iTween.Hash("time",0.5f,"alpha",0));
	}

    void Close()
	{
		// Reverse of the opening animation: MoveFrom jumps to v1 and tweens back to the current
		// position, and FadeTo fades to alpha 0.
		iTween.MoveFrom(bFight,iTween.Hash("position",v1,"islocal",true,"time",0.5f,"easetype",iTween.EaseType.easeOutQuint));
		iTween.FadeTo(bFight,iTween.Hash("time",0.5f,"alpha",0));
		iTween.MoveFrom(bWatch,iTween.Hash("position",v2,"islocal",true,"time",0.5f,"easetype",iTween.EaseType.easeOutQuint));
		iTween.FadeTo(bWatch,iTween.Hash("time",0.5f,"alpha",0));
	}
    
    void InvokeClick()
	{
		isClick = false;
	}
    //快速游戏
    void QuickMatchSuc()
	{
		string stream=DorteviaResultInfo.Instance().stream;
		string roomId=DorteviaResultInfo.Instance().room;
	    //type:1 快速游戏  0 快速观看
	    DorteviaResultInfo.Instance().gameType = 1;
        //进入房间
        HttpControl.Instance.EnterBroadcasterRoom(stream, roomId, 0);
		// Releases the guard once room entry has been requested, so QuickGame can run again.
		InvokeClick();
	}

    void EditorUserConfig() {
        // Posts only when new_user is 1; any other value sends nothing.
        if (DorteviaResultInfo.Instance().playerInfo.game_config.new_user ==1) {
            JsonData data = new JsonData();
            data["new_user"] = 0;
            HttpControl.Instance.PostUserConfig(data);
        }
    }
    #endregion

}
