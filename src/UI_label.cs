/*
 * Drives three tabs, all, VR and follow, each a toggle with its own pull-to-load list. The tabs
 * share one AutoCenter scroller whose bar values 0.5, 1 and 0 belong to all, VR and follow.
 * Selecting a tab swaps the toggle's state images, activates and reinitialises its list, and
 * scrolls to its value, resetting the pull-to-refresh of the tab being left. LabelControl,
 * registered with HomeManager at Start, selects a tab from autoCenter.type.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UI_label : MonoBehaviour
{
    public Toggle m_All;
    public Toggle m_Vr;
    public Toggle m_Follow;
    public GameObject m_AllObj;
    public GameObject m_VrObj;
    public GameObject m_FollowObj;
    public AutoCenter autoCenter;
    //判断第一次开启
    bool isInit;
    /// <summary>
    /// OnClick ignores its first call and sets this flag; later calls open every selected list.
    /// </summary>
    bool isLoad;
    private void Start()
    {
        HomeManager.instance.mMovePage = LabelControl;//跳转
    }

    public void Init()
    {
        //是否开启
        if (!isInit)
        {
            autoCenter.type = TypeBroadcaster.All;
            m_All.isOn = true;
            m_Vr.isOn = false;
            m_Follow.isOn = false;
        }
        ModifyState();
        // Listeners are cleared first so Init can run again without stacking handlers.
        m_All.onValueChanged.RemoveAllListeners();
        m_Vr.onValueChanged.RemoveAllListeners();
        m_Follow.onValueChanged.RemoveAllListeners();
        m_All.onValueChanged.AddListener((a) =>
        {
            ModifyState();
            OpenToy(m_All.isOn, m_AllObj);
            Move(0.5f);
        });

        m_Vr.onValueChanged.AddListener((a) =>
        {
            ModifyState();
            OpenVR(m_Vr.isOn, m_VrObj);
            Move(1);
        });
        m_Follow.onValueChanged.AddListener((a) =>
        {
            ModifyState();
            OpenAll(m_Follow.isOn, m_FollowObj);
            Move(0);
        });
    }

    float s = 1.2f;
    float time = 0.35f;
    float delayTime = 5.0f;

    public void OnClick()
    {
        if (!isLoad)
        {
            isLoad = true;
            return;
        }
        OpenToy(m_All.isOn, m_AllObj);
        OpenVR(m_Vr.isOn, m_VrObj);
        OpenAll(m_Follow.isOn, m_FollowObj);
    }
    public void Move(float target)
    {
        // The scrollbar's current value shows which tab is being left, and that list's
        // pull-to-refresh is reset. Example: leaving follow (0) for VR calls Move(1), which first
        // resets the follow list. A value between the three stops resets nothing.
        if (autoCenter.m_Scrollbar.value == 0)
        {
            m_FollowObj.GetComponent<UI_PullToLoadBase>().pullToRefresh.ReSet();
        }
        else if (autoCenter.m_Scrollbar.value == 0.5)
        {
            m_AllObj.GetComponent<UI_PullToLoadBase>().pullToRefresh.ReSet();
        }
        else if (autoCenter.m_Scrollbar.value == 1)
        {
            m_VrObj.GetComponent<UI_PullToLoadBase>().pullToRefresh.ReSet();
        }
        autoCenter.mNeedMove = true;
        autoCenter.mTargetValue = target;
    }

    private void ChangeState(bool open, Transform tran)
    {
        tran.Find("ClickState").gameObject.SetActive(open);
        tran.Find("normorlState").gameObject.SetActive(!open);
    }

    public void ModifyState()
    {
        ChangeState(m_All.isOn, m_All.transform);
        ChangeState(m_Vr.isOn, m_Vr.transform);
        ChangeState(m_Follow.isOn, m_Follow.transform);
    }


    /// <summary>
    /// Only turning on does anything; a tab's list object stays active after its toggle turns off.
    /// </summary>
    public void OpenToy(bool open, GameObject obj)
    {
        if (open)
        {
            obj.SetActive(true);
            obj.GetComponent<UI_PullToLoadBase>().OnInit();
        }
        else
        {
        }

    }

    public void OpenVR(bool open, GameObject obj)
    {
        if (open)
        {
            obj.SetActive(true);
            obj.GetComponent<UI_PullToLoadBase>().OnInit();
        }
        else
        {
        }
    }

    public void OpenAll(bool open, GameObject obj)
    {
        if (open)
        {
            obj.SetActive(true);
            obj.GetComponent<UI_PullToLoadBase>().OnInit();
        }
        else
        {
        }
    }

    /// <summary>
    /// 快捷标签切换界面
    /// </summary>
    public void LabelControl()
    {
        // Flat and unknown types leave the tabs as they are; turning a toggle on runs its listener
        // only if it was off.
        switch (autoCenter.type)
        {
            case TypeBroadcaster.Flat:
                break;
            case TypeBroadcaster.VR:
                m_Vr.isOn = true;
                break;
            case TypeBroadcaster.All:
                m_All.isOn = true;
                break;
            case TypeBroadcaster.Follow:
                m_Follow.isOn = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Pulses the follow, all and VR toggles in turn to scale 1.2 on a loop, each starting one
    /// tween time later. Example: delays of 5, 5.35 and 5.7 s.
    /// </summary>
    void Animation()
    {
        Hashtable args = new Hashtable();
        args.Add("x", s);
        args.Add("y", s);
        args.Add("z", s);
        args.Add("islocal", true);
        args.Add("time", time);
        args.Add("delay", delayTime);
        args.Add("easetype", iTween.EaseType.easeOutBack);
        args.Add("loopType", "loop");
        iTween.ScaleTo(m_Follow.gameObject, args);
        // The same hashtable is reused, so only the delay differs between the three calls.
        args["delay"] = delayTime + time;
        iTween.ScaleTo(m_All.gameObject, args);
        args["delay"] = delayTime + 2 * time;
        iTween.ScaleTo(m_Vr.gameObject, args);
    }
}
