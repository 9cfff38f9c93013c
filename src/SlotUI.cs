/*
 * Runs a timed tap round with a selectable bet multiplier. Opening a round resets the counters,
 * refills the time bar, reads the multiplier from the toggle that is on and shows the cost as
 * price times multiplier. Each tap through SlotUnderway adds to number and refills the bar.
 * FixedUpdate drains the bar and, about a second after the first tap of a batch, sends the batch
 * count, multiplier and running total through _requst. Changing the multiplier first sends the
 * pending batch at the old multiplier. An empty bar starts a coroutine that tweens the options
 * back and hides the round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SlotUI : MonoBehaviour {
    /// <summary>
    /// 正在玩摇奖
    /// </summary>
    [HideInInspector]
    public bool playSlot=false;
    private SlotRequst _requst = new SlotRequst();
    // 倍数点位
    public Transform[] points;
    // 倍数选项
    public GameObject[] multiples;
    // 摇奖物体（用于摇奖隐藏）
    public GameObject slotObj;
    // 摇奖结算个数展示 
    public GameObject showSlot;
    // 计时进度条
    public Image timeBar;
    // 消耗值
    public Text consume;
    // 价格
    public static int price = 10;
    public TextItem giftTip;

    // 摇奖单击次数
    [HideInInspector]
    public int number;
    // 总共摇奖点击次数
    [HideInInspector]
    public int user_slot;
    // 启动倍数买点
    private int multiple = 1;
    // 计时启动
    private bool runSlot;
    private float deltaTime;
    /// <summary>
    /// True from the first tap of a batch until that batch is sent; while it is false, duration
    /// does not count down.
    /// </summary>
    private bool ongoing;
    /// <summary>
    /// Seconds left before the pending batch is sent; it is reset to 1 when a round opens and after
    /// each send.
    /// </summary>
    private float duration;

    // tween 花费的时间
    private const float iTime = 0.3f;
    // 等待时间
    private const float gTime = 1f;
    private WaitForSeconds waitTime;
    private Coroutine closeRoutine;
    // 房间展示摇奖倍数
    private bool first;

    // init
    void Start()
    {
        // Each fixed step removes fixedDeltaTime/15 of the bar, and there are 1/fixedDeltaTime
        // steps per second, so a full bar empties in 15 seconds whatever the fixed timestep is.
        deltaTime = (1.0f / 15) * Time.fixedDeltaTime;
        waitTime = new WaitForSeconds(iTime);
    }

    void FixedUpdate()
    {
        SlotTime();
        SendTimer();
    }

    // 用于Button烘焙
    public void GameStart()
    {
        SlotGameOpen();
    }

    public void BannerGameStart()
    {
        playSlot = true;
        SlotGameOpenBanner();
    }




    // 初始化
    void Awake()
    {
        InitMulFun();
    }
    
    private void InitTimeLine()
    {
        timeBar.fillAmount = 1;
    }

    private void InitDuration()
    {
        duration = 1f;
    }

    // 初始化选择倍数
    private void InutMultiple()
    {
        for (int i = 0; i < multiples.Length; i++)
        {
            if (multiples[i].GetComponent<Toggle>().isOn)
            {
                // The toggle's GameObject name is parsed as the multiplier, so a name that is not
                // an integer throws. If several toggles are on, the last one wins; if none is on,
                // the previous multiplier stays.
                multiple = int.Parse(multiples[i].name);
            }
        }
    }

    // 点位初始化
    private void InitMulPos()
    {
        // The options snap to their points only after a banner round has already opened once; the
        // first banner open leaves them where they are.
        if(first)
        {
            for (int i = 0; i < multiples.Length; i++)
            {
                // Removing any running iTween first keeps an unfinished tween from moving the
                // option away from its new position.
                DestroyImmediate(multiples[i].GetComponent<iTween>());
                multiples[i].transform.position = points[i].position;
            }
        }
    }
    // 点位初始化
    private void InitMulPos(bool start, float time = iTime)
    {
        // With start true, every option snaps onto slotObj at once, ready to fan out. With start
        // false, they tween back into slotObj with easeInBack over time seconds.
        if (start)
        {
            for (int i = 0; i < multiples.Length; i++)
            {
                DestroyImmediate(multiples[i].GetComponent<iTween>());
                multiples[i].transform.position = slotObj.transform.position;
            }
        }
        else
        {
            for (int i = 0; i < multiples.Length; i++)
            {
                iTween.MoveTo(multiples[i], iTween.Hash("position", slotObj.transform.position, "easetype", iTween.EaseType.easeInBack, "time", time));
            }
        }
    }

    // 倍数绑定函数
    private void InitMulFun()
    {
        for (int i = 0; i < multiples.Length; i++)
        {
            int index = i;
            // index captures this iteration's index; capturing i would bind every listener to the
            // final value.
            multiples[i].GetComponent<Toggle>().onValueChanged.AddListener((bool isOn) => { OnValueChanged(isOn, multiples[index]); });
        }
    }



    // when multiples value monitor
    public void OnValueChanged(bool ison, GameObject sender)
    {
        if (ison)
        {
            if (number != 0)
            {
                // Taps already made are charged at the old multiplier before it changes: 4 taps at
                // multiplier 9 add 36 to user_slot.
                user_slot += number * multiple;
                _requst.Send(number, multiple, user_slot);
                number = 0;
            }

            switch (sender.name)
            {
                case "1":
                    multiple = 1;
                    break;
                case "9":
                    multiple = 9;
                    break;
                case "99":
                    multiple = 99;
                    break;
                case "999":
                    multiple = 999;
                    break;
                // A toggle name other than the four listed leaves multiple unchanged.
                default:
                    break;
            }

            ShowConsume();
        }
    }


    // 更新物品状态
    private void SlotObjStatus(bool status)
    {
        slotObj.SetActive(status);
    }

    // 更新结算个数状态
    public void ShowSlotStatus(bool status)
    {
        showSlot.SetActive(status);
    }

    // 倍数转化
    private void ShowMulPos(float time)
    {
        for (int i = 0; i < multiples.Length; i++)
        {
            iTween.MoveTo(multiples[i], iTween.Hash("position", points[i].position, "easetype", iTween.EaseType.easeOutBack, "time", time));
        }
    }

    // 更新消耗的量
    private void ShowConsume()
    {
        // With price 10 and multiple 99, the label reads 990.
        consume.text = (price * multiple).ToString();
    }




    // 开启一场摇奖比赛
    private void SlotGameOpen()
    {
        // A close still waiting from the last round must not hide this one.
        StopClose();
        InitTimeLine();
        InitDuration();
        number = 0;
        user_slot = 0;
        runSlot = true;
        ongoing = false;
        SlotObjStatus(true);
        // The options snap onto slotObj first, so ShowMulPos fans them out from there to their
        // points.
        InitMulPos(true, iTime);
        InutMultiple();
        ShowConsume();
        ShowMulPos(iTime);
        RoomManager.Instance().roomUI.CloseAllPopups();
        RoomManager.Instance().liveUI.statusTip.STATUS(false);
    }

    // 开启一场摇奖比赛
    private void SlotGameOpenBanner()
    {
        StopClose();
        InitTimeLine();
        InitDuration();
        number = 0;
        user_slot = 0;
        runSlot = true;
        ongoing = false;
        SlotObjStatus(true);
        InitMulPos();
        InutMultiple();
        ShowConsume();
        if (first)
        {
        }
        else
        {
            first = true;
        }

        playSlot = false;
        HomeManager.instance.managerconnect.roomManager.liveUI.statusTip.STATUS(false);
    }

    private void SlotTime()
    {
        if (runSlot)
        {
            timeBar.fillAmount -= deltaTime;
            if (timeBar.fillAmount <= 0)
            {
                runSlot = false;
                // runSlot is cleared first so the close coroutine starts only once; its handle
                // lets StopClose cancel it when a new round opens or GameEndImmediately runs.
                closeRoutine = StartCoroutine(SlotGameClose());
            }
        }
    }

    // 发送计时器
    private void SendTimer()
    {
        if (ongoing)
        {
            duration -= Time.deltaTime;
            // The batch is sent about one second after the first tap of a batch; number is reset
            // as it is sent, so taps made before the reply go in the next batch.
            if (duration <= 0 && number > 0)
            {
                ongoing = false;
                InitDuration();
                if (number != 0)
                {
                    user_slot += number * multiple;
                    _requst.Send(number, multiple, user_slot);
                    number = 0;
                }
            }
        }
    }

    // 进行中
    public void SlotUnderway()
    {
        if (!ongoing)
        {
            ongoing = true;
        }
        number++;
        // Every tap refills the bar, so a round ends only after 15 seconds with no taps.
        InitTimeLine();
    }

    // 切换倍数
    public void SwitchMultiple(int multiple)
    {
        if (number != 0)
        {
            user_slot += number * this.multiple;
            _requst.Send(number, this.multiple, user_slot);
            number = 0;
        }
        this.multiple = multiple;
        ShowConsume();
    }

    // 关闭一场摇奖比赛
    IEnumerator SlotGameClose()
    {
        InitMulPos(false, iTime);
        // Waits the 0.3 s of the return tween so the options finish moving before slotObj is
        // hidden.
        yield return waitTime;
        SlotObjStatus(false);
        RoomManager.Instance().roomUI.ShowGameHint();
    }

    // 立刻结束
    public void GameEndImmediately()
    {
        StopClose();
        // Taps still counted in number are cleared without being sent.
        number = 0;
        runSlot = false;
        ongoing = false;
        SlotObjStatus(false);
    }

    void StopClose()
    {
        if (closeRoutine != null)
        {
            StopCoroutine(closeRoutine);
            closeRoutine = null;
        }
    }
}
