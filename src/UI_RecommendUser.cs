/*
 * Init clears the shared recommend list and requests it; the reply runs ShowList, which writes the
 * total and adds one cloned row per entry under content. Close destroys those rows and clears the
 * list again, so the next Init starts with neither.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The users the player recommended: their count and a row each (UI_ReUserdata).
/// </summary>
public class UI_RecommendUser : MonoBehaviour
{
    public GameObject item;
    public Transform content;
    public Text mTotal;
    List<GameObject> objs = new List<GameObject>();

    public void Init()
    {
        // GetRecommendList appends, so the list starts empty.
        DorteviaResultInfo.Instance().recommendList.Clear();
        HttpControl.Instance.GetRecommendList(ShowList, null);
    }

    void ShowList()
    {
        List<RecommendUser> list = DorteviaResultInfo.Instance().recommendList;
        // The total comes from the reply's count, not from list.Count, so it can differ from the
        // number of rows shown.
        mTotal.text = DorteviaResultInfo.Instance().recommendInfo.total.ToString();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = Instantiate<GameObject>(item, content);
            obj.SetActive(true);
            obj.GetComponent<UI_ReUserdata>().SetData(list, i);
            // Kept so Close can destroy exactly the rows made here.
            objs.Add(obj);
        }
    }

    public void Close()
    {
        for (int i = 0; i < objs.Count; i++)
        {
            Destroy(objs[i]);
        }
        objs.Clear();
        DorteviaResultInfo.Instance().recommendList.Clear();
    }
}
