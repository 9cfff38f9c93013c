using UnityEngine;

public class UIAnimationCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the last instance woken; there is no guard against duplicates.
    /// </summary>
    public static UIAnimationCtrl instance;
    /// <summary>
    /// 赋值单例
    /// </summary>
    void Awake()
    {

        instance = this;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 播放出现动画
    /// </summary>
    /// <param name="gobject">要出现的GameObject</param>
    public void ShowPanel(GameObject gobject)
    {
       
        gobject.SetActive(true);
        // Alpha is set before the fade-in so it starts from a known value after SetActive.
        Tool.FadeSetAlpha(gobject);
        Tool.FadeOpenMenu(gobject);


    }

    /// <summary>
    /// 收起面板
    /// </summary>
    /// <param name="gobject"></param>
    public void ClosePanel(GameObject gobject)
    {
        Tool.FadeCloseMenu(gobject);
        // Deactivation is left to a coroutine so the fade-out can play before the object is
        // hidden.
        StartCoroutine(Tool.setActive(gobject));
    }
   
}
