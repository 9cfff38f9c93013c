using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The broadcaster lists of the home page; the name is also the prefab name of the list's rows.
/// </summary>
public enum BroadcasterType
{
    AllBroadCaster,
    VRBroadCaster,
    FlatBroadCaster,
    FollowBroadCaster
}

/// <summary>
/// The home page's tab that AutoCenter has centred.
/// </summary>
public enum TypeBroadcaster
{
    All,
    VR,
    Flat,
    Follow
}

/// <summary>
/// One row of a broadcaster list: UI_PullToLoadBase fills its items, two to a row.
/// </summary>
public class Broadcaster : MonoBehaviour
{
    public List<UI_Brdata> mItemList;
}
