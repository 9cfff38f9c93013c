/*
 * A list row for one task. Init fills its caption, value and progress text from the task manager's
 * dictionary and links the task back to this row. Modify redraws the award button for a status
 * code, and status 1 is the only case with a clickable button, which calls the task's Reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskItem : MonoBehaviour {

    public Task task;

    /// <summary>
    /// Holds the most recently awakened row; with several rows it refers only to the last one.
    /// </summary>
    public static TaskItem instance;

    public Text caption;
    public Text value;

    public Button awardBtn;
    public Text awardText;

    public Text schedule;

    // Use this for initialization
    void Awake () {
        instance = this;
    }
	
	public void Init(TaskEventArgs e)
    {
        // Only type 0 tasks are filled in; other types leave the row unchanged.
        if (e.type == 0)
        {
            task = TaskManager.instance.dictionary[e.taskID];
            task.taskItem = this;
            caption.text = task.caption;
            value.text = task.value.ToString();
            schedule.text = string.Empty;

            Modify(task.taskID, task.status);
        }
      
    }


    public void Modify(int taskID, int status)
    {
        Debug.Log("Modify" + status);
        // The button is cleared and disabled first, so repeated calls never stack reward handlers
        // and statuses 0 and 2 stay disabled.
        awardBtn.onClick.RemoveAllListeners();
        awardBtn.interactable = false;
        awardBtn.transform.GetChild(0).gameObject.SetActive(false);
        awardText.color = new Color32(187, 179, 138, 255);
        switch(status)
        {
            case 0:
                // Only task ID 3 shows its progress text while incomplete.
                if (taskID == 3)
                {
                    schedule.text = task.schedule;
                }
                awardText.text = "未完成";
                break;

            case 1:
                awardText.color = new Color32(255, 255, 255, 255);
                awardBtn.transform.GetChild(0).gameObject.SetActive(true);
                awardBtn.gameObject.SetActive(true);
                awardBtn.interactable = true;
                awardBtn.onClick.AddListener(() =>
                {
                    Reward();
                });
                awardText.text = "领取";
                break;

            case 2:
                awardText.text = "已领取";
                break;
        }
    }
    private void Reward()
    {
        task.Reward();
    }
}
