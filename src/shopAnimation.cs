using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shop tab's rows and whether the tab is on. UI_Shop.Animation hands it on through iTween's
/// onstartparams to slide in the next row.
/// </summary>
public class shopAnimation
{
    public List<GameObject> objs;
    public bool isOn;

    public shopAnimation(List<GameObject> objs, bool isOn)
    {
        this.objs = objs;
        this.isOn = isOn;
    }
}
