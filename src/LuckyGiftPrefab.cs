using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 幸运值宝箱: one box of the lucky panel, with its stage number, reward and state; the slider
/// joins it to the next box.
/// </summary>
public class LuckyGiftPrefab : MonoBehaviour
{
    /// <summary>
    /// Order matches boxSprites.
    /// </summary>
    public enum BOXSTATUS
    {
        OPEN,   //已领取
        CLOSE,  //未到达
        UNLOCK, //可领取
        LOCK,   //当前阶段,条件未满
    }

    public Text number;
    public Text wealth;
    public Image box;
    public Sprite[] boxSprites;
    public GameObject slider;
    public Image level;
    /// <summary>
    /// One per LuckyGiftUI.LEVEL, in its order.
    /// </summary>
    public Sprite[] levelSprites;

    public void SetBox(int stage, double reward, BOXSTATUS status)
    {
        gameObject.SetActive(true);
        number.text = stage.ToString();
        wealth.text = Tool.toPointMiriade((long)reward);
        box.sprite = boxSprites[(int)status];
    }

    public void SetBox(bool show)
    {
        gameObject.SetActive(show);
    }

    /// <summary>
    /// The tier's badge (LEVEL is the tier's stage offset: 0, 10, 20, 30).
    /// </summary>
    public void SetBox(LuckyGiftUI.LEVEL tier)
    {
        level.sprite = levelSprites[(int)tier / 10];
    }

    public void SetSlider(bool show)
    {
        slider.SetActive(show);
    }
}
