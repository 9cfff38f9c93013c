/*
 * Shows recharge records (request type 4) page by page in a pull-to-load list. Turning the toggle
 * on clears the records, hooks row creation and load-more into the list, and requests the first
 * page. Turning it off clears the records and the list. Each further page is requested with the
 * last loaded record's creation time as end_time.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
using SuperScrollView;

public class UI_WealthRecharge : MonoBehaviour
{

    public UI_PullToLoad pullToLoad;
    int type = 4;
    string time = string.Empty;

    public void OnValueChage(bool active)
    {
        if(active)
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
        DorteviaResultInfo.Instance().record_WealthRecharge = new List<Record_WealthRecharge>();
        DataSourceMgr.Get.mDoLoadMoreDataSource = DoLoadMoreDataSource;
        JsonData data = new JsonData();
        data["type"] = type;
        HttpControl.Instance.RequestRecord(OnStart,()=> { },data);
    }

    private void OnStart()
    {
        // After the first page, number and mLoadMoreCount both equal the record count.
        pullToLoad.number = DorteviaResultInfo.Instance().record_WealthRecharge.Count;
        pullToLoad.mLoadMoreCount = pullToLoad.number;
        pullToLoad.OnStart();
    }

    private void DoLoadMoreDataSource()
    {
        // Needs at least one loaded record; the last record's created value is converted to a
        // timestamp and sent as end_time.
        time = DorteviaResultInfo.Instance().record_WealthRecharge[DorteviaResultInfo.Instance().record_WealthRecharge.Count-1].created;
        time = Tool.GetTimeStamp(time).ToString();
        JsonData jsonData = new JsonData();
        jsonData["type"] = type;
        jsonData["end_time"] = time;
        HttpControl.Instance.RequestRecord(LoadMore,()=> { },jsonData);
    }

    void LoadMore()
    {
        // mLoadMoreCount becomes the number of newly added records. Example: 20 before and 35
        // after give 15, and number becomes 35.
        pullToLoad.mLoadMoreCount = DorteviaResultInfo.Instance().record_WealthRecharge.Count - pullToLoad.number;
        pullToLoad.number = DorteviaResultInfo.Instance().record_WealthRecharge.Count;
    }

    LoopListViewItem2 LoadData(LoopListView2 listView, LoopListViewItem2 item, int index)
    {
        // Every row uses the Wealthdata prefab and reads its record by index from the shared list.
        item = listView.NewListViewItem("Wealthdata");
        item.GetComponent<UI_Paydata>().SetData(DorteviaResultInfo.Instance().record_WealthRecharge,index);
        return item;
    }

    public void Close()
    {
        time = string.Empty;
        DorteviaResultInfo.Instance().record_WealthRecharge = new List<Record_WealthRecharge>();
        pullToLoad.Close();
    }
}
