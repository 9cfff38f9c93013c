/// <summary>
/// A task that TaskManager keeps by id. A daily task (type 0) is made from the loaded list: its id is
/// its 1-based place in dailyTaskList. The row showing it (TaskItem, or LvTaskItem for a level task)
/// reads it and claims its reward through it.
/// </summary>
public class Task
{
    public int type;
    public int taskID;
    public string taskName;
    public string caption;
    public int value;
    public string value_unit;
    /// 0 未完成 1 未领取 2 已领取
    public int status;
    /// 当前完成数/目标完成数
    public string schedule;
    public TaskItem taskItem;
    public LvTaskItem lvTaskItem;

    public Task(int type, int taskID)
    {
        this.type = type;
        this.taskID = taskID;
        if (type == 0)
        {
            Taskdata data = DorteviaResultInfo.Instance().dailyTaskList[taskID - 1];
            taskName = data.description;
            caption = data.description;
            value = data.wealth;
            value_unit = "魔法石";
            status = data.status;
            schedule = data.number + "/" + data.stage;
        }
    }

    /// <summary>
    /// TaskManager asks the server and marks the row claimed on success.
    /// </summary>
    public void Reward()
    {
        TaskEventArgs e = new TaskEventArgs();
        e.type = type;
        e.taskID = taskID;
        TaskManager.instance.GetReward(e);
    }
}
