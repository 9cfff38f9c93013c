/*
 * Opens the daily task panel through the home manager when initialised.
 */
using UnityEngine;
using UnityEngine.UI;


public class TaskTogPanel : MonoBehaviour {

    public GameObject dailyPanel;
    public void Initialized()
    {
        HomeManager.instance.Open(dailyPanel);
    }
    public void AddListener()
    {

    }



}
