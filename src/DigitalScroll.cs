/*
 * Scrolls a ScrollRect so that one digit comes into view, like an odometer wheel. Awake gives each
 * child of content an evenly spaced normalized scroll position and builds a list of the children
 * at the same indexes. RollBegin finds the child whose name equals the requested value and stores
 * that child's position as the target. Update then eases the scroll position toward the target
 * each frame until it is within 0.0005.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DigitalScroll : MonoBehaviour
{
    public Direction direction;
    public Transform content;
    public ScrollRect rect;

    private float targetNormalized;
    /// <summary>
    /// page[i] is the normalized scroll position that shows numbers[i]; the two lists share an
    /// index.
    /// </summary>
    private List<float> page = new List<float>();
    private List<Transform> numbers = new List<Transform>();
    private bool isRoll;

    public float smooting = 8f;

	private void Awake()
    {
        if (content)
        {
            int count = content.childCount;
            for (int i = 0; i < count; i++)
            {
                if (i == 0)
                {
                    page.Add(0f);
                }
                else if (i == count - 1)
                {
                    page.Add(1f);
                }
                else
                {
                    // Children are spaced evenly from 0 to 1: with 11 children, child 3 maps to
                    // 1/10 * 3 = 0.3.
                    page.Add(1f / (count - 1) * i);
                }
            }

            if (direction == Direction.HORIZONTAL)
            {
                for (int i = 0; i < count; i++)
                {
                    numbers.Add(content.GetChild(i));
                }
            }
            else
            {
                // The children are listed in reverse for vertical scrolling because a vertical
                // normalized position of 0 shows the bottom of the content, so the last child
                // pairs with page 0.
                for (int i = count - 1; i >= 0; i--)
                {
                    numbers.Add(content.GetChild(i));
                }
            }  
        }
        else
        {
            Debug.Log("没有数字滚动的父级");
        }
    }

    void Update()
    {
        if (isRoll)
        {
            if (direction == Direction.HORIZONTAL)
            {
                // Lerp covers a fixed fraction of the remaining gap each frame, so the motion
                // slows near the target; at 60 fps with smooting 8, about 13% of the gap is
                // covered per frame.
                rect.horizontalNormalizedPosition = Mathf.Lerp(rect.horizontalNormalizedPosition, targetNormalized, Time.deltaTime * smooting);
                if (Mathf.Abs(rect.horizontalNormalizedPosition - targetNormalized) < 0.0005f)
                {
                    isRoll = false;
                }
            }
            else
            {
                rect.verticalNormalizedPosition = Mathf.Lerp(rect.verticalNormalizedPosition, targetNormalized, Time.deltaTime * smooting);
                if (Mathf.Abs(rect.verticalNormalizedPosition - targetNormalized) < 0.0005f)
                {
                    isRoll = false;
                }
            }
        }
    }

    public void RollBegin(string value)
    {
        // If no child's name matches value, isRoll stays false and the scroll stays where it is.
        isRoll = false;

        float normalized;
        if (direction == Direction.HORIZONTAL)
        {
            normalized = rect.horizontalNormalizedPosition;
        }
        else
        {
            normalized = rect.verticalNormalizedPosition;
        }

        for (int i = 0; i < numbers.Count; i++)
        {
            // Names are compared exactly, so only a child named exactly after the digit character
            // can be selected.
            if (numbers[i].name == value)
            {
                targetNormalized = page[i];
                isRoll = true;
                break;
            }
        }
    }
}
