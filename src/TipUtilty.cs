/*
 * Static helpers that open toasts and tip popups. In the login scene a tip prefab is loaded
 * directly; in other scenes a TipContext is pushed on ContextManager and the view on top becomes
 * the tip object. Each tip object gets a UI_TipsData component, added if absent, which fills it
 * from the TipsInfo. Static fields remember the last object shown, per kind and overall, and
 * CloseTips closes through them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UIFrame;

public class TipUtilty{
	
	/// <summary>
	/// A toast is skipped while this is non-null; once the toast object is destroyed it compares
	/// equal to null and a new one can open.
	/// </summary>
	static GameObject tipGo;
	static GameObject _newTips;
	static GameObject _input;
	static GameObject _singTips;
	/// <summary>
	/// Last tip object from any Show call; _newTips, _input and _singTips keep the last per kind.
	/// </summary>
	static GameObject newTips;

	public static void ShowToast(string str){
		
		if(tipGo!=null){
			return;
		}
		GameObject go = LoadSceneAsync.instance.LoadAsset ("Prefab/Tip");
		tipGo = go;
		Tip tip = go.GetComponent<Tip> ();
		if(tip==null){
			tip = go.AddComponent<Tip>();
		}
		tip.OpenTipsShort (str);
	}
	
	public static void ShowNewTips(TipsInfo tip)
	{
        
        if (SceneManager.GetActiveScene().name == ScenesModel.LoginScene)
        {
            newTips = LoadSceneAsync.instance.LoadAsset("Prefab/NewTips");

        }else
        {
            // If this kind was shown before and a NewTips view is current, it is popped first so
            // the push below does not stack a second tip.
            if (_newTips != null)
            {
                _newTips.SetActive(true);
                Debug.Log(HomeManager.instance.curContext().ViewType.Name);
                if (HomeManager.instance.curContext().ViewType.Name == "NewTips")
                {
                    HomeManager.instance.Pop();
                }
            }
            ContextManager.Instance.Push(new TipContext());
            newTips = (ContextManager.Instance.PeekView() as TipBaseView).gameObject;
        }
           _newTips = newTips;
        
		UI_TipsData newtip = newTips.GetComponent<UI_TipsData>();
		if(newtip==null){
			newtip = newTips.AddComponent<UI_TipsData>();
		}
		// Type 0 gets the plain layout; any other type gets the layout with a close control.
		switch (tip.type) {
		case 0:
			newtip.TipInfo(tip);
			break;
		default:
			newtip.TipWithCloseInfo (tip);
			break;
		}
	}
	
	public static void ShowInput(TipsInfo tip)
	{
        
        if (SceneManager.GetActiveScene().name == ScenesModel.LoginScene)
        {
            newTips = LoadSceneAsync.instance.LoadAsset("Prefab/NewTips");

        }
        else
        {
            if (_input != null)
            {
                _input.SetActive(true);
                if (HomeManager.instance.curContext().ViewType.Name == "NewTips")
                {
                    HomeManager.instance.Pop();
                }
            }
            ContextManager.Instance.Push(new TipContext());
            newTips = (ContextManager.Instance.PeekView() as TipBaseView).gameObject;
        }
        _newTips = newTips;
        // An input tip is also recorded as _newTips, so the next ShowNewTips treats it as a shown
        // tip.
        _input = newTips;

        UI_TipsData tip_input = newTips.GetComponent<UI_TipsData>();
        if (tip_input == null)
        {
            tip_input = newTips.AddComponent<UI_TipsData>();
        }
        tip_input.InputCode(tip);
    }
    
    public static void ShowSingTip(TipsInfo tip)
    {
        
        if (SceneManager.GetActiveScene().name == ScenesModel.LoginScene)
        {
            newTips = LoadSceneAsync.instance.LoadAsset("Prefab/NewTips");

        }
        else
        {
            if (_singTips != null)
            {
                _singTips.SetActive(true);
                if (HomeManager.instance.curContext().ViewType.Name == "NewTips")
                {
                    HomeManager.instance.Pop();
                }
            }
            ContextManager.Instance.Push(new TipContext());
            newTips = (ContextManager.Instance.PeekView() as TipBaseView).gameObject;
        }
        _singTips = newTips;

        UI_TipsData tip_singTips = newTips.GetComponent<UI_TipsData>();
        if (tip_singTips == null)
        {
            tip_singTips = newTips.AddComponent<UI_TipsData>();
        }
        tip_singTips.ShowSingTips(tip);
    }

    public static void CloseTips()
    {
        if (SceneManager.GetActiveScene().name == ScenesModel.LoginScene)
        {
            // Here the tip shown last is a prefab of its own: it is hidden.
            if (newTips != null)
            {
                newTips.SetActive(false);
            }
        }
        else
        {
            // Once a single tip has been shown, closing goes ahead only when a NewTips view is
            // current, and that top view is used; otherwise newTips from the last Show call is
            // closed.
            if (_singTips != null)
            {
                if (HomeManager.instance.curContext().ViewType.Name != "NewTips")
                {
                    return;
                }
                newTips = (ContextManager.Instance.PeekView() as TipBaseView).gameObject;
            }
            // A tip object without UI_TipsData is left as it is.
            UI_TipsData tip_singTips = newTips.GetComponent<UI_TipsData>();
            if (tip_singTips == null)
            {
                return;
            }
            tip_singTips.CloseTip();
        }
    }
}
