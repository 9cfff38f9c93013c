/*
 * Drives a pull-to-refresh header for a scroll view. Start records the content's rest y and the
 * header's offset from it. DropDown keeps the header at that offset and turns the pull distance
 * into a fill amount and prompt text. RefreshList fires OnRefresh past 0.95, locks scrolling for 2
 * seconds and then calls the refresh delegate. One second after that it clears isRefresh.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_DropDownRefresh : MonoBehaviour {

    public delegate void RefreshBroadCaster();
    public RefreshBroadCaster refresh;

    float progress, y;
    /// <summary>
    /// The pull distance, in local units, that fills the progress bar.
    /// </summary>
    public float needOffsetY = 100;
    public Transform scrollView;
    public Text text;
    public Image progressImage;
    public GameObject refreshText;

    public UnityEvent OnRefresh;
    float offsetY;
    bool isRefresh;
    float refreshHeight;
    void Start () {
        // Rest position of the content; pull distance is measured from this y.
        y = scrollView.localPosition.y;
        offsetY = transform.localPosition.y - y;

        refreshHeight = ((RectTransform)transform).sizeDelta.y;
      refreshText.SetActive(false);
	}
    public void DropDown () {
        Vector3 pos = transform.localPosition;
        pos.y = scrollView.transform.localPosition.y + offsetY;
        transform.localPosition = pos;
        // While a refresh runs, the header still follows the content but progress is frozen.
        if (isRefresh) {
            return;
        }
        // progress is the fraction of needOffsetY dragged. For example, with needOffsetY 100 and a
        // 50 unit pull, progress is 0.5 and the bar is half filled.
        progress = (y - scrollView.localPosition.y) / needOffsetY;
        if (progress <= 0) {
            progressImage.fillAmount = 0;
            text.text = "下拉即可刷新";
            text.enabled = false;
        }
        else {
            text.text = "下拉即可刷新";
            text.enabled = true;
            progressImage.fillAmount = progress;
        }

        // The release prompt shows from 0.95 up, but RefreshList needs more than 0.95, so exactly
        // 0.95 shows the prompt without refreshing.
        if (progress >= 0.95f)
        {
            text.text = "释放即可刷新";
        }
    }

    public void RefreshList()
    {
        if (progress > 0.95f)//获取列表数据 开始刷新
        {
            progress = 0;
            progressImage.fillAmount = 0;
            OnRefresh.Invoke();
            text.enabled = false;
            isRefresh = true;
            RefreshEnd();
        }
    }

    void RefreshEnd()
    {
        ScrollRect scrollRect = scrollView.GetComponentInParent<ScrollRect>();
        scrollRect.enabled = false;
        refreshText.gameObject.SetActive(true);
        // Invoke finds methods by name, so renaming ReFresh1 or Refresh2 stops the chain.
        Invoke("ReFresh1", 2);
    }
    void ReFresh1()
    {
        ScrollRect scrollRect = scrollView.GetComponentInParent<ScrollRect>();
        if (scrollRect!=null)
        {
            R();
            scrollRect.enabled = true;
        }      
        refreshText.gameObject.SetActive(false);
        Invoke("Refresh2", 1);
    }
    void Refresh2()
    {
        isRefresh = false;
    }
    /// <summary>
    /// A coroutine with the same steps and delays as RefreshEnd and its Invoke chain.
    /// </summary>
    IEnumerator Refresh()
    {
        ScrollRect scrollRect = scrollView.GetComponentInParent<ScrollRect>();
        scrollRect.enabled = false;
        refreshText.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        R();
        scrollRect.enabled = true;
        refreshText.gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        isRefresh = false;
    }
    public void R()
    {
        Debug.Log("调用刷新事件");
        // refresh must be assigned before a refresh completes, or this call throws
        // NullReferenceException.
        refresh();
    }
}
