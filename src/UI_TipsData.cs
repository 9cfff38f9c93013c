/*
 * Drives four mutually exclusive prompt panels: a two-button tip, a two-button tip with a close
 * mark, a code entry box and a single-button tip. Each show method hides the other panels, looks
 * up its child widgets by path, writes the texts from a TipsInfo and rebinds the buttons. In the
 * login scene the built-in listeners just hide their panel; elsewhere they call
 * HomeManager.instance.Pop. The two-button tips add the caller's callbacks in every scene, the
 * code box and single tip only outside login. The single-button tip can close itself after three
 * seconds through a coroutine whose handle is shared by ShowSingTips, the button listener and
 * IE_CloseTip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_TipsData : MonoBehaviour {

    //双按钮提示面板
    [SerializeField]
    private GameObject m_NewTips;
    [SerializeField]
    private GameObject tipsWithClose;
    //【描述】文本内容
    private Text m_Info;
    //【左】按钮文字
    private Text m_LeftText;
    //【右】按钮文字
    private Text m_RightText;

    //【左】按钮
    private Button m_LeftBtn;
    //【右】按钮
    private Button m_RightBtn;

    //提示面板
    private GameObject tipObj;

    private GameObject bg;

    [SerializeField]
    private GameObject inputCode;
    /// <summary>
    /// Read when Confirm is clicked, not when InputCode runs, so the callback gets whatever was
    /// typed by then.
    /// </summary>
    private InputField m_Input;
    private Button m_Enter;
    private Button m_Close;
    private Text confirm;
    private Text title;

    //单个按钮提示
   public Transform SingTip;
    private Text singInfo;
    private Text singButtonInfo;
    private Button singButton;

    /// <summary>
    /// Handle of the pending auto-close wait for the single-button tip; null when none is running.
    /// </summary>
    private Coroutine closeTipRoutine;

    public void TipInfo(TipsInfo tip)
    {
        if (m_NewTips == null)
        {
           return;
        }
        m_NewTips.SetActive(true);
        m_NewTips.transform.localScale = Vector3.one;
        tipsWithClose.SetActive(false);
        inputCode.SetActive(false);
        SingTip.gameObject.SetActive(false);
        //获得窗口
        tipObj = m_NewTips.transform.Find("tips").gameObject;

        // Widgets are looked up again on every call and stored in fields shared with
        // TipWithCloseInfo, so they point at whichever panel was shown last.
        m_Info = m_NewTips.transform.Find("tips/Info").GetComponent<Text>();
        m_LeftBtn = m_NewTips.transform.Find("tips/LeftBtn").GetComponent<Button>();
        m_RightBtn = m_NewTips.transform.Find("tips/RightBtn").GetComponent<Button>();
        m_LeftText = m_NewTips.transform.Find("tips/LeftBtn/Text").GetComponent<Text>();
        m_RightText = m_NewTips.transform.Find("tips/RightBtn/Text").GetComponent<Text>();

        // If any widget is missing, the panel stays shown with its previous texts and listeners.
        if (m_Info == null || m_LeftBtn == null || m_RightBtn == null || m_LeftText == null || m_RightText == null)
        {
            return;
        }

        m_Info.text = tip.info;
        m_LeftText.text = tip.leftText;
        m_RightText.text = tip.rightText;

        // The same buttons are reused for every tip, so old callbacks are cleared here or they
        // would fire again.
        m_LeftBtn.onClick.RemoveAllListeners();
        m_RightBtn.onClick.RemoveAllListeners();

        // The built-in listener is added before the caller's, so UnityEvent runs it first: the
        // panel is hidden or Pop is called, then tip.leftBtn or tip.rightBtn runs.
        if(SceneManager.GetActiveScene().name == ScenesModel.LoginScene)
        {
            m_LeftBtn.onClick.AddListener(() =>
            {
                m_NewTips.SetActive(false);
            });
            m_RightBtn.onClick.AddListener(() =>
            {
                m_NewTips.SetActive(false);
            });
        }
        else
        {
            m_LeftBtn.onClick.AddListener(() =>
            {
                HomeManager.instance.Pop();
            });
            m_RightBtn.onClick.AddListener(() =>
            {
                HomeManager.instance.Pop();
            });
        }

        //新Tips
        if (tip.leftBtn != null)
        {
            // A null callback adds nothing, leaving the button as a plain close.
            m_LeftBtn.onClick.AddListener(() =>
            {
                tip.leftBtn();
            });
        }

        //新Tips
        if (tip.rightBtn != null)
        {
            m_RightBtn.onClick.AddListener(() =>
            {
                tip.rightBtn();
            });
        }

    }

    //带叉号提示
    public void TipWithCloseInfo(TipsInfo tip)
    {
        if (m_NewTips == null)
        {
            return;
        }
        // Same steps as TipInfo, applied to the tipsWithClose panel, with m_NewTips hidden
        // instead.
        tipsWithClose.SetActive(true);
        tipsWithClose.transform.localScale = Vector3.one;
        m_NewTips.SetActive(false);
        inputCode.SetActive(false);
        SingTip.gameObject.SetActive(false);
        //获得窗口
        tipObj = tipsWithClose.transform.Find("tips").gameObject;

        m_Info = tipsWithClose.transform.Find("tips/Info").GetComponent<Text>();
        m_LeftBtn = tipsWithClose.transform.Find("tips/LeftBtn").GetComponent<Button>();
        m_RightBtn = tipsWithClose.transform.Find("tips/RightBtn").GetComponent<Button>();
        m_LeftText = tipsWithClose.transform.Find("tips/LeftBtn/Text").GetComponent<Text>();
        m_RightText = tipsWithClose.transform.Find("tips/RightBtn/Text").GetComponent<Text>();

        if (m_Info == null || m_LeftBtn == null || m_RightBtn == null || m_LeftText == null || m_RightText == null)
        {
            return;
        }

        m_Info.text = tip.info;
        m_LeftText.text = tip.leftText;
        m_RightText.text = tip.rightText;

        m_LeftBtn.onClick.RemoveAllListeners();
        m_RightBtn.onClick.RemoveAllListeners();

        if (SceneManager.GetActiveScene().name == ScenesModel.LoginScene)
        {
            m_LeftBtn.onClick.AddListener(() =>
            {
                tipsWithClose.SetActive(false);
            });
            m_RightBtn.onClick.AddListener(() =>
            {
                tipsWithClose.SetActive(false);
            });
        }
        else
        {
            m_LeftBtn.onClick.AddListener(() =>
            {
                HomeManager.instance.Pop();
            });
            m_RightBtn.onClick.AddListener(() =>
            {
                HomeManager.instance.Pop();
            });
        }

        if (tip.leftBtn != null)
        {
            m_LeftBtn.onClick.AddListener(() =>
            {
                tip.leftBtn();
            });
        }

        if (tip.rightBtn != null)
        {
            m_RightBtn.onClick.AddListener(() =>
            {
                tip.rightBtn();
            });
        }
    }

    public void InputCode(TipsInfo tips)
    {
        if (inputCode == null)
        {
            return;
        }
        m_NewTips.SetActive(false);
        tipsWithClose.SetActive(false);
        inputCode.SetActive(true);
        SingTip.gameObject.SetActive(false);
        inputCode.transform.localScale = Vector3.one;
        //获得窗口
        tipObj = inputCode.transform.Find("tips").gameObject;
        m_Input = inputCode.transform.Find("tips/InputField").GetComponent<InputField>();
        m_Enter = inputCode.transform.Find("tips/Confirm").GetComponent<Button>();
        title = inputCode.transform.Find("tips/title").GetComponent<Text>();
        m_Close = inputCode.transform.Find("tips/title/Close").GetComponent<Button>();
        confirm = inputCode.transform.Find("tips/Confirm/Text").GetComponent<Text>();
        title.text = tips.title;
        confirm.text = tips.confirmText;

        m_Enter.onClick.RemoveAllListeners();
        m_Close.onClick.RemoveAllListeners();

        // In the login scene Confirm only hides the box, so tips.inputBtn is never called there.
        if(SceneManager.GetActiveScene().name == ScenesModel.LoginScene)
        {
            m_Enter.onClick.AddListener(() =>
            {
                inputCode.SetActive(false);
            });
            m_Close.onClick.AddListener(() =>
            {
                inputCode.SetActive(false);
            });
        }
        else
        {
            // Outside login, Confirm pops first and then passes the typed text to tips.inputBtn,
            // while Close runs tips.quitBtn before popping.
            m_Enter.onClick.AddListener(() =>
            {
                HomeManager.instance.Pop();
                if (tips.inputBtn != null)
                {
                    tips.inputBtn(m_Input.text);
                }
                Debug.Log(m_Input.text);
            });
            m_Close.onClick.AddListener(() =>
            {
                if (tips.quitBtn != null)
                {
                    tips.quitBtn();
                }
                HomeManager.instance.Pop();
            });
        }
    }

    #region -  单个按钮 -
    /// <summary>
    /// 单个按钮提示显示
    /// </summary>
    public void ShowSingTips(TipsInfo tip)
    {
        m_NewTips.SetActive(false);
        inputCode.SetActive(false);
        tipsWithClose.SetActive(false);
        SingTip.gameObject.SetActive(true);

        tipObj = SingTip.transform.Find("tips").gameObject;

        // Both the SingTip root and its tips child are set to unit scale before the texts are
        // filled.
        SingTip.transform.localScale = Vector3.one;
        tipObj.transform.localScale = Vector3.one;

        singInfo = SingTip.Find("tips/Info").GetComponent<Text>();
        singButtonInfo = SingTip.Find("tips/Confirm/Text").GetComponent<Text>();
        singButton = SingTip.Find("tips/Confirm").GetComponent<Button>();

        singInfo.text = tip.info;
        singButtonInfo.text = tip.singBtnText;

        singButton.onClick.RemoveAllListeners();

        if (SceneManager.GetActiveScene().name == ScenesModel.LoginScene)
        {
            singButton.onClick.AddListener(() =>
            {
                SingTip.gameObject.SetActive(false);
            });
        }
        else
        {
            // Stopping the routine here covers a manual click during the three-second wait, so the
            // coroutine can't invoke the button again after the tip was closed.
            singButton.onClick.AddListener(() =>
            {
                HomeManager.instance.Pop();
                if (tip.singBtn != null)
                {
                    tip.singBtn();
                }
                //将协程打断【打断后直接调用】
                if (closeTipRoutine != null)
                {
                    StopCoroutine(closeTipRoutine);
                    closeTipRoutine = null;
                }
            });

            // Auto-close is only started outside the login scene; a routine still running for an
            // earlier tip is stopped first, so it can't press this tip's button.
            if (closeTipRoutine != null)
            {
                StopCoroutine(closeTipRoutine);
                closeTipRoutine = null;
            }
            // With autoClose false no routine runs, and the tip stays until it is clicked or
            // CloseTip is called.
            if (tip.autoClose)
            {
                closeTipRoutine = StartCoroutine(IE_CloseTip());
            }
        }
    }
    #endregion

    void OpenTips()
    {
    }

    /// <summary>
    /// Waits three seconds and clears the handle first, so the click listener's stop branch doesn't
    /// target this routine. It then presses the button only if the current HomeManager context's
    /// view type is named NewTips; for example, if another view was pushed meanwhile, nothing
    /// happens.
    /// </summary>
    IEnumerator IE_CloseTip()
    {
        yield return new WaitForSeconds(3f);
        closeTipRoutine = null;
        if (HomeManager.instance.curContext().ViewType.Name == "NewTips")
        {
            singButton.onClick.Invoke();
        }
    }

    /// <summary>
    /// Closes the single-button tip at once through the same button listener, so it pops, runs
    /// tip.singBtn and stops any pending auto-close; it does nothing unless the current view type
    /// is named NewTips.
    /// </summary>
    public void CloseTip()
    {
        if (HomeManager.instance.curContext().ViewType.Name == "NewTips")
        {
            singButton.onClick.Invoke();
        }
    }
}
