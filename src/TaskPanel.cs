/*
 * Builds the list of daily task rows and shows level progress. On start it subscribes to the task
 * manager: getEvent instantiates a row under the content object, records it in the manager's list
 * and in its own ID map, then initialises it; rewardSuccEvent drops the ID from the map; getLvTask
 * selects the first toggle once.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class TaskPanel :MonoBehaviour
{
    public GameObject item;
    public GameObject content;
    public Dictionary<int, TaskItem> dictionary = new Dictionary<int, TaskItem>();

    GameObject item2;
    GameObject content2;
    public Dictionary<int, LvTaskItem> dictionary2 = new Dictionary<int, LvTaskItem>();
    Text level;
    Text stage_description;
    Slider lvSlider;
    Transform lvText;

    /// <summary>
    /// Set once the first toggle is selected, so later calls leave the selection alone.
    /// </summary>
    private bool firstTog = false;
    
    private void Start()
    {
        TaskManager.instance.getEvent += AddItem;
        TaskManager.instance.rewardSuccEvent += RemoveItem;
        TaskManager.instance.getLvTask += Initialize;
    }

    private void Initialize() {
        FirstTog();
    }
    private void ShowPanel(GameObject obj, bool isOpen)
    {
        obj.SetActive(isOpen);
    }


    public void AddItem (object sender, TaskEventArgs e)
    {
        
        if(e.type == 0)
        {
            GameObject go = GameObject.Instantiate(item);
            go.transform.parent = content.transform;
            // Position and scale are reset after parenting so the row sits at the content origin
            // at unit scale.
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
            TaskManager.instance.list.Add(go);
            TaskItem taskItem = go.GetComponent<TaskItem>();
            // Dictionary.Add throws on a duplicate key, so each task ID can be added here once.
            dictionary.Add(e.taskID, taskItem);
            taskItem.Init(e);
        }
    }

    public void ShowLevel() {
        // Level 20 and above hides the slider and moves the labels; below that the text shows
        // level over stage level. Example: level 5 with stage level 10 gives the text 5 / 10 and a
        // slider value of 0.5.
        if (DorteviaResultInfo.Instance().levelSta.level >= 20)
        {
            level.text = DorteviaResultInfo.Instance().levelSta.level.ToString();
            level.transform.localPosition = new Vector3(40, 40, 0);
            lvText.localPosition = new Vector3(-40, 40, 0);
            stage_description.transform.localPosition = new Vector3(0, -20, 0);
            lvSlider.gameObject.SetActive(false);
        }
        else {
            level.text = DorteviaResultInfo.Instance().levelSta.level.ToString() + " / " + DorteviaResultInfo.Instance().levelSta.current_stage_level.ToString();
        }
        lvSlider.value = (float)DorteviaResultInfo.Instance().levelSta.level / (float)DorteviaResultInfo.Instance().levelSta.current_stage_level;
        stage_description.text = DorteviaResultInfo.Instance().levelSta.stage_description.ToString();

    }
    public void RemoveItem(object sender, TaskEventArgs e)
    {
        if (dictionary.ContainsKey(e.taskID))
        {
            dictionary.Remove(e.taskID);
        }
    }

    public void FirstTog() {
        //默认第一个任务控件时选中状态
        if (content2.transform.GetChild(0) != null && !firstTog) {
            content2.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
            Debug.Log(content2.transform.GetChild(0).GetComponent<Toggle>().isOn);
            firstTog = true;
        }
    }

}
