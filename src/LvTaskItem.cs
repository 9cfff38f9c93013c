/*
 * Binds one list row to a task looked up by ID in TaskManager's dictionary and shows its value,
 * unit and name. The row's toggle joins the ToggleGroup on its grandparent. Each toggle change
 * writes the task into the desTitle and desMain texts, found by name, and shows or hides the row's
 * first child as a highlight.
 */
using UnityEngine;
using UnityEngine.UI;


public class LvTaskItem : MonoBehaviour
{
    public Task task;
    public Text value;
    public Toggle stageTog;
    Transform parentTra;
    Text desTitle;
    Text desMain;

    public void Init(TaskEventArgs e)
    {
        // Only events with type 1 are handled; any other type leaves the row unbound and its
        // listeners unchanged.
        if (e.type == 1)
        {
            task = TaskManager.instance.dictionary[e.taskID];
            task.lvTaskItem = this;
            value.text = task.value + task.value_unit + " " + task.taskName;
            parentTra = transform.parent.parent;
            desTitle = GameObject.Find("desTitle").transform.GetComponent<Text>();
            desMain = GameObject.Find("desMain").transform.GetComponent<Text>();
            stageTog.group = parentTra.GetComponent<ToggleGroup>();
            // Clearing listeners first stops repeated Init calls from stacking handlers.
            stageTog.onValueChanged.RemoveAllListeners();
            stageTog.onValueChanged.AddListener((isOn) => { Changed(e); });
            stageTog.onValueChanged.AddListener(ChangeColor);
        }
    }

    public void Changed(TaskEventArgs e)
    {
        if (e.type == 1)
        {
            task = TaskManager.instance.dictionary[e.taskID];
            task.lvTaskItem = this;
            desTitle.text = task.taskName;
            desMain.text ="　　" + task.caption;
        }
    }

    public void ChangeColor(bool isOn)
    {
        if (isOn)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
