using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 牌桌提示: one hint at a time by type (1 开局倒计时, 2 请闲家抓牌, 3 主播回合), with an optional
/// countdown in seconds; -1 hides them all.
/// </summary>
public class ShowHint : MonoBehaviour
{
    public static ShowHint Instance;

    public GameObject[] tips;
    public Text timeText;

    void Awake()
    {
        Instance = this;
    }

    private void HideTips()
    {
        for (int i = 0; i < tips.Length; i++)
        {
            tips[i].SetActive(false);
        }
    }

    public void reStart()
    {
        StopAllCoroutines();
        HideTips();
    }

    /// <summary>
    /// finish runs when a countdown reaches 0.
    /// </summary>
    public void showTips(int type, int time = 0, Action finish = null)
    {
        reStart();
        if (type < 1 || type > tips.Length)
        {
            return;
        }
        tips[type - 1].SetActive(true);
        if (time > 0)
        {
            StartCoroutine(TimeCount(time, finish));
        }
    }

    IEnumerator TimeCount(int time, Action finish)
    {
        while (time > 0)
        {
            timeText.text = time + "s";
            yield return new WaitForSeconds(1f);
            time--;
        }
        HideTips();
        if (finish != null)
        {
            finish();
        }
    }

    //玩家完成抽牌
    public void ClickFinish()
    {
        tips[1].SetActive(false);
    }
}
