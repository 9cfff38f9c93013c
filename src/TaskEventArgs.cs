using System;

/// <summary>
/// Which task a TaskManager event is about: its type (0 daily, 1 level) and its id.
/// </summary>
public class TaskEventArgs : EventArgs
{
    public int type;
    public int taskID;
}
