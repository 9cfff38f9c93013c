/*
 * Drives the gold game screen. MatchGame asks the server for a group match, registers a rank-event
 * handler the first time a match reply parses, and after a random delay swaps the matching
 * indicator for the match panel. Each rank event goes through SidDown, which hands the raw JSON to
 * DorteviaResultInfo and then redraws the seats from its gameRankList in ShowSeat. Leaving the
 * view asks RoomManager to leave and reopens the home page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Pomelo.DotNetClient;
using UnityEngine;
using UnityEngine.UI;

public class GoldGameView : AnimateView
{
     public Text mTicket;

    public Text mTime;

    public Text mHp;

    public Text m_GameTime;
    public Text m_GameHp;


    [SerializeField] LayoutElement layoutElementPrefab;
    [SerializeField] Transform parent;

    [SerializeField] ScrollSnap snap;

    List<GameObject> lists=new List<GameObject>();

    int count;
    //玩家数据列表
    public List<GameObject> playerList;
    public GameObject m_Matching;
    public GameObject m_Match;

    static Action onCreateBroadcaster;
    static Action onSitDown;
    bool seatsListening;

    public override void OnEnter(UIFrame.BaseContext context)
    {
        base.OnEnter(context);
        HomeManager.instance.PageChange(false);
    }

    public override void OnPause(UIFrame.BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(UIFrame.BaseContext context)
    {
        base.OnResume(context);
    }

    public override void OnExit(UIFrame.BaseContext context)
    {
        base.OnExit(context);

        RoomManager.Instance().playerRequestLeave();
        HomeManager.instance.OpenHomePage();

      Debug.Log("离开奖金赛");
    }


    void CreatBroadcaster()
    {

        Debug.Log("刷新");

		// The new item is created under parent first, then its LayoutElement is handed to snap so
		// the scroll snap tracks it.
		GameObject go =Instantiate(layoutElementPrefab, parent).gameObject;
        snap.PushLayoutElement(go.GetComponent<LayoutElement>());
    }

    void InitPlayerSeat()
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            playerList[i].SetActive(false);
        }

    }

    void ShowOwnerInfo()
    {
        playerList[0].GetComponent<UI_GoldGamePlayerdata>().Setdata(0);
        playerList[1].GetComponent<UI_GoldGamePlayerdata>().Setdata(1);
    }

    public void SidDown(string str)
    {
        // Rank events that arrive while this view is hidden are dropped; the seats are redrawn
        // only by the next event that arrives while it is active.
        if (!gameObject.activeSelf)
        {
            return;
        }
        
        DorteviaResultInfo.Instance().GameRankData(str, delegate
        {
            ShowSeat();   
        });
    }

    //刷新玩家座位
    void ShowSeat()
    {
        Debug.Log("ShowSeat"+DorteviaResultInfo.Instance().gameRankList.Count);
        Debug.Log("       "+playerList.Count);
        for (int i = 0; i < playerList.Count; i++)
        {
            playerList[i].SetActive(false);
        }
        // With exactly five entries, seats 0–4 are filled and nothing else is shown. With any
        // other count n, seats 0 to n-1 are filled and seat n is also shown with Setdata(true).
        // For example, 3 entries fill seats 0–2 and give seat 3 Setdata(true), so playerList needs
        // more than n items.
        if (DorteviaResultInfo.Instance().gameRankList.Count==5)
        {
            for (int i = 0; i < DorteviaResultInfo.Instance().gameRankList.Count; i++)
            {
                playerList[i].SetActive(true);
                playerList[i].GetComponent<UI_GoldGamePlayerdata>().Setdata(i, DorteviaResultInfo.Instance().gameRankList);
            }
        }
        else
        {
            for (int i = 0; i < DorteviaResultInfo.Instance().gameRankList.Count; i++)
            {
                playerList[i].SetActive(true);
                playerList[i].GetComponent<UI_GoldGamePlayerdata>().Setdata(i, DorteviaResultInfo.Instance().gameRankList);
            }
            playerList[DorteviaResultInfo.Instance().gameRankList.Count].SetActive(true);
            playerList[DorteviaResultInfo.Instance().gameRankList.Count].GetComponent<UI_GoldGamePlayerdata>().Setdata(true);
        }
    }

    //匹配游戏
    public void MatchGame()
    {
        m_Matching.SetActive(true);
        m_Match.SetActive(false);
        HttpControl.instance.requestGroupMatch(delegate (Message msg)
        {
            try
            {
                // A parse failure jumps to the catch, which passes the raw reply to errorHandle;
                // the handler is then not registered and EnterRoom does not start.
                JsonData data = JsonMapper.ToObject(msg.rawString);
                // The seats' handler is registered once: each registration adds one.
                if (!seatsListening)
                {
                    seatsListening = true;
                    AuthRequest.On("GroupGameRankEvent", delegate (Message m) { SidDown(m.rawString); });
                }
                StartCoroutine(EnterRoom());
            }
            catch (Exception e)
            {
                AuthRequest.Instance.errorHandle("MatchGame", msg.rawString, e);
            }
        });

    }

    IEnumerator EnterRoom()
    {
        // The integer Range excludes its maximum, so the wait is 5 to 9 whole seconds.
        int waitSeconds = UnityEngine.Random.Range(5, 10);
        Debug.Log(waitSeconds);
        yield return new WaitForSeconds(waitSeconds);
        m_Matching.SetActive(false);
        m_Match.SetActive(true);
        HomeManager.instance.PageChange(false);
    }

    //分享
    public void Share()
    {
		HttpControl.instance.GoldGameInvite(delegate
        {
            // The shared link is url_Invite with "&uid=" and the player's uid appended;
            // broadcasterHead is passed as the image.
            HttpControl.Instance.OnShareClick(0, "噜噜VR——开启全新团战版本,美女主播任你征服", "我准备征服这个主播,赢取现金奖励,快来加入我的团队吧!", DorteviaResultInfo.Instance().broadcasterHead, DorteviaResultInfo.Instance().url_Invite + "&uid="+DorteviaResultInfo.Instance().playerInfo.uid);
        }, delegate
        {
           
        });


    }
}
