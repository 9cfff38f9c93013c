/*
 * Holds the daily task records and passes task events between the network calls and the task
 * panel. Initialized opens the panel, sets the reward handler and requests tasks; on success
 * GetTask runs for IDs 1 to N, one per daily list entry. A new ID fires getEvent so the panel
 * builds a row, while a known ID replaces its record and reinitialises the existing row. GetReward
 * fires rewardEvent, which sends a finish request and, on success, marks the row claimed.
 */
using System;
using System.Collections.Generic;
using UIFrame;
using UnityEngine;
using UnityEngine.UI;

public class TaskManager : MonoBehaviour {

    public static TaskManager instance;

    public TaskPanel taskPanel;
    public event EventHandler<TaskEventArgs> getEvent;
    public event EventHandler<TaskEventArgs> finishEvent;
    public event EventHandler<TaskEventArgs> rewardEvent;
    public event EventHandler<TaskEventArgs> rewardSuccEvent;
    public event EventHandler<TaskEventArgs> cancelEvent;
    public delegate void GetLvTask();
    public GetLvTask getLvTask;

    public Dictionary<int, Dictionary<int, Task>> dic = new Dictionary<int, Dictionary<int, Task>>();
    public Dictionary<int, Task> dictionary = new Dictionary<int, Task>();
    /// <summary>
    /// Row objects in the order the panel created them; GetTask indexes it by taskID - 1, so IDs
    /// must match creation order starting at 1.
    /// </summary>
    public List<GameObject> list = new List<GameObject>();
    // Use this for initialization
    void Awake () {
        instance = this;
	}

    public TaskTogPanel taskTog;
    public void Initialized()
    {
        taskTog.Initialized();
        // Assignment replaces any earlier subscribers, leaving the finish request as the single
        // reward handler.
        rewardEvent = rewardPrintInfo;
        HttpControl.Instance.GetTasks(ShowDailyTask, Fail);
    }

    private void ShowDailyTask()
    {
        if(DorteviaResultInfo.Instance().dailyTaskList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < DorteviaResultInfo.Instance().dailyTaskList.Count; i++)
        {
            GetTask(0, i + 1);
        }
    }
    // 获取失败的提示
    private void Fail()
    {
        TipUtilty.ShowToast("网络连接失败");
    }
    public void GetTask(int type, int taskID)
    {
        if (type == 0)
        {
            if (!dictionary.ContainsKey(taskID))
            {
                dictionary.Add(taskID, new Task(type, taskID));
                TaskEventArgs e = new TaskEventArgs();
                e.taskID = taskID;
                e.type = type;
                getEvent(this, e);
            }
            else
            {
                dictionary[taskID] = new Task(type, taskID);
                TaskEventArgs e = new TaskEventArgs();
                e.taskID = taskID;
                e.type = type;
                list[taskID - 1].GetComponent<TaskItem>().Init(e);
            }
        }
    }

    public void CheckTask(object sender, TaskEventArgs e)
    {
    }

    public void FinishTask(TaskEventArgs e)
    {
        finishEvent(this, e);      
    }

    public void CancelTask()
    {

    }
    public void GetReward(TaskEventArgs e)
    {
        if (dictionary.ContainsKey(e.taskID))
        {
            TaskEventArgs rewardArgs = new TaskEventArgs();
            rewardArgs.taskID = e.taskID;
            rewardEvent(this, rewardArgs);
            Debug.Log("任务完成");
        }

    }


    public void rewardPrintInfo(object sender,TaskEventArgs e)
    {
        // The task ID maps back to its daily list entry by position, e.g. ID 2 reads element 1;
        // the failure callback does nothing.
        HttpControl.Instance.FinishTasks(DorteviaResultInfo.Instance().dailyTaskList[e.taskID-1].id, () => {
            Succee(sender, e);
        }, () => { });
    }
    public void Succee(object sender, TaskEventArgs e)
    {
            // Status 2 is the claimed state in the row's Modify.
            if (taskPanel.dictionary.ContainsKey(e.taskID))
            {
                Debug.Log("改变状态");
                taskPanel.dictionary[e.taskID].Modify(e.taskID, 2);
            }
    }

}
