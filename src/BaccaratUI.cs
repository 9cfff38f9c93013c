/*
 * Sets one record item's image from its entry in the result list: -1, 0 and 1 each load a named
 * sprite, and any other value leaves the image unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BaccaratUI : MonoBehaviour
{
    private int win;
    public Image image;

    public void SetData(int index, List<int> list)
    {
        if (list[index] == -1)
        {
            Tool.LoadImage(image, "wan");
        } else if (list[index] == 0)
        {
            Tool.LoadImage(image, "ping");
        } else if (list[index] == 1)
        {
            Tool.LoadImage(image, "zhu");
        }

    }



}
