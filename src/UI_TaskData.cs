/*
 * Shows one daily task row and lets the player claim its reward. Init sets the fixed texts once,
 * and Modify redraws the button for the task's status. A successful claim marks the shared daily
 * task list entry at the row index as claimed, then redraws the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Taskdata : MonoBehaviour {

	int id;//任务id，领取任务时需要用
	int index;//ui中的排序，修改ui时需要用到

	public Text caption;//描述
	public Text value;//价值
	public Button awardBtn;//领取按钮
	public Text awardText;//领取文字
	public Text schedule;//当前完成数/目标完成数

	public void Init(int index , Taskdata e){
		this.index = index;
		id = e.id;
		caption.text = e.description;
		value.text = e.wealth.ToString ();
		schedule.text = string.Empty;
		Modify (index, e);

	}

	/// <summary>
	/// The button is first reset to disabled, with its icon hidden and dim text, so only status 1
	/// turns it back on; progress text appears only on the row at index 2.
	/// </summary>
	public void Modify(int index , Taskdata e){
		awardBtn.onClick.RemoveAllListeners ();
		awardBtn.interactable = false;
		awardBtn.transform.GetChild (0).gameObject.SetActive (false);
		awardText.color = new Color32 (187, 179, 138, 255);
		switch (e.status) {
		case 0://未完成
			if (index == 2) {
				schedule.text = e.number.ToString () + "/" + e.stage.ToString ();
			}
			awardText.text = "未完成";
			break;
		case 1://未领取
			awardText.color = new Color32 (255, 255, 255, 255);
			awardBtn.transform.GetChild (0).gameObject.SetActive (true);
			awardBtn.gameObject.SetActive (true);
			awardBtn.interactable = true;
			awardBtn.onClick.AddListener (() => {
				Reward(id , index);
			});
			awardText.text = "领取";
			break;
		case 2://已领取
			awardText.text = "已领取";
			break;
		default:
			break;
		}
	}

	//领取
	void Reward(int id , int index){
		HttpControl.Instance.FinishTasks (id , () => {
			Succee(index);
		} , () => {});
	}

	public void Succee(int index){
		DorteviaResultInfo.Instance ().dailyTaskList [index].status = 2;
		Modify (index , DorteviaResultInfo.Instance ().dailyTaskList [index]);
	}

}
