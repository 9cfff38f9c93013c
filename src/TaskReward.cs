/*
 * A plain data record pairing a reward ID with an amount and its unit.
 */
using UnityEngine;


public class TaskReward  {

    public int id;
    public int value;
    public string value_unit;
    public TaskReward(int id, int value, string value_unit)
    {
        this.id = id;
        this.value = value;
        this.value_unit = value_unit;
    }
}
