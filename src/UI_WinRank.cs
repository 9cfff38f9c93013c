/*
 * An empty component; its constructor does nothing.
 */
using UnityEngine;

public class UI_WinRank : MonoBehaviour
{
    public UI_WinRank()
    {
    }
}
