/*
 * Daily task list. On enter it requests tasks, and on success it reuses or rebuilds item objects
 * under content, then slides each item's first child into place one after another. Animation
 * tweens objs[count]'s child and registers itself as the tween's onstart callback, so each tween
 * start schedules the next item until count reaches the list size. On exit every child is moved
 * back to x = -1080, so the next entry animates again.
 */
using UnityEngine;
using UIFrame;
using System;
using System.Collections;
using System.Collections.Generic;

public class TaskView : AnimateView {

	private TaskManager task;
    public GameObject item;
	public Transform content;
	/// <summary>
	/// Item instances in task order, kept across entries so they can be reused.
	/// </summary>
	private List<GameObject> objs = new List<GameObject>();
    /// <summary>
    /// One Hashtable shared by every tween; each Animation call overwrites the same keys before
    /// use.
    /// </summary>
    private Hashtable args = new Hashtable();
 
	public override void OnEnter(BaseContext context)
	{
		base.OnEnter(context);

		task = GetComponent<TaskManager>();
        Tool.EnterViewAnimation(gameObject);
        Init();
    }
	public override void OnExit(BaseContext context)
	{
		base.OnExit(context);
        Tool.ExitViewAnimation(gameObject);
        for(int i = 0;i<objs.Count;i++)
		{
			objs[i].transform.GetChild(0).localPosition = new Vector3(-1080,0,0);
		}
    }
	public override void OnPause(BaseContext context)
	{
		base.OnPause(context);
	}
	public override void OnResume(BaseContext context)
	{
		base.OnResume(context);
	}

    public override void BackCallBack()
    {
        base.BackCallBack();
    }

    private void Init()
	{
		// The failure callback is empty, so a failed request leaves the current items unchanged.
		HttpControl.Instance.GetTasks(ShowDailyTask, () => { });
    }

	private void ShowDailyTask()
	{
        // An empty task list returns without touching or animating the existing items.
        if (DorteviaResultInfo.Instance().dailyTaskList.Count == 0) return;

        // With the same count, the existing items are reused with the new data. Otherwise the old
        // items are destroyed and a new item is created for every task.
        if (objs.Count == DorteviaResultInfo.Instance().dailyTaskList.Count)
        {
            for (var i = 0; i < objs.Count; i++)
            {
                objs[i].GetComponent<UI_Taskdata>().Init(i, DorteviaResultInfo.Instance().dailyTaskList[i]);
            }
        }
        else 
        {
            for (var i = 0; i < objs.Count; i++)
            {
                Destroy(objs[i]);
            }
            objs.Clear();
            for (var i = 0; i < DorteviaResultInfo.Instance().dailyTaskList.Count; i++)
            {
                GameObject obj = Instantiate(item);
                // Assigning parent keeps the world position, so local position and scale are reset
                // to 0 and 1 afterwards.
                obj.transform.parent = content.transform;
                obj.transform.localPosition = new Vector3(0, 0, 0);
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.GetComponent<UI_Taskdata>().Init(i, DorteviaResultInfo.Instance().dailyTaskList[i]);
                objs.Add(obj);
            }
        }

        Debug.Log(objs.Count);
		// Resets the chain so the first item animates first.
		count = 0;
        Animation(objs);
	}


    /// <summary>
    /// Index of the next item to animate, advanced after each tween is scheduled.
    /// </summary>
    int count = 0;
	static Action tb;
	private void Animation(List<GameObject> objs)
    {
        // Ends the chain: with 3 items, calls at count 0, 1 and 2 start tweens and the call at 3
        // returns.
        if (count >= objs.Count) return;


        args["time"] = 0.5f;
        args["delay"] = 0.1f;
        args["islocal"] = true;
        args["position"] = Vector3.zero;
        args["easeType"] = iTween.EaseType.easeOutBack;
        // iTween calls the method named Animation on onstarttarget with objs when this tween
        // starts after its 0.1 s delay, which starts the next item's tween.
        args["onstart"] = "Animation";
        args["onstartparams"] = objs;
        args["onstarttarget"] = gameObject;

        // Targets child 0 of each item, the same transform OnExit pushes back to -1080.
        iTween.MoveTo(objs[count].transform.GetChild(0).gameObject, args);
        count++;
    }
}
