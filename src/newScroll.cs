/*
 * Turns a horizontal ScrollRect into a pager that snaps to one child of content at a time, with
 * one toggle per page in tGroup. Awake records each page's normalized position and creates the
 * toggles. Ending a drag or switching a toggle sets targethorizontal and clears isDrag, and Update
 * then eases toward the target until it is close enough. isDrag being true means no snapping is in
 * progress.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class newScroll : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{

    ScrollRect rect;

    public Toggle toggle;
    public Transform content, tGroup;

    List<float> page;
    List<Toggle> toggles;

    float targethorizontal;

    bool isDrag = true;

    public float smooting = 8;//平滑度

    void Awake()
    {
        page = new List<float>();
        toggles = new List<Toggle>();
        int count = content.childCount;
        // Pages are spread evenly over 0 to 1: five children sit at 0, 0.25, 0.5, 0.75 and 1, and
        // a single child gets only 0.
        for (int i = 0; i < count; i++)
        {
            if (i == 0)
            {
                page.Add(0);
            } else if (i == count - 1)
            {
                page.Add(1);
            } else
            {
                page.Add((1f / (count - 1)) * i);
            }
        }

        for (int i = 0; i < count; i++)
        {
            // Copying i gives each listener its own page index.
            int index = i;
            Toggle toggleTemp = Instantiate(toggle, tGroup);
            if (i == 0)
            {
                toggleTemp.isOn = true;
            } else
            {
                toggleTemp.isOn = false;
            }
            toggleTemp.group = tGroup.GetComponent<ToggleGroup>();

            toggleTemp.onValueChanged.AddListener((bool isOn) => OnToggleChanged(isOn, page[index]));

            toggles.Add(toggleTemp);
        }

        rect = transform.GetComponent<ScrollRect>();
    }

    void Update()
    {
        if (!isDrag)
        {
            rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targethorizontal,
                Time.deltaTime * smooting);
            // Snapping stops once within 0.001 of the target, so the last small gap is left as it
            // is.
            if (Mathf.Abs(rect.horizontalNormalizedPosition - targethorizontal) < 0.001f)
            {
                isDrag = true;
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
        //首先拿到当前horizontalNormalizedPosition的值 
        float posX = rect.horizontalNormalizedPosition;
        //index用来计数，自动吸附到哪个位置 
        int index = 0;
        // Picks the page nearest the release point, keeping the first on ties: with five pages a
        // release at 0.3 picks page 1 at 0.25.
        float offset = Mathf.Abs(page[index] - posX);
        //找到离拖动完成后最近的那个点 
        for (int i = 1; i < page.Count; i++)
        {
            float pageOffset = Mathf.Abs(page[i] - posX);
            if (pageOffset < offset)
            {
                index = i;
                offset = pageOffset;
            }
        }
        targethorizontal = page[index];

        //设置按钮状态为选中 
        toggles[index].isOn = true;
    }

    //点击按钮滑动 
    public void OnToggleChanged(bool isOn, float value)
    {
        if (isOn)
        {//当前选中的按钮值为true 
            targethorizontal = value;
            isDrag = false;
        }
    }
}
