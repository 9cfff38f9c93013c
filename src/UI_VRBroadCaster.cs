/*
 * An empty component; its constructor does nothing.
 */
using UnityEngine;

public class UI_VRBroadCaster : MonoBehaviour
{
    public UI_VRBroadCaster()
    {
    }
}
