/*
 * Shows and hides one shared loading object, loaded from Prefab/Loading on first show and given a
 * UI_Loading component if it lacks one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingUtilty : MonoBehaviour
{
	static GameObject loadingGo;
	public static void ShowLoading(){
		if (loadingGo != null) {
			// A show call while the object is already held does nothing.
			return;
		}
		GameObject go = LoadSceneAsync.instance.LoadAsset("Prefab/Loading");

		loadingGo = go;
		UI_Loading loading = go.GetComponent<UI_Loading>();
		if(loading == null)
		{
			loading = go.AddComponent<UI_Loading>();
		}
		loading.OpenLoading();
	}
	
	
	public static void CloseLoading(){
		if (loadingGo == null) {
			return;
		}
		UI_Loading loading = loadingGo.GetComponent<UI_Loading>();
		if(loading == null)
		{
			loading = loadingGo.AddComponent<UI_Loading>();
		}
		loading.CloseLoading();
	}
}
