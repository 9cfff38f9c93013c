using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the last list request found: NoOne shows the "no broadcaster" row.
/// </summary>
public enum RequestState
{
    NoOne,
    Success
}

/// <summary>
/// A list that reloads when it is pulled down past its top and let go. Item 0 is the refresh tip,
/// item 1 the "no broadcaster" row, and the data rows start at item 2, so mLoadData gets index 2 for
/// row 0. number is the count of data rows.
/// </summary>
public class UI_PullToRefresh : MonoBehaviour
{
    public LoopListView2 mLoopListView;

    public delegate LoopListViewItem2 MLoadData(LoopListView2 listView, LoopListViewItem2 item, int index);
    public MLoadData mLoadData;
    public int number;

    enum LoadingTipStatus
    {
        None,
        WaitRelease,
        WaitLoad,
        Loaded
    }
    LoadingTipStatus mLoadingTipStatus = LoadingTipStatus.None;
    RequestState mState = RequestState.Success;
    // "刷新成功" stays this long after a reload.
    float mDataLoadedTipShowLeftTime;
    bool isInit;

    /// <summary>
    /// The first call builds the list; later calls only resize it.
    /// </summary>
    public void OnStart()
    {
        if (isInit)
        {
            mLoopListView.SetListItemCount(number + 2, false);
            mLoopListView.RefreshAllShownItem();
        }
        else
        {
            mLoopListView.InitListView(number + 2, OnGetItemByIndex);
            mLoopListView.mOnDragingAction = OnDraging;
            mLoopListView.mOnEndDragAction = OnEndDrag;
            isInit = true;
        }
    }

    /// <summary>
    /// The reloaded rows are shown with "刷新成功" on the tip for 0.7 s.
    /// </summary>
    public void Refresh()
    {
        mLoadingTipStatus = LoadingTipStatus.Loaded;
        mDataLoadedTipShowLeftTime = 0.7f;
        OnStart();
    }

    public void Failed()
    {
        mLoadingTipStatus = LoadingTipStatus.None;
        UpdateLoadingTip(mLoopListView.GetShownItemByItemIndex(0));
        TipUtilty.ShowToast("网络连接失败");
    }

    /// <summary>
    /// Kept for the next build of the rows, which always follows.
    /// </summary>
    public void SetState(RequestState state)
    {
        mState = state;
    }

    /// <summary>
    /// Drops a pull in progress, so a page left half pulled shows no tip when it comes back.
    /// </summary>
    public void ReSet()
    {
        if (!isInit)
        {
            return;
        }
        mLoadingTipStatus = LoadingTipStatus.None;
        UpdateLoadingTip(mLoopListView.GetShownItemByItemIndex(0));
    }

    void Update()
    {
        if (mLoadingTipStatus != LoadingTipStatus.Loaded)
        {
            return;
        }
        mDataLoadedTipShowLeftTime -= Time.deltaTime;
        if (mDataLoadedTipShowLeftTime <= 0)
        {
            mLoadingTipStatus = LoadingTipStatus.None;
            UpdateLoadingTip(mLoopListView.GetShownItemByItemIndex(0));
        }
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0 || index >= number + 2)
        {
            return null;
        }
        LoopListViewItem2 item = null;
        if (index == 0)
        {
            item = listView.NewListViewItem("RefreshTip");
            UpdateLoadingTip(item);
        }
        else if (index == 1)
        {
            item = listView.NewListViewItem("NoOneTip");
            item.transform.Find("NoOne").gameObject.SetActive(mState == RequestState.NoOne);
        }
        else
        {
            item = mLoadData(listView, item, index);
        }
        return item;
    }

    void UpdateLoadingTip(LoopListViewItem2 item)
    {
        if (item == null)
        {
            return;
        }
        Text text = item.transform.Find("Text").GetComponent<Text>();
        text.gameObject.SetActive(mLoadingTipStatus != LoadingTipStatus.None);
        item.transform.Find("Waiting").gameObject.SetActive(mLoadingTipStatus == LoadingTipStatus.WaitLoad);
        switch (mLoadingTipStatus)
        {
            case LoadingTipStatus.None:
                text.text = "下拉即可刷新";
                break;
            case LoadingTipStatus.WaitRelease:
                text.text = "释放即可刷新";
                break;
            case LoadingTipStatus.WaitLoad:
                text.text = "正在刷新...";
                break;
            case LoadingTipStatus.Loaded:
                text.text = "刷新成功";
                break;
        }
    }

    /// <summary>
    /// Past the top (a normalized position above 1) the tip asks to let go.
    /// </summary>
    void OnDraging()
    {
        if (mLoadingTipStatus != LoadingTipStatus.None && mLoadingTipStatus != LoadingTipStatus.WaitRelease)
        {
            return;
        }
        if (mLoopListView.ScrollRect.verticalNormalizedPosition > 1)
        {
            mLoadingTipStatus = LoadingTipStatus.WaitRelease;
        }
        else
        {
            mLoadingTipStatus = LoadingTipStatus.None;
        }
        UpdateLoadingTip(mLoopListView.GetShownItemByItemIndex(0));
    }

    /// <summary>
    /// Let go past the top, the page's refresh request is sent; its reply calls Refresh or Failed.
    /// </summary>
    void OnEndDrag()
    {
        if (mLoadingTipStatus != LoadingTipStatus.WaitRelease)
        {
            return;
        }
        mLoadingTipStatus = LoadingTipStatus.WaitLoad;
        UpdateLoadingTip(mLoopListView.GetShownItemByItemIndex(0));
        DataSourceMgr.Get.mDoRefreshDataSource();
    }
}
