/*
 * Pages gift records (record type 2) into a UI_PullToLoad list, with the same lambda flow as the
 * game records. Rows use the "Giftdata" template, and FailedRequest shows the toast for both
 * requests. Init keeps whatever recordGiftList holds, and Close clears it.
 */
using System;
using LitJson;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class UI_GiftRecord :MonoBehaviour
{
    public UI_PullToLoad pullToLoad;
    int type = 2;
    string time = string.Empty;
    public void AddListener()
    {
        pullToLoad.mLoadData = (listView, item, index) =>
        {
            item = listView.NewListViewItem("Giftdata");
            item.GetComponent<UI_Giftdata>().SetData(DorteviaResultInfo.Instance().recordGiftList, index);
            return item;
        };      

        DataSourceMgr.Get.mDoLoadMoreDataSource = () =>
        {
            // Needs a non-empty recordGiftList, since it reads the element at Count - 1.
            time = DorteviaResultInfo.Instance().recordGiftList[DorteviaResultInfo.Instance().recordGiftList.Count-1].created;
            time = Tool.GetTimeStamp(time).ToString();
            JsonData jd = new JsonData();
            jd["type"] = type;
            jd["end_time"] = time;

            Action onLoaded = () =>
            {
                // For example, 10 rows before and 18 after give an mLoadMoreCount of 8.
                pullToLoad.mLoadMoreCount = (DorteviaResultInfo.Instance().recordGiftList.Count - pullToLoad.number);
                pullToLoad.number = DorteviaResultInfo.Instance().recordGiftList.Count;
            };

            HttpControl.Instance.RequestRecord(onLoaded, FailedRequest, jd);
        };
    }
    public void Init()
    {
        AddListener();
        JsonData jd = new JsonData();
        jd["type"] = type;
        Action onLoaded = () =>
        {
            // Without a reset in Init, rows left in recordGiftList are counted into number.
            pullToLoad.number = DorteviaResultInfo.Instance().recordGiftList.Count;
            pullToLoad.mLoadMoreCount = pullToLoad.number;
            pullToLoad.OnStart();
        };
        HttpControl.Instance.RequestRecord(onLoaded, FailedRequest, jd);
    }
    protected void FailedRequest()
    {
        TipUtilty.ShowToast("获取记录失败");
    }
    public void Close()
    {
        time = string.Empty;
        DorteviaResultInfo.Instance().recordGiftList.Clear();
        pullToLoad.Close();
    }
}
