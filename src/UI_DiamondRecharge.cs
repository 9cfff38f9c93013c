/*
 * Pages diamond-recharge records (record type 3) into a UI_PullToLoad list. Turning the toggle on
 * runs Init, which hooks item creation, resets the shared list, registers the load-more handler
 * and requests the first page. Turning it off clears the list and empties the view.
 */
using System.Collections.Generic;
using LitJson;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;


    public class UI_DiamondRecharge : MonoBehaviour
{
    public UI_PullToLoad pullToLoad;
    int type = 3;
    string time = string.Empty;
    public void OnValueChage(bool active)
    {
        if (active)
        {
            Init();
        }
        else
        {
            Close();
        }
    }
    public void AddListener()
    {
        pullToLoad = transform.GetComponent<UI_PullToLoad>();
        pullToLoad.mLoadData = LoadData;
    }
    public void Init()
    {
        AddListener();
        DorteviaResultInfo.Instance().record_DiamondRecharge = new List<Record_DiamondRecharge>();
        DataSourceMgr.Get.mDoLoadMoreDataSource = DoLoadMoreDataSource;
        JsonData jd = new JsonData();
        jd["type"] = type;
        HttpControl.Instance.RequestRecord(OnStart, () => { }, jd);
    }
    void OnStart()
    {
        // Sizes the list to the first page. A first page of 20 rows sets number and mLoadMoreCount
        // to 20.
        pullToLoad.number = DorteviaResultInfo.Instance().record_DiamondRecharge.Count;
        pullToLoad.mLoadMoreCount = pullToLoad.number;
        pullToLoad.OnStart();
    }
    /// <summary>
    /// Needs at least one loaded row; with an empty list the index Count - 1 is -1 and throws.
    /// </summary>
    void DoLoadMoreDataSource()
    {
        time = DorteviaResultInfo.Instance().record_DiamondRecharge[DorteviaResultInfo.Instance().record_DiamondRecharge.Count - 1].created;
        // Converts the last row's created time to a timestamp, so the request asks for records
        // older than that row.
        time = Tool.GetTimeStamp(time).ToString();
        JsonData jd = new JsonData();
        jd["type"] = type;
        jd["end_time"] = time;

        // LoadMore counts only the appended rows, as the game and gift lists do.
        HttpControl.Instance.RequestRecord(LoadMore, () => { }, jd);
    }
    void LoadMore()
    {
        // With number 20 and 35 rows after the reply, mLoadMoreCount becomes 15 and number becomes
        // 35.
        pullToLoad.mLoadMoreCount = (DorteviaResultInfo.Instance().record_DiamondRecharge.Count - pullToLoad.number);
        pullToLoad.number = DorteviaResultInfo.Instance().record_DiamondRecharge.Count;
    }
    LoopListViewItem2 LoadData(LoopListView2 listView, LoopListViewItem2 item,int index)
    {
        // Builds each row from the "Paydata" item template and fills it from the shared record
        // list at the given index.
        item = listView.NewListViewItem("Paydata");
        item.GetComponent<UI_Paydata>().SetData(DorteviaResultInfo.Instance().record_DiamondRecharge, index);
        return item;
    }
    public void Close()
    {
        time = string.Empty;
        DorteviaResultInfo.Instance().record_DiamondRecharge = new List<Record_DiamondRecharge>();
        pullToLoad.Close();
    }
}
