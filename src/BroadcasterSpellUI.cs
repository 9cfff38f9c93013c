/*
 * Drives a row of five rune slots, each a child holding a "fuwen_icon" Image and a "Text" label.
 * Start blanks every slot. ShowFuwenCell fills one slot with the pooled icon and mapped label for
 * a value and makes the icon fully opaque. The reset hides icons by setting alpha to zero rather
 * than deactivating them.
 */
using UnityEngine;
using UnityEngine.UI;

public class BroadcasterSpellUI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        broadcasterSpellUIReStart();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 显示符文
    /// </summary>
    public void ShowFuwenCell(int value, int index)
    {
        Sprite fuwenIcon = PoolManager.instance.getFWIcon(value);
        // index is a child position and must be below the child count.
        Transform childTrans = gameObject.transform.GetChild(index);
        Image currentImage = childTrans.Find("fuwen_icon").transform.GetComponent<Image>();
        currentImage.sprite = fuwenIcon;
        currentImage.color = new Vector4(currentImage.color.r, currentImage.color.g, currentImage.color.b, 1);

        Text currentText = childTrans.Find("Text").transform.GetComponent<Text>();
        currentText.text = Tool.numberValueMapping(value);

    }

    public void broadcasterSpellUIReStart()
    {
        // Assumes at least five children, each with both named sub-objects.
        for (int i = 0; i < 5; i++)
        {
            Transform childTrans = gameObject.transform.GetChild(i);
            Image currentImage = childTrans.Find("fuwen_icon").transform.GetComponent<Image>();
            currentImage.sprite = null;
            currentImage.color = new Vector4(currentImage.color.r, currentImage.color.g, currentImage.color.b, 0);

            Text currentText = childTrans.Find("Text").transform.GetComponent<Text>();
            currentText.text = string.Empty;
        }
    }

}
