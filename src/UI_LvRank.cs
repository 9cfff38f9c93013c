using UnityEngine;
using UnityEngine.UI;

public class UI_LvRank :MonoBehaviour
{
}
