// Stands in for SuperScrollView's LoopListView2, the asset-store loop list. It lays nothing out and
// scrolls nothing: it makes, through the caller's onGetItemByIndex, every item of the count it is
// given, as children of its Viewport/Content in index order. NewListViewItem copies the item prefab
// that is the list's child of that name (kept inactive), reusing the items it took back.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SuperScrollView
{
    public class LoopListView2 : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        public Action mOnDragingAction;
        public Action mOnEndDragAction;

        Func<LoopListView2, int, LoopListViewItem2> mOnGetItemByIndex;
        List<LoopListViewItem2> mItemList = new List<LoopListViewItem2>();
        Dictionary<string, List<LoopListViewItem2>> mItemPool = new Dictionary<string, List<LoopListViewItem2>>();
        int mItemTotalCount;

        public int ItemTotalCount { get { return mItemTotalCount; } }
        public ScrollRect ScrollRect { get { return GetComponent<ScrollRect>(); } }

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex)
        {
            mOnGetItemByIndex = onGetItemByIndex;
            SetListItemCount(itemTotalCount);
        }

        public void SetListItemCount(int itemCount, bool resetPos = true)
        {
            mItemTotalCount = itemCount;
            RefreshAllShownItem();
        }

        /// <summary>Takes every item back and asks the caller for each index again.</summary>
        public void RefreshAllShownItem()
        {
            foreach (LoopListViewItem2 shown in mItemList)
            {
                shown.gameObject.SetActive(false);
                mItemPool[shown.ItemPrefabName].Add(shown);
            }
            mItemList.Clear();
            for (int i = 0; i < mItemTotalCount; i++)
            {
                LoopListViewItem2 item = mOnGetItemByIndex(this, i);
                if (item == null)
                    break;
                item.transform.SetSiblingIndex(i);
                mItemList.Add(item);
            }
        }

        public LoopListViewItem2 GetShownItemByItemIndex(int itemIndex)
        {
            return itemIndex >= 0 && itemIndex < mItemList.Count ? mItemList[itemIndex] : null;
        }

        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            List<LoopListViewItem2> pool;
            if (!mItemPool.TryGetValue(itemPrefabName, out pool))
            {
                pool = new List<LoopListViewItem2>();
                mItemPool[itemPrefabName] = pool;
            }
            LoopListViewItem2 item;
            if (pool.Count > 0)
            {
                item = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
            }
            else
            {
                GameObject prefab = transform.Find(itemPrefabName).gameObject;
                prefab.SetActive(false);
                GameObject go = Instantiate(prefab, transform.Find("Viewport/Content"));
                item = go.GetComponent<LoopListViewItem2>();
                if (item == null)
                    item = go.AddComponent<LoopListViewItem2>();
                item.ItemPrefabName = itemPrefabName;
            }
            item.gameObject.SetActive(true);
            return item;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (mOnDragingAction != null)
                mOnDragingAction();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (mOnEndDragAction != null)
                mOnEndDragAction();
        }
    }
}
