/*
 * Shows a broadcaster's baccarat record panel. GetBaccaratRecord activates it and asks HttpControl
 * for the record, and Open, the success callback, reads the totals and the result list from
 * DorteviaResultInfo. Open then sizes the items of the "records" pool to the list length, gives
 * each BaccaratUI its index, and for long lists tweens the strip trs to its end. Awake must run
 * before Open, since it caches the five counter labels and trs's starting position, which Open
 * restores each time. Close empties the pool and hides the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
using System;

public class BaccaratRecordsUI : MonoBehaviour
{
    public Transform bacParent;
    public GameObject baccarat;

    CacheBase cb;

    Text win;
    Text lose;
    Text miracle;
    Text busted;
    Text tie;

    Vector3 Pos;

    public Transform trs;

    static Action uo;
    List<GameObject> bacList = new List<GameObject>();

    public void GetBaccaratRecord()
    {
        gameObject.SetActive(true);
        JsonData data = new JsonData();
        data["broadcaster_id"] = DorteviaResultInfo.Instance().broadcaster_id;
        // Open runs only on success; the failure callback does nothing, so the panel stays active
        // with whatever it showed before.
        HttpControl.Instance.GetBaccaratRecord(data, Open, () => { });
    }

    void Awake()
    {
        win = transform.Find("Anchors/Right/win/win").GetComponent<Text>();
        lose = transform.Find("Anchors/Right/lose/win").GetComponent<Text>();
        miracle = transform.Find("Anchors/Right/miracle/win").GetComponent<Text>();
        busted = transform.Find("Anchors/Right/busted/win").GetComponent<Text>();
        tie = transform.Find("Anchors/Right/tie/win").GetComponent<Text>();

        Pos = trs.GetComponent<RectTransform>().localPosition;
    }

    void Open()
    {
        // Putting trs back at the position saved in Awake undoes an earlier SetPos tween before
        // the new list is laid out.
        trs.GetComponent<RectTransform>().localPosition = Pos;
        win.text = DorteviaResultInfo.Instance().baccaratRecords.win.ToString();
        lose.text = DorteviaResultInfo.Instance().baccaratRecords.lose.ToString();
        miracle.text = DorteviaResultInfo.Instance().baccaratRecords.miracle.ToString();
        busted.text = DorteviaResultInfo.Instance().baccaratRecords.busted.ToString();
        tie.text = DorteviaResultInfo.Instance().baccaratRecords.tie.ToString();

        cb = CachePoolFactory.GetPool("records");
        CreateItem(baccarat, bacParent, DorteviaResultInfo.Instance().baccaratRecords.records.Count, cb);
        for (int i = 0; i < cb.Pool.Count; i++)
        {
            BaccaratUI bu = cb.Pool[i].GetComponent<BaccaratUI>();
            bu.SetData(i, DorteviaResultInfo.Instance().baccaratRecords.records);
        }

        // The tween runs only above 54 items and while the panel is active, since Unity cannot
        // start a coroutine on an inactive object.
        if(cb.Pool.Count > 54 && gameObject.activeSelf)
        {
            StartCoroutine(SetPos());
        }

    }


    IEnumerator SetPos()
    {
        // Waiting for the end of the frame lets the layout size trs for the new items before its
        // width is read; for example a width of 1000 gives endX = 372 - 1000 = -628.
        yield return new WaitForEndOfFrame();
        float endX = 372 - trs.GetComponent<RectTransform>().rect.width;
        Vector3 endPos = new Vector3(endX, trs.localPosition.y, trs.localPosition.z);
        iTween.MoveTo(trs.gameObject, iTween.Hash("position", endPos, "islocal", true, "time", 0.5f));
    }

    /// <summary>
    /// Brings the pool to _need items: tops it up, or drops the last ones of a larger pool. Open
    /// calls SetData on every pooled item, so the pool must not exceed the record count.
    /// </summary>
    public void CreateItem(GameObject _item, Transform _parent, int _need, CacheBase cb)
    {
        while (cb.Pool.Count > _need)
        {
            cb.RemoveLast();
        }
        int count = _need - cb.Pool.Count;
        Debug.Log("CreateItem " + count + " pool.Count " + cb.Pool.Count);
        for (int i = 0; i < count; i++)
        {
            GameObject item = GameObject.Instantiate(_item);
            item.name = "item";
            item.transform.SetParent(_parent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.gameObject.SetActive(true);
            cb.Add(item);
        }
    }

    public void Close()
    {
        if(cb != null)
        {
            cb.Clear();
        }
        gameObject.SetActive(false);
    }
}
