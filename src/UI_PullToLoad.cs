using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A list that asks for its next page when it is let go with its last row shown. number is the
/// count of rows loaded and mLoadMoreCount the count the last page brought; the page's own callbacks
/// set both, and the list follows number. A last page that brought nothing ends the loading.
/// </summary>
public class UI_PullToLoad : MonoBehaviour
{
    public LoopListView2 mLoopListView;

    public delegate LoopListViewItem2 MLoadData(LoopListView2 listView, LoopListViewItem2 item, int index);
    public MLoadData mLoadData;
    public int number;
    public int mLoadMoreCount;
    bool isInit;

    /// <summary>
    /// The first call builds the list; later calls only resize it.
    /// </summary>
    public void OnStart()
    {
        if (isInit)
        {
            mLoopListView.SetListItemCount(number, false);
            mLoopListView.RefreshAllShownItem();
        }
        else
        {
            mLoopListView.InitListView(number, OnGetItemByIndex);
            mLoopListView.mOnEndDragAction = OnEndDrag;
            isInit = true;
        }
    }

    /// <summary>
    /// Empties the list; the page clears its data with it.
    /// </summary>
    public void Close()
    {
        number = 0;
        mLoadMoreCount = 0;
        if (isInit)
        {
            mLoopListView.SetListItemCount(0, false);
            mLoopListView.RefreshAllShownItem();
        }
    }

    /// <summary>
    /// A next page only moves number, so the list takes the new count here, after the frame's replies.
    /// </summary>
    void LateUpdate()
    {
        if (isInit && mLoopListView.ItemTotalCount != number)
        {
            OnStart();
        }
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0 || index >= number)
        {
            return null;
        }
        return mLoadData(listView, null, index);
    }

    void OnEndDrag()
    {
        if (mLoadMoreCount == 0 || mLoopListView.GetShownItemByItemIndex(number - 1) == null)
        {
            return;
        }
        DataSourceMgr.Get.mDoLoadMoreDataSource();
    }
}
