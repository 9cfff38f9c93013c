/*
 * Wraps a LoopListView2 for a horizontal list. The first OnStart initializes it with
 * OnGetItemByIndex, and later calls only change the item count. Rows come from the mLoadData
 * delegate, which must be assigned first.
 */
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class UI_LeftToRight : MonoBehaviour {

    public LoopListView2 mLoopListView;

    public delegate LoopListViewItem2 MLoadData(LoopListView2 listView, LoopListViewItem2 item,int index);
    public MLoadData mLoadData;
    public int number;
    public bool isInit;
    public void OnStart()
    {
        if (isInit)
        {
            // After the first call, only the count changes; the item callback stays.
            mLoopListView.SetListItemCount(number, false);
        }
        else
        {
            mLoopListView.InitListView(number, OnGetItemByIndex);
            isInit = true;
        }
     
    }
    public void Close()
    {
        // Sets the count to 0 and redraws, so no rows stay visible.
        mLoopListView.SetListItemCount(0, false);
        mLoopListView.RefreshAllShownItem();
    }
    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // Indexes outside 0 to number - 1 return null, so no row is built.
        if (index < 0 || index >= number)
        {
            return null;
        }
        return mLoadData(listView, null, index);
    }
}
