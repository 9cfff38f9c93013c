/*
 * Fills one row of a recommended-user list from the entry at the given index and makes the row's
 * button open that user's profile. SetData can be called again on the same row, replacing both the
 * shown values and the click handler.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_ReUserdata : MonoBehaviour {

	public Text mName;
	public Text mUid;
	public Text mActive;
	public Text mLucky_gift_stage;
	public Text mGame_count;

	public Button mButton;

	string id;

	public UI_ReUserdata ()
	{
	}

	public void SetData(List<RecommendUser> record , int index){

		id = record [index].user.id.ToString ();
		mName.text = record[index].user.username;
		mUid.text = record[index].user.uid.ToString ();

		// Status 0 and 1 share the grey label and show progress as game_count/game_target, e.g.
		// 3/10; status 2 gets the orange label and the plain count; any other value leaves the
		// previous texts and colour.
		switch (record [index].user.active) {
		case 0:
		case 1:
			mActive.text = "审核中";
			mGame_count.text = record [index].user.game_count.ToString () + "/" + record [index].user.game_target.ToString ();
			break;
		case 2:
			mActive.text = "活跃";
			mGame_count.text = record [index].user.game_count.ToString ();
			break;
		default:
			break;
		}

		if (record [index].user.active == 0) {
			mActive.text = "审核中";
			mActive.color = new Color32 (165, 165, 165, 255);
		} else if (record [index].user.active == 1) {
			mActive.text = "审核中";
			mActive.color = new Color32 (165, 165, 165, 255);
		} else if (record [index].user.active == 2) {
			mActive.text = "活跃";
			mActive.color = new Color32 (255, 164, 0, 255);
		}

		mButton.onClick.RemoveAllListeners ();
		mButton.onClick.AddListener (()=> {
			OpenUser(id);
		});

		mLucky_gift_stage.text = record [index].user.lucky_stage.ToString ();

	}

	void OpenUser(string id){
		HomeManager.instance.OpenUserInfo(int.Parse(id));
	}

}
