/*
 * Feeds a two-column broadcaster grid into UI_PullToRefresh. mType selects which shared list of
 * DorteviaResultInfo to show, HttpControl requests it by type, and the success handlers turn the
 * list size into a row count before starting or refreshing the view. OnRefresh then builds each
 * row item from the same list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UIFrame;

public class UI_PullToLoadBase : MonoBehaviour
{
    public UI_PullToRefresh pullToRefresh;
    
    public BroadcasterType mType;
    public int type;
    private bool isInit;
    private Broadcaster data;
    private List<BroadCaster> list;
    private int mItemCountPerRow = 2;

    public void OnInit()
    {
        // Listeners are reattached on every call, but the list choice and the first request happen
        // only once.
        AddListener();
        if (!isInit)
        {
            SelectedType();
            HttpControl.Instance.GetBroadcasterList(type, OnLoadSuccess, OnRefreshFailure);
            isInit = true;
        }
    }

    private void AddListener()
    {
        pullToRefresh.mLoadData = new UI_PullToRefresh.MLoadData(OnRefresh);
        // DataSourceMgr.Get is shared, so the last component to run OnInit receives its refresh
        // requests.
        SuperScrollView.DataSourceMgr.Get.mDoRefreshDataSource = OnLoadData;
    }

    public SuperScrollView.LoopListViewItem2 OnRefresh(SuperScrollView.LoopListView2 listView, SuperScrollView.LoopListViewItem2 item, int index)
    {        
        // The row index is offset by two: item index 2 shows list entries 0 and 1, and index 4
        // shows entries 4 and 5.
        int row = index - 2;
        // The list view is asked for an item prefab named after the mType enum value.
        item = listView.NewListViewItem(mType.ToString());
        Broadcaster child = item.GetComponent<Broadcaster>();
        for (int i = 0; i < mItemCountPerRow; ++i)
        {
            int nIndex = row * mItemCountPerRow + i;
            // Cells past the end are hidden, which fills the last row when the count is odd.
            if (nIndex >= list.Count)
            {
                child.mItemList[i].gameObject.SetActive(false);
            }
            else
            {
                child.mItemList[i].gameObject.SetActive(true);
                child.mItemList[i].SetData(list, nIndex);
            }
        }
        return item;
    }

    private void OnRefreshBroadcaster(UI_Brdata bd, int index)
    {
        bd.SetData(list, index);
    }

    public void OnLoadData()
    {
        HttpControl.Instance.GetBroadcasterList(type, OnRefreshSuccess, OnRefreshFailure);
    }

    void OnLoadSuccess()
    {
        if (list.Count == 0)
        {
            pullToRefresh.SetState(RequestState.NoOne);
        }
        else
        {
            pullToRefresh.SetState(RequestState.Success);
        }
        // Rows round up: 5 broadcasters give 5 / 2 = 2, plus one for the remainder, so 3 rows.
        int totalNum = list.Count / mItemCountPerRow;
        if (list.Count % mItemCountPerRow > 0)
            totalNum++;
        pullToRefresh.number = totalNum;
        pullToRefresh.OnStart();
    }

    public void OnRefreshSuccess()
    {
        if (list.Count == 0)
        {
            pullToRefresh.SetState(RequestState.NoOne);
        }
        else
        {
            pullToRefresh.SetState(RequestState.Success);
        }
        int totalNum = list.Count / mItemCountPerRow;
        if (list.Count % mItemCountPerRow > 0)
            totalNum++;
        pullToRefresh.number = totalNum;
        pullToRefresh.Refresh();
    }

    public void OnRefreshFailure()
    {
        pullToRefresh.Failed();
    }

    void SelectedType()
    {
        switch (mType)
        {
            case BroadcasterType.AllBroadCaster:
                list = DorteviaResultInfo.Instance().allBroadcasterList;
                break;
            case BroadcasterType.VRBroadCaster:
                list = DorteviaResultInfo.Instance().vrBroadcasterList;
                break;
            case BroadcasterType.FlatBroadCaster:
                list = DorteviaResultInfo.Instance().flatBroadcasterList;
                break;

            case BroadcasterType.FollowBroadCaster:
                list = DorteviaResultInfo.Instance().followBroadcasterList;
                break;
            default:
                break;
        }
    }
}
