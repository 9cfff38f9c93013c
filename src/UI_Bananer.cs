/*
 * Drives the home banner. Init starts a looping scale animation on UI105. The click handlers
 * either store a banner url for HomeManager to open or push the activity screen, and ChangeImage
 * picks the sprite by the checking flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UIFrame;
using UnityEngine.UI;

public class UI_Bananer : MonoBehaviour
{
    private List<GameObject> lists = new List<GameObject>();

    /// <summary>
    /// Scrollsnap Layout Element Prefab
    /// </summary>
    [SerializeField]
    GameObject layoutElementPrefab;
    public Transform parent;
    public ScrollSnap snap;
    public Image bannaer;

    public Sprite releaseImage;
    public Sprite testImage;

    public GameObject UI105;
    private float s = 1f;
    private float time = 1f;
    private float delayTime = 3f;
    public void Init()
    {
        Animation();
    }

    public void OnClick1()
    {
        Debug.Log(DorteviaResultInfo.Instance().bananers[1].url);
        // Reads index 1 of the bananers list, so it needs at least two entries; OnClick2 needs
        // three.
        DorteviaResultInfo.Instance().bananerUrl = DorteviaResultInfo.Instance().bananers[1].url;
        HomeManager.instance.OpenElement();
    }

    public void OnClick2()
    {
        Debug.Log(DorteviaResultInfo.Instance().bananers[2].url);
        DorteviaResultInfo.Instance().bananerUrl = DorteviaResultInfo.Instance().bananers[2].url;
        HomeManager.instance.OpenElement();
    }

    public void Add()
    {
    }

    public void Remove()
    {
        snap.PopLayoutElement();
    }

    public void ChangeImage(bool isChecking)
    {
        if (isChecking)
        {
            bannaer.sprite = testImage;
        } 
        else
        {
            bannaer.sprite = releaseImage;
        }
    }

    public void OnClick()
    {
        // While IOSChecking is set, the banner opens nothing.
        if (DorteviaResultInfo.Instance().IOSChecking)
            return;
        Singleton<ContextManager>.Instance.Push(new AcitivityContext());
    }


    /// <summary>
    /// 动效
    /// </summary>
    public void Animation()
    {
        // iTween scales UI105 in local space to 1 on each axis over one second with an easeOutBack
        // curve, then ping-pongs back and forth without end.
        Hashtable para = new Hashtable();
        para.Add("x", s);  
        para.Add("y", s);  
        para.Add("z", s);  
        para.Add("islocal", true);
        para.Add("time", time);  
        para.Add("easetype", iTween.EaseType.easeOutBack);
        para.Add("loopType", "pingpong");
        
        iTween.ScaleTo(UI105, para);
    }
}
