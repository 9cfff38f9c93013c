/*
 * Runs the card-table screen for a round between the user side and the dealer side. It moves card
 * objects between a pool parent, a staging parent and one group per side, animates deals and draws
 * with iTween, and keeps both point displays in step with Card.Instance. gameAction dispatches on
 * RoomModel.STATUS. PLAYER_TURN goes through gameBegin, initGameStart and InitToy105 into the
 * showStartProcess coroutine, which deals or restores the cards and then starts the user's
 * countdown; BROADCASTER_TURN goes to endPlayerDrawCard, which hands the countdown to the dealer.
 * FixedUpdate drains the countdown bars while the turn flags are set, so the per-step rates must
 * be computed before a flag is turned on. Card lookup depends on card object names matching
 * Tool.numberMapping output, and on CardsInit returning every card to the pool first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pomelo.DotNetClient;

/// <summary>
/// Expects an AudioSource on the same GameObject; Awake caches it as the draw sound.
/// </summary>
public class Toy105UI : MonoBehaviour
{
    [Space(10)]
    [Header("--介绍--")]
    public GameObject luckyCard;                                  //触发特效的卡片
    /// <summary>
    /// Shown by specialCardsEff for a type 1 user card while miracle_times is above zero, then
    /// hidden by CloseMiracleCard after 5 s.
    /// </summary>
    public GameObject miracleCard;                                //触发特效的卡片
    public GameObject snakeManCard;

    [Space(10)]
    [Header("--查看界面--")]
    public Button viewButton;                                    //查看按钮
    public Button viewUIExit;
    /// <summary>
    /// Its children are named by card value, and each holds a Text counter that ViewInit sets to 2
    /// and ViewShow counts down.
    /// </summary>
    public Transform viewUI;                                     //展示UI
    public Transform viewInitPoint;                              //初始 
    public Transform viewShowpoint;

    #region 修改回合相关，与声音相关
    [Space(10)]
    [Header("--回合相关--")]
    public Image[] timeImage;                                   //用于显示图标剩余时间的进度条,第一个是闲家，第二个是主播 
    /// <summary>
    /// OpenStage shows index 0 for WHO.PLAYER and index 1 for any other value.
    /// </summary>
    public Sprite[] stageSprite;                                //回合图片
    public GameObject timeEff;                                  //时钟转动特效
    /// <summary>
    /// Turned on when the user has finished drawing or got a special card, and off again in
    /// InitToy105 and when the dealer's turn starts.
    /// </summary>
    public GameObject btnUserShade;                             //停牌、要牌按钮变暗
    public GameObject stageGameObject;                           //回合图片显示
    public Transform playerHead;                                 //闲家头像
    public Transform dealerHead;                                 //主播头像

    /// <summary>
    /// While true, Turn drains timeImage[0] and spins timeEff. It is set only through IsPlayer.
    /// </summary>
    private bool playerTurn;
    private bool dealerTurn;                                        //回合标志

    /// <summary>
    /// Per-physics-step decrements: the two elapse times are fractions of a full bar, and
    /// effect_elapseTime is degrees of rotation.
    /// </summary>
    private float dealer_elapseTime;
    private float player_elapseTime;                                //每秒流逝时间
    private float effect_elapseTime;
    #endregion
    #region 点数放大效果相关
    [Space(10)]
    [Header("--卡牌点数相关--")]
    public DigitalScollCtrl playerPower;
    public Text dealerPowerText;
    /// <summary>
    /// Shown briefly during PlayerDrawCard and tweened toward the point display, then sent back to
    /// powerEffInitPos.
    /// </summary>
    public GameObject powerEff;                                    //点数特效对象
    public Transform powerEffInitPos;                                   //点数特效起始位置
    #endregion
    #region 特殊卡牌发光相关
    [Space(10)]
    [Header("--奇迹幸运星相关:0 正常 1 奇迹 2 幸运星--")]
    public GameObject user_luck_big;                              //玩家幸运星
    public GameObject dealer_luck_big;                            //主播幸运星
    public GameObject user_miracle_big;                           //玩家奇异果
    public GameObject dealer_miracle_big;                         //主播奇异果
    #endregion
    #region 主播特权相关
    [Space(10)]
    [Header("--特权相关--")]
    public Toy105Skill skill;
    #endregion

    #region GM与新手教学
    [Space(10)]
    [Header("--GM与新手教学--")]
    public GameObject gmBtn;
    public GameObject gmUI;
    [HideInInspector]
    public bool showTimeOut = false;
    public Toy105Teach gameTeach;
    #endregion
    #region 观战相关
    [Space(10)]
    [Header("--完成抽卡--")]
    public GameObject drawCard;
    /// <summary>
    /// The sprite animation that runs during a draw. SetCardAnim sets its speed, and SetCardSprite
    /// sets the frame it stops on.
    /// </summary>
    public UGUISpriteAnimation cardAnim;
    public GameObject btnUserFinish;
    [Space(10)]
    [Header("--观战相关--")]

    public Text watch_dealerName;
    public Text watch_playerName;
    public GameObject watch_vs;
    public Image watch_playerHead;
    #endregion
    #region 全局相关

    [Space(10)]
    [Header("--全局相关--")]
    private AudioSource cardAudio;

    /// <summary>
    /// GameRank fills these slots in order from game_rank, so game_rank must not be longer than
    /// this array.
    /// </summary>
    public Toy105PointRank[] pointRank;
    public RoomModel.Game_rank[] game_rank;

    #endregion

    #region 竖版
    [Space(10)]
    [Header("竖版")]
    public Transform playerCardGroup;
    public Transform dealerCardGroup;
    public Transform pCardShowPoint;
    public Transform dCardShowPoint;
    public Transform allCardsGroup;
    public Transform drawCardGroup;


    /// <summary>
    /// The full set of card transforms. CardsInit resets every entry, and FindCard scans them only
    /// to log where a card it could not find is parented.
    /// </summary>
    public List<Transform> CardS;

    #endregion


    /// <summary>
    /// Resting scale of both head transforms; HeadZoom's growth formula starts from the same 0.65.
    /// </summary>
    private Vector3 initScale = new Vector3(0.65f, 0.65f, 1.0f);

    /// <summary>
    /// Scratch vector that HeadZoom writes before each scaled tween.
    /// </summary>
    Vector3 changeScale = new Vector3();
    /// <summary>
    /// iTween arguments filled once in Start: two full turns about Y in 0.2 s, linear. Calling
    /// Start's Add lines again would throw on the duplicate keys.
    /// </summary>
    public Hashtable argsFinish = new Hashtable();
    #region 继承

    void Awake()
    {
        cardAudio = transform.GetComponent<AudioSource>();
    }
    // Use this for initialization
    void Start()
    {
        argsFinish.Add("rotation", new Vector3(0, 720, 0));
        argsFinish.Add("time", 0.2);
        //设置缓动效果
        argsFinish.Add("easeType", iTween.EaseType.linear);
    }

    void FixedUpdate()
    {
        // Turn runs at the fixed timestep, which is why the elapse rates are multiplied by
        // Time.fixedDeltaTime.
        Turn();
    }


    //游戏的开始
    public void STATUS(bool open)
    {
        this.gameObject.SetActive(open);
    }

    // Before all needed is to init.
    public void InitToy105()
    {
        ViewInit();
        CardsInit();
        CloseStage();
        InitSpecialEffect();
        gameTeach.InitTeach();
        skill.INIT_TEXT();
        skill.INIT_EFFECT();
        skill.SET_STATUS(true);
        // Both turn flags are cleared, so no countdown drains until a turn explicitly starts.
        IsPlayer(false);
        IsDealer(false);
        powerEff.SetActive(false);
        btnUserShade.SetActive(false);
        btnUserFinish.SetActive(true);
        RoomManager.Instance().bottomPourCtrl.drawShade.SetActive(false);
        watch_vs.SetActive(false);
        watch_dealerName.gameObject.SetActive(false);
        watch_playerName.gameObject.SetActive(false);
        luckyCard.SetActive(false);
        miracleCard.SetActive(false);
        snakeManCard.SetActive(false);
        //正常情况下为0
        dealerPowerText.text = 0.ToString();
        playerPower.Roll(0.ToString());
    }
    #endregion



    //将本轮回合中的牌归还到牌的父对象下
    public void ClearCardGroup()
    {
        // CardsInit first returns every card to the pool. Only the dealer's values are then pulled
        // back into dealerCardGroup, while the user's cards stay in the pool and the user's point
        // resets to 0.
        CardsInit();
        // The loop is bounded by broadcaster_value.platform.Length, while getBOValue supplies each
        // value.
        for (int i = 0; i < Card.Instance.broadcaster_value.platform.Length; i++)
        {
            GameObject card = FindCard(Card.Instance.getBOValue(i));
            if (card)
            {
                Debug.Log("返还给主播卡牌" + card + "   " + Card.Instance.getBOValue(i));
                card.transform.SetParent(dealerCardGroup);
                // Keeps the card's local x and y but zeroes local z, so the card lies flat in the
                // group's plane.
                card.transform.localPosition = new Vector3(card.transform.localPosition.x, card.transform.localPosition.y, 0);
                card.transform.rotation = Quaternion.identity;
            }
            else
            {
                Debug.Log("未找到值为" + Card.Instance.getBOValue(i) + " 的卡牌");
            }
        }
        playerPower.Roll(0.ToString());
    }
    /// <summary>
    /// Puts every card back under allCardsGroup at its position, unit scale, turned -180° about Y.
    /// The deal tweens rotate cards back to zero from here.
    /// </summary>
    private void CardsInit()
    {
        for (int i = 0; i < CardS.Count; i++)
        {
            CardS[i].SetParent(allCardsGroup);
            CardS[i].localScale = Vector3.one;
            CardS[i].rotation = Quaternion.Euler(0, -180, 0);
            CardS[i].position = allCardsGroup.position;
        }
    }
  
    /// <summary>
    /// Reparents the card to this object and starts move and scale tweens, plus an optional rotate
    /// to identity, all lasting `time`. Callers remove the leftover iTween component once the wait
    /// has passed.
    /// </summary>
    private void CardMove(GameObject card, Vector3 position, float time, iTween.EaseType moveType,Vector3 scale,bool isRotate)
    {
        card.transform.SetParent(transform);
        if (isRotate)
            iTween.RotateTo(card, iTween.Hash("rotation", Vector3.zero, "easetype", iTween.EaseType.easeOutCubic, "time", time));
        iTween.MoveTo(card, iTween.Hash("position", position, "easetype", moveType, "time",
          time));
        iTween.ScaleTo(card, iTween.Hash("scale", scale, "easetype", iTween.EaseType.linear, "time",
           time));
    }
    private void SyncUserPointText()
    {
        playerPower.Roll(Card.Instance.getPDValue().ToString());
    }
    private void SyncDealerPointText()
    {
        dealerPowerText.text = Card.Instance.getBDValue().ToString();
    }
    //发牌增加动画
    public IEnumerator StartDeal(int pPower, int dPower)
    {
        CardsInit();
        yield return new WaitForSeconds(0.1f);
        GameObject pCard = FindCard(pPower);
        GameObject dCard = FindCard(dPower);
        if (pCard != null && dCard != null)
        {
            yield return new WaitForSeconds(0.1f);
            CardMove(pCard, pCardShowPoint.position, 0.5f, iTween.EaseType.easeInBack, new Vector3(2f, 2f, 2f), true);
            CardMove(dCard, dCardShowPoint.position, 0.5f, iTween.EaseType.easeInBack, new Vector3(2f, 2f, 2f), true);
            // This 1 s wait covers the 0.5 s fly-in plus about half a second with both cards held
            // at the show points.
            yield return new WaitForSeconds(1f);

            CardMove(pCard, playerCardGroup.position, 0.3f, iTween.EaseType.linear, Vector3.one, false);
            CardMove(dCard, dealerCardGroup.position, 0.3f, iTween.EaseType.linear, Vector3.one, false);
            Tool.FadeCloseMenu(pCard, 0.3f, 0);
            Tool.FadeCloseMenu(dCard, 0.3f, 0);

            yield return new WaitForSeconds(0.5f);
            // Removes the card's iTween component before it is reparented into its group.
            DestroyImmediate(pCard.GetComponent<iTween>());
            DestroyImmediate(dCard.GetComponent<iTween>());
            pCard.transform.SetParent(playerCardGroup);
            dCard.transform.SetParent(dealerCardGroup);
            Tool.FadeOpenMenu(pCard, 0.3f, 1);
            Tool.FadeOpenMenu(dCard, 0.3f, 1);
            SyncUserPointText();
            SyncDealerPointText();
        }
        else
        {
            Debug.Log("cardP___num____" + pPower + "________未找到");
            Debug.Log("cardP___num____" + dPower + "________未找到");
        }
        yield break;
    }
    /// <summary>
    /// Maps the number to a card name and looks only at the direct children of allCardsGroup. A
    /// match is moved to drawCardGroup at once, so the same value is not found again in the pool. A
    /// card that is already elsewhere always yields null, which is why callers run CardsInit first.
    /// </summary>
    GameObject FindCard(int num)
    {
        //查找牌  先从所有牌组查找，若未找到，从现有父级查找       
        string cardValue = Tool.numberMapping(num);
        Transform t = allCardsGroup.Find(cardValue);
        if (t != null)
        {
            t.SetParent(drawCardGroup);
            return t.gameObject;
        }
        //检测该卡的当前父级
        for (int i = 0; i < CardS.Count; i++)
        {
            // Logs only when the named card sits outside both side groups, for example still in
            // drawCardGroup or under this object mid-animation.
            if (CardS[i].name == cardValue && CardS[i].parent != dealerCardGroup && CardS[i].parent != playerCardGroup)
            {
                Debug.Log("未找到->" + num + "  对应名字的卡牌父级为：" + CardS[i].parent.name);
                break;
            }
        }
        return null;
    }
    public void PlayerDraw(int index)
    {
        StartCoroutine(PlayerDrawCard(index));
    }

    /// <summary>
    /// User draw sequence: draw animation at 20 fps, 0.5 s, draw sound, animation paused at 5 fps
    /// on the drawn card's sprite, and the card flown to the show point at 3x. After 0.7 s the
    /// point effect appears, and 0.5 s later it flies to the point display while the card fades.
    /// After 0.5 s more the card drops to unit scale in playerCardGroup, the points sync and the
    /// animation resumes.
    /// </summary>
    IEnumerator PlayerDrawCard(int index)
    {
        GameObject card = FindCard(index);
        Debug.Log("查找值为  " + index + "  的卡牌");
        Debug.Log("卡牌  " + card + "  已找到");
        if (card == null) yield break;
        Debug.Log("对卡牌进行动画处理");
        // Fast 20 fps cycling while the card is being drawn.
        SetCardAnim(true, 20, true);

        yield return new WaitForSeconds(0.5f);
        card.transform.SetParent(transform);
        if (LocalSave.acceptMusicStatus())
        {
            // Stopping before Play restarts the clip from its start when draws come close
            // together.
            cardAudio.Stop();
            cardAudio.Play();
        }
        // Paused at 5 fps so that the sprite set on the next line stays on screen.
        SetCardAnim(true, 5, false);
        SetCardSprite(index);
        CardMove(card, pCardShowPoint.position, 0.5f, iTween.EaseType.easeInBack, new Vector3(3, 3, 3), true);
        yield return new WaitForSeconds(0.7f);
        powerEff.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(powerEff, playerPower.transform.position, 0.4f);
        Tool.FadeCloseMenu(card, 0.3f, 0);
        yield return new WaitForSeconds(0.5f);
        DestroyImmediate(card.GetComponent<iTween>());
        powerEff.SetActive(false);
        // Moves the effect back to its start so the next draw launches it from the same place.
        powerEff.transform.position = powerEffInitPos.position;
        card.transform.localScale = Vector3.one;
        card.transform.SetParent(playerCardGroup);
        Tool.FadeOpenMenu(card, 0.3f, 1);
        if (LocalSave.acceptMusicStatus())
        {
            cardAudio.Stop();
        }
        SyncUserPointText();
        SetCardAnim(true, 5, true);
    }
    public void DealerDraw(int index)
    {
        // Unity cannot start a coroutine on an inactive GameObject, so a dealer draw that arrives
        // while the table is hidden is skipped.
        if (gameObject.activeSelf)
        {
            StartCoroutine(DealerDrawCard(index));
        }
    }
    /// <summary>
    /// Dealer draw: a random 0.1–0.2 s delay, the card snapped face-on, a 0.3 s move into
    /// dealerCardGroup at unit scale while fading, then a 0.4 s wait before reparenting, fading in
    /// and syncing the dealer's point. There is no enlarged show step.
    /// </summary>
    IEnumerator DealerDrawCard(int index)
    {
        GameObject card = FindCard(index);
        Debug.Log("查找值为  " + index + "  的卡牌");
        if (card == null)
        {
            Debug.Log("卡牌为空");
            yield break;
        }
        Debug.Log("卡牌  " + card + "  已找到");
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
        card.transform.SetParent(transform);
        card.transform.rotation = Quaternion.Euler(Vector3.zero);
        CardMove(card, dealerCardGroup.position, 0.3f, iTween.EaseType.linear, Vector3.one, false);
        Tool.FadeCloseMenu(card, 0.3f, 0);
        yield return new WaitForSeconds(0.4f);
        DestroyImmediate(card.GetComponent<iTween>());
        card.transform.SetParent(dealerCardGroup);
        Tool.FadeOpenMenu(card, 0.2f, 1);

        SyncDealerPointText();
    }
    public void OpenStage(WHO who)
    {
        if (who == WHO.PLAYER)
        {
            stageGameObject.GetComponent<Image>().sprite = stageSprite[0];
        }
        else
        {
            stageGameObject.GetComponent<Image>().sprite = stageSprite[1];
        }
        stageGameObject.SetActive(true);
        // Invoke resolves CloseStage by its string name, so renaming that method would leave the
        // banner on screen.
        Invoke("CloseStage", 1f);
    }
    void CloseStage()
    {
        stageGameObject.SetActive(false);
    }
    /// <summary>
    /// Scales a head by point total. Points 11 up to the limit grow linearly from 0.65: 15 gives
    /// 5*0.0318+0.65 = 0.809, and 21 gives about 1.0. Points of 10 or less, or above the limit,
    /// tween back to initScale. The default point of 10 therefore means a plain reset.
    /// </summary>
    public void HeadZoom(Round round, int point = 10)
    {
        switch (round)
        {
            // Snaps both heads to resting size and hides the user's buttons and the clock effect,
            // with no tween.
            case Round.READY:
                {
                    playerHead.localScale = initScale;
                    dealerHead.localScale = initScale;
                    btnUserShade.SetActive(false);
                    btnUserFinish.SetActive(false);
                    timeEff.SetActive(false);
                }
                break;
            case Round.USER:
                {
                    //魔性的一箭 must 变阔
                    int limit;
                    // With bottomPourCtrl.useSkill equal to 4, the user's limit rises to 22, and
                    // 22 then scales to 12*0.0318+0.65 ≈ 1.03. The dealer's limit stays 21.
                    if (RoomManager.Instance().bottomPourCtrl.useSkill == 4)
                    {
                        limit = 22;
                    }
                    else {
                        limit = 21;
                    }
                    if (point <= 10 || point > limit)
                        iTween.ScaleTo(playerHead.gameObject, iTween.Hash("scale", initScale, "easetype", iTween.EaseType.linear, "time",
                            0.2f));
                    else
                    {
                        float amountChange = (point - 10) * 0.0318f + 0.65f;
                        changeScale.Set(amountChange, amountChange, 1f);
                        // The user's head grows with easeInOutBack over 0.3 s, whereas the
                        // dealer's grows linearly over 0.2 s.
                        iTween.ScaleTo(playerHead.gameObject, iTween.Hash("scale", changeScale, "easetype", iTween.EaseType.easeInOutBack, "time", 0.3f));
                    }
                }
                break;
            case Round.DEALER:
                {
                    if (point <= 10 || point > 21)
                        iTween.ScaleTo(dealerHead.gameObject, iTween.Hash("scale", initScale, "easetype", iTween.EaseType.linear, "time",
                            0.2f));
                    else
                    {
                        float amountChange = (point - 10) * 0.0318f + 0.65f;
                        changeScale.Set(amountChange, amountChange, 1f);
                        iTween.ScaleTo(dealerHead.gameObject, iTween.Hash("scale", changeScale, "easetype", iTween.EaseType.linear, "time",
                            0.2f));
                    }
                }
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Maps the room status to the matching entry step; statuses not listed here do nothing.
    /// </summary>
    public virtual void gameAction()
    {
        switch (RoomModel.STATUS)
        {
            case SCENESTATUS.INIT:
                {
                    //显示直播页面
                    RoomManager.Instance().roomUI.ShowLiveUI();
                }
                break;
            case SCENESTATUS.BETTING:
                Debug.Log("下注动作");
                GameStepsCtrl.getGameStepsCtrl().BetStart(SHOW_BET.INSIDE);
                break;
            case SCENESTATUS.PLAYER_TURN:
                gameBegin();
                break;
            case SCENESTATUS.BROADCASTER_TURN:
                endPlayerDrawCard();
                break;
        }
    }



    //下注条上的动作
    public void gameBegin()
    {
        // The step timer is stopped before the betting check. Without a confirmed bet, the live
        // view and a hint are shown instead of the table.
        GameStepsCtrl.getGameStepsCtrl().StopTimeCoroutine();
        if (RoomManager.Instance().confirmBetting())
        {
            RoomManager.Instance().betUI.STATUS(false);
            initGameStart();
        }
        else
        {
            RoomManager.Instance().roomUI.ShowLiveUI();
            RoomManager.Instance().roomUI.ShowGameHint();
        }

    }

    //开始游戏
    public void initGameStart()
    {
        //gm拥有者
        if (ProfileInfo.Instance().player.type > 1)
        {
            // GM controls appear only for a profile type above 1.
            gmBtn.SetActive(true);
        }
        else
        {
            gmBtn.SetActive(false);
        }

        InitToy105();
        ShowHint.Instance.reStart();
        RoomManager.Instance().roomUI.ShowToyUI();
        // The opening coroutine starts by name and only during PLAYER_TURN. A call from
        // endPlayerDrawCard, which runs in BROADCASTER_TURN, only resets the table.
        if (RoomModel.STATUS == SCENESTATUS.PLAYER_TURN)
        {
            StartCoroutine("showStartProcess");
        }
    }

    /// <summary>
    /// Re-entry restores the cards in place; otherwise the first value of each side is dealt, after
    /// a 1.5 s name and versus display for watchers. Next come the stage banner, the tip and the
    /// button states, then a 1 s wait before the countdown rates are set and playerTurn is turned
    /// on.
    /// </summary>
    public virtual IEnumerator showStartProcess()
    {        
        //是否重入
        if (GameStepsCtrl.getGameStepsCtrl().reEntry)
        {
            RstoreTheCard();           
        }//发牌后准备切换屏幕
        else
        {     
            if (LocalSave.IsWatch)
            {
                watch_dealerName.gameObject.SetActive(true);
                watch_playerName.gameObject.SetActive(true);
                watch_vs.SetActive(true);

                // Watchers have the finish step applied automatically, which shades and hides the
                // user's controls.
                ClickFinishBtn();
                yield return new WaitForSeconds(1.5f);
                
            }
            // Yielding on the nested coroutine holds this sequence until the deal animation
            // completes.
            yield return StartCoroutine(StartDeal(Card.Instance.getPOValue(0), Card.Instance.getBOValue(0)));
        }  

        OpenStage(WHO.PLAYER);
        //提示牌紧张，请闲家抓牌
        ShowHint.Instance.showTips(2);

        if (LocalSave.IsWatch)
        {
            skill.SET_STATUS(true);
            drawCard.SetActive(false);
            btnUserFinish.SetActive(false);
        }
        else {

            SetCardAnim(true, 5, true);

            //新开发的桌子
            if(managerConnect.LiveRoomType=="new")
            {
                drawCard.SetActive(false);
                btnUserFinish.SetActive(false);
            }
            else
            {
                drawCard.SetActive(true);
                btnUserFinish.SetActive(true);
                // On re-entry, a finish value of 1 keeps the controls hidden, in the same way that
                // ReceiveFinish treats 1.
                if (ProfileInfo.Instance().player.finish == 1 && GameStepsCtrl.getGameStepsCtrl().reEntry)
                {
                    drawCard.SetActive(false);
                    btnUserFinish.SetActive(false);
                    skill.SET_STATUS(true);
                }
                else
                {
                    drawCard.SetActive(true);
                    btnUserFinish.SetActive(true);
                    skill.SET_STATUS(false, Card.Instance.skills);
                }
            }            
        }       

        timeEff.SetActive(true);
        yield return new WaitForSeconds(1f);
        // The rates are computed before IsPlayer(true), so the first FixedUpdate already drains at
        // the current playerTime.
        PlayerElapse();
        EffectElapse();
        this.IsPlayer(true);
        BarrageCtr.instance.MonkeyPointBarrage();
    }

    public void IsPlayer(bool turn)
    {
        playerTurn = turn;
    }

    public void IsDealer(bool turn)
    {
        dealerTurn = turn;
    }

    public void PlayerElapse()
    {
        //计算每秒时间流失比例        
        player_elapseTime = (1f / GameStepsCtrl.getGameStepsCtrl().playerTime) * Time.fixedDeltaTime;
    }
    public void EffectElapse()
    {
        //计算每秒时间流失比例
        effect_elapseTime = 360f / GameStepsCtrl.getGameStepsCtrl().playerTime * Time.fixedDeltaTime;
    }
    private void DealerElapse()
    {
        //计算每秒时间流失比例
        dealer_elapseTime = (1f / GameStepsCtrl.getGameStepsCtrl().dealerTime) * Time.fixedDeltaTime;        
    }
    /// <summary>
    /// Image.fillAmount is clamped to 0..1, so draining stops at empty without the turn flags being
    /// cleared here. The clock effect stops rotating once the user bar reaches 0.
    /// </summary>
    private void Turn()
    {
        if (playerTurn)
        {
            timeImage[0].fillAmount -= player_elapseTime;

            if (timeImage[0].fillAmount > 0.0f)
            {
                // Orbits the effect around the bar's centre; the negative angle about +Z turns it
                // clockwise.
                timeEff.transform.RotateAround(timeImage[0].transform.position, Vector3.forward, -effect_elapseTime);
            }
        }
        if (dealerTurn)
        {
            timeImage[1].fillAmount -= dealer_elapseTime;
        }
    }
    /// <summary>
    /// The defaults show the draw animation, playing at 5 fps.
    /// </summary>
    public void SetCardAnim(bool active = true, float fps = 5, bool isPlaying = true)
    {
        cardAnim.gameObject.SetActive(active);
        cardAnim.FPS = fps;
        cardAnim.IsPlaying = isPlaying;
    }
    /// <summary>
    /// 改变卡片
    /// </summary>
    /// <param name="value"></param>
    private void SetCardSprite(int value)
    {
        //改为改变纸牌名称
        string cardName = Tool.numberMapping(value);
        for (int i = 0; i < cardAnim.SpriteFrames.Count; i++)
        {
            if (cardAnim.SpriteFrames[i].name == cardName)
            {
                cardAnim.ImageSource.sprite = cardAnim.SpriteFrames[i];
                break;
            }
        }
    }
    #region 查看点数时需要的函数
    //点击查看按钮
    public void ViewShow()
    {
        ViewInit();
        // Both buttons stay disabled until the slide-in tween's oncomplete re-enables the exit
        // button.
        viewButton.interactable = false;
        viewUIExit.interactable = false;
        //修改显示牌
        for (int i = 0; i < Card.Instance.getPCCount(); i++)
        {
            Transform t = viewUI.Find(Card.Instance.getPOValue(i).ToString());
            if (t != null)
            {
                if (int.Parse(t.GetComponentInChildren<Text>().text) == 2)
                {
                    t.GetComponentInChildren<Text>().text = 1.ToString();
                }
                else
                {
                    t.GetComponentInChildren<Text>().text = 0.ToString();
                }
            }
        }
        for (int i = 0; i < Card.Instance.getBCCount(); i++)
        {
            Transform t = viewUI.Find(Card.Instance.getBOValue(i).ToString());
            if (t != null)
            {
                if (int.Parse(t.GetComponentInChildren<Text>().text) == 2)
                {
                    t.GetComponentInChildren<Text>().text = 1.ToString();
                }
                else
                {
                    t.GetComponentInChildren<Text>().text = 0.ToString();
                }
            }
        }

        iTween.MoveTo(viewUI.gameObject, iTween.Hash("position", viewShowpoint.position, "time", 0.3f, "oncomplete", "ShowViewExitButton",
                    "oncompletetarget", gameObject));
    }
    public void ViewExit()
    {
        // Slides the panel back; the oncomplete callback re-enables the view button.
        iTween.MoveTo(viewUI.gameObject, iTween.Hash("position", viewInitPoint.position, "time", 0.3f, "oncomplete", "ShowViewBotton",
          "oncompletetarget", gameObject));
    }
    public void ViewInit()
    {
        // Snaps the panel off screen and sets every counter back to 2, so repeated ViewShow calls
        // count from a fresh state.
        viewUI.position = viewInitPoint.position;
        viewButton.interactable = true;
        viewUIExit.interactable = true;
        for (int i = 0; i < viewUI.childCount; i++)
        {
            if (viewUI.GetChild(i).GetComponentInChildren<Text>())
            {
                viewUI.GetChild(i).GetComponentInChildren<Text>().text = 2.ToString();
            }
        }
    }
    /// <summary>
    /// Called by iTween through its oncomplete name string, so the misspelled name must match the
    /// string in ViewExit.
    /// </summary>
    void ShowViewBotton()
    {
        viewButton.interactable = true;
    }
    /// <summary>
    /// Called by name from the ViewShow tween's oncomplete.
    /// </summary>
    void ShowViewExitButton()
    {
        viewUIExit.interactable = true;
    }
    void CloseSnakeManCard()
    {
        snakeManCard.SetActive(false);
    }
    /// <summary>
    /// Called by name through Invoke from specialCardsEff.
    /// </summary>
    void CloseLuckyCard()
    {
        luckyCard.SetActive(false);
    }
    void CloseMiracleCard()
    {
        miracleCard.SetActive(false);
    }
    #endregion

    #region 玩家的操作  开始与完成抽卡
    //接受到是否已办完的消息
    public void ReceiveFinish(int finish)
    {
        if (finish == 1)
        {
            btnUserShade.SetActive(true);
            btnUserFinish.SetActive(false);
            skill.SET_STATUS(true);
            drawCard.SetActive(false);
            gameTeach.STATUS(false);
            ShowHint.Instance.ClickFinish();
        }
    }
    //点击完成按钮
    public virtual void ClickFinishBtn()
    {
        if (DorteviaResultInfo.Instance().toy_type == TOY_TYPE.GROUP)
        {
            RoomManager.Instance().toy105UI.btnUserShade.SetActive(true);
            RoomManager.Instance().toy105UI.btnUserFinish.SetActive(false);
            RoomManager.Instance().toy105UI.skill.SET_STATUS(true);
            RoomManager.Instance().toy105UI.drawCard.SetActive(false);
            RoomManager.Instance().toy105UI.gameTeach.STATUS(false);
            ShowHint.Instance.ClickFinish();
        }
        else
        {
            btnUserShade.SetActive(true);
            btnUserFinish.SetActive(false);
            skill.SET_STATUS(true);
            drawCard.SetActive(false);
            if (!LocalSave.IsWatch)
            {
                gameTeach.STATUS(false);
                ShowHint.Instance.ClickFinish();
                if (managerConnect.LiveRoomType != "new")
                {
                    AuthRequest.Request(HttpConfig.room_DrawFinish, FinishCallBack);
                }
            }
        }
    }
    public void FinishCallBack(Message result)
    {

    }
    #endregion
    #region 玩家套牌动画完成
    /// <summary>
    /// Acts only with a confirmed bet. On re-entry the table is reset and the cards restored,
    /// because initGameStart does not deal during this status. The countdown then moves from the
    /// user to the dealer: the user bar is refilled, the clock effect is hidden and re-centred, and
    /// the dealer's rate is computed.
    /// </summary>
    public void endPlayerDrawCard()
    {
        if (RoomManager.Instance().confirmBetting())
        {
            if (GameStepsCtrl.getGameStepsCtrl().reEntry)
            {
                initGameStart();
                RstoreTheCard();
            }
            skill.SET_STATUS(true);
            drawCard.SetActive(false);
            btnUserShade.SetActive(false);
            btnUserFinish.SetActive(false);
            RoomManager.Instance().bottomPourCtrl.drawShade.SetActive(false);
            ShowHint.Instance.showTips(3);
            OpenStage(WHO.BROADCASTER);
            if (ProfileInfo.Instance().player.config.watch_game_new_user > 0 && LocalSave.IsWatch)
            {
                // A watcher's watch_game_new_user counter drops by one each dealer turn, never
                // below zero.
                ProfileInfo.Instance().player.config.watch_game_new_user--;
            }

            IsPlayer(false);
            timeImage[0].fillAmount = 1.0f;
            timeEff.SetActive(false);
            timeEff.transform.localPosition = new Vector3(0, 70, 0);
            IsDealer(true);
            DealerElapse();
        }
    }
    #endregion
    /// <summary>
    /// Type 0 does nothing. Type 1 shows the miracle glow and type 2 the lucky glow; other values
    /// do nothing. On the user side, the intro card appears only while the profile counter is above
    /// zero, consumes one count, closes after 5 s, and shades the user's buttons.
    /// </summary>
    public void specialCardsEff(int type, bool isUser)
    {
        if (type == 0)
        {
            return;
        }
        if (isUser)
        {
            if (type == 1)
            {
                user_miracle_big.SetActive(true);
                if (ProfileInfo.Instance().player.config.miracle_times > 0)
                {
                    miracleCard.SetActive(true);
                    ProfileInfo.Instance().player.config.miracle_times--;
                    Invoke("CloseMiracleCard", 5);
                }
                btnUserShade.SetActive(true);
            }
            else
            if (type == 2)
            {
                user_luck_big.SetActive(true);
                if (ProfileInfo.Instance().player.config.lucky_star_times > 0)
                {
                    luckyCard.SetActive(true);
                    ProfileInfo.Instance().player.config.lucky_star_times--;
                    Invoke("CloseLuckyCard", 5);
                }
                btnUserShade.SetActive(true);
            }
        }
        else
        {
            if (type == 1)
            {
                dealer_miracle_big.SetActive(true);
            }
            else if (type == 2)
            {
                dealer_luck_big.SetActive(true);
            }
        }
    }
    public void InitSpecialEffect()
    {
        user_luck_big.SetActive(false);
        dealer_luck_big.SetActive(false);
        user_miracle_big.SetActive(false);
        dealer_miracle_big.SetActive(false);
    }
    //重入时，将牌归还给父级
    public void RstoreTheCard()
    {
        CardsInit();
        for (int i = 0; i < Card.Instance.getPCCount(); i++)
        {
            GameObject card = FindCard(Card.Instance.getPOValue(i));
            Debug.Log("查找值为  " + Card.Instance.getPOValue(i) + "  的卡牌   i:" + i);
            if (card == null)
            {
                Debug.Log("卡牌未找到");
                return;
            }
            Debug.Log("卡牌  " + card + "  已找到");
            // Cards are placed face-on and flat (local z = 0) with no tween.
            card.transform.eulerAngles = Vector3.zero;
            card.transform.SetParent(playerCardGroup);
            card.transform.localPosition = new Vector3(card.transform.localPosition.x, card.transform.localPosition.y, 0);
        }
        SyncUserPointText();
        for (int i = 0; i < Card.Instance.getBCCount(); i++)
        {
            GameObject card = FindCard(Card.Instance.getBOValue(i));
            Debug.Log("查找值为  " + Card.Instance.getBOValue(i) + "  的卡牌   i:" + i);
            if (card == null)
            {
                Debug.Log("卡牌未找到");
                return;
            }
            Debug.Log("卡牌  " + card + "  已找到");
            card.transform.eulerAngles = Vector3.zero;
            card.transform.SetParent(dealerCardGroup);
            card.transform.localPosition = new Vector3(card.transform.localPosition.x, card.transform.localPosition.y, 0);
        }
        SyncDealerPointText();
    }

    public void WatchedDraw(int index)
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(WatchPlayerDrawCard(index));
        }
    }
    /// <summary>
    /// 观战闲家套牌动作
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    IEnumerator WatchPlayerDrawCard(int index)
    {
        GameObject card = FindCard(index);
        if (card == null)
            yield break;
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.3f));
        card.transform.SetParent(transform);
        card.transform.rotation = Quaternion.Euler(Vector3.zero);
        CardMove(card, playerCardGroup.position, 0.3f, iTween.EaseType.linear, Vector3.one, false);
        Tool.FadeCloseMenu(card, 0.3f, 0);
        yield return new WaitForSeconds(0.4f);
        DestroyImmediate(card.GetComponent<iTween>());
        card.transform.SetParent(playerCardGroup);
        Tool.FadeOpenMenu(card, 0.2f, 1);
        SyncUserPointText();
    }
    #region 游戏排名
    /// <summary>
    /// Example: 3 ranks and 5 slots set slots 0–2 and clear slots 3–4. More ranks than slots throws
    /// IndexOutOfRangeException.
    /// </summary>
    public virtual void GameRank()
    {
        for (int i = 0; i < game_rank.Length; i++)
        {
            pointRank[i].SetRank(game_rank[i]);
        }
        for (int i = game_rank.Length; i < pointRank.Length; i++)
        {
            pointRank[i].InitRank();
        }
    }

    /// <summary>
    /// Clears every rank slot, whatever the length of game_rank.
    /// </summary>
    public virtual void InitRank()
    {
        for (int i = 0; i < pointRank.Length; i++)
        {
            pointRank[i].InitRank();
        }
    }
    #endregion
}
