using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Empty component kept so scene references resolve.
/// </summary>
public class UI_FollowPage :MonoBehaviour
{
}
