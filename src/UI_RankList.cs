using UnityEngine;

/// <summary>
/// Empty component kept so scene references resolve; the rank list is a web page (RankListView).
/// </summary>
public class UI_RankList : MonoBehaviour
{
}
