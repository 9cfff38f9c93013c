// Stands in for SuperScrollView's LoopListViewItem2: the component on each item of a LoopListView2.
using UnityEngine;

namespace SuperScrollView
{
    public class LoopListViewItem2 : MonoBehaviour
    {
        public string ItemPrefabName { get; set; }
    }
}
