/*
 * Pages game records (record type 1) into a UI_PullToLoad list. AddListener installs lambdas that
 * build "Gamedata" rows and fetch records older than the last row's created time. Init resets
 * recordGameList and loads the first page, and Close clears it. Both requests show the same toast
 * when they fail.
 */
using System;
using System.Collections.Generic;
using LitJson;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class UI_GameRecord : MonoBehaviour
{
    public UI_PullToLoad pullToLoad;
    int type = 1;
    string time = string.Empty;
    public void AddListener()
    {
        // The item argument is ignored; a fresh row comes from the "Gamedata" template each time.
        pullToLoad.mLoadData = (listView, item, index) =>
         {
             item = listView.NewListViewItem("Gamedata");
             item.GetComponent<UI_Gamedata>().SetData(DorteviaResultInfo.Instance().recordGameList, index);
             return item;
         };      
        DataSourceMgr.Get.mDoLoadMoreDataSource = () =>
        {
            // Needs a non-empty recordGameList, since it reads the element at Count - 1.
            time = DorteviaResultInfo.Instance().recordGameList[DorteviaResultInfo.Instance().recordGameList.Count-1].created;
            time = Tool.GetTimeStamp(time).ToString();
            JsonData jd = new JsonData();
            jd["type"] =type;
            jd["end_time"] = time;
            Action onLoaded = () =>
                   {
                       // The difference from number is how many rows this page appended.
                       pullToLoad.mLoadMoreCount = (DorteviaResultInfo.Instance().recordGameList.Count - pullToLoad.number);
                       pullToLoad.number = DorteviaResultInfo.Instance().recordGameList.Count;                     
                   };
            HttpControl.Instance.RequestRecord(onLoaded, () => { TipUtilty.ShowToast("获取记录失败"); },jd);
        };
    }
    public void Init()
    {
        AddListener();
        // Starts from a new empty list, so the first page's count sizes the view.
        DorteviaResultInfo.Instance().recordGameList = new List<Record_game>();
        JsonData jd = new JsonData();
        jd["type"] = type;
        Action onLoaded = () =>
        {
            pullToLoad.number = DorteviaResultInfo.Instance().recordGameList.Count;
            pullToLoad.mLoadMoreCount = pullToLoad.number;
            pullToLoad.OnStart();
        };
        HttpControl.Instance.RequestRecord(onLoaded, () => { TipUtilty.ShowToast("获取记录失败"); }, jd);
    }
    public void Close()
    {
        time = string.Empty;
        DorteviaResultInfo.Instance().recordGameList.Clear();
        pullToLoad.Close();
    }
}
