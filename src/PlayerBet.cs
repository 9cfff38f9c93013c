/*
 * Shows incoming bet updates one at a time. UpdateBetInfo parses JSON into a BetInfo and queues
 * it. Update starts BetInfoHandle while the queue is non-empty and no chip animation is running.
 * In watch mode the handler passes watched data and totals to the room's bet UI. Otherwise it
 * fills the top-three labels and takes a chip from the pool, then loads the bettor's head into it
 * and animates it from DownPos into the total-bet area before pooling it. InitPlayerBet clears
 * labels, queue and tracked chips.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Collections;
using UnityEngine.UI;
using SimpleJson;

public class PlayerBet : MonoBehaviour
{
    public Text allBet;
    public Text myBetText;
    public Text[] topThreeBet;
    public Text[] topThreeName;
    public GameObject DownPos;//initial position
    public GameObject topAllBet;
    /// <summary>
    /// True while a chip animation runs, blocking Update from starting the next handler.
    /// </summary>
    bool isDown = false;
    float waitTime = 0.2f;
    //目前并没有存储数据的需求，只是写了相关方法 做了简易逻辑 
    private List<GameObject> betInfoList = new List<GameObject>();
    Queue<RoomModel.BetInfo> betInfoQue = new Queue<RoomModel.BetInfo>();
    void Update()
    {
        // StartCoroutine runs the handler up to its first yield immediately, so in normal mode
        // isDown is already true before this frame's Update returns; watch-mode packets never set
        // it and are handled one per frame.
        if (betInfoQue.Count >0 && !isDown)
        {
            StartCoroutine("BetInfoHandle");
        }
    }
    public void UpdateBetInfo(string data)
    {
        // The text is parsed to JsonData and re-serialised before being mapped onto BetInfo.
        JsonData json = JsonMapper.ToObject(data);
        RoomModel.BetInfo betInfo = JsonMapper.ToObject<RoomModel.BetInfo>(json.ToJson());
        betInfoQue.Enqueue(betInfo);
    }

    IEnumerator BetInfoHandle()
    {
        RoomModel.BetInfo betInfo = betInfoQue.Dequeue();
        if (LocalSave.IsWatch)
        {
            Debug.Log("betInfo.watched_____" + betInfo.scene.watched + "   openWatch =" + RoomManager.Instance().betUI.openWatch);
            // Only a packet with watched player values arriving while openWatch is true triggers a
            // fetch; clearing openWatch keeps later packets from fetching again.
            if (betInfo.scene.watched != null
                && betInfo.scene.watched.player_value != null
                && RoomManager.Instance().betUI.openWatch)
            {
                RoomManager.Instance().betUI.openWatch = false;
                RoomManager.Instance().betUI.watcher = betInfo.scene.watched;
                RoomManager.Instance().betUI.GetBetsList();
            }
        }
        else//玩家下注信息
        {
            //界面下注更新
            for (int i = 0; i < 3; i++)
            {
                // With fewer than three ranked bets, the remaining labels keep their earlier text.
                if (i < betInfo.scene.bet_rank.Length)
                {
                    topThreeBet[i].text = betInfo.scene.bet_rank[i].player_bet.ToString();
                    topThreeName[i].text = betInfo.scene.bet_rank[i].username;
                }
            }
        }
 
        if (LocalSave.IsWatch)
        {
            RoomManager.Instance().betUI. Watch_SetAllBet(betInfo.scene.bet_watch);
        }
        else
        {
            isDown = true;
            //创建一个收筹币的图片
            GameObject chip = PoolManager.instance.creatObj("BetSendIn/", "UserSend", true);
            // Pooled chips may still carry an iTween from their last use; removing it keeps the
            // new tweens from competing with it.
            DestroyImmediate(chip.GetComponent<iTween>());
            chip.transform.SetParent(transform);
            chip.transform.Find("bg/text").GetComponent<Text>().text = Tool.toPointMiriade(betInfo.player.player_bet);
            UpdateAllBet(betInfo.scene.broadcaster_bet.ToString());
            //显示下注用户的头像
            yield return StartCoroutine(Tool.LoadLocalImage(betInfo.player.headimgurl, chip.transform.Find("head/mask/headimage").GetComponent<Image>()));
            betInfoList.Add(chip);

            yield return StartCoroutine(PlayerBetAnim(chip));
            isDown = false;
        }

    }

    /// <summary>
    /// The move to the total label takes 1.2s with a back-ease. Meanwhile the chip pulses to 1.3,
    /// shrinks to 0.85 and fades, and then the total label pops to 1.8 and back. The waits add up
    /// to 1.16s before the chip is pooled.
    /// </summary>
    IEnumerator PlayerBetAnim(GameObject playerBet)
    {
        playerBet.transform.position = DownPos.transform.position;
        playerBet.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        iTween.MoveTo(playerBet, iTween.Hash("position", topAllBet.transform.position, "easetype", iTween.EaseType.easeInOutBack, "time", 1.2f));
        iTween.ScaleTo(playerBet, new Vector3(1.28f, 1.28f, 1.28f), 0.01f);
        yield return new WaitForSeconds(0.01f);
        iTween.ScaleTo(playerBet, new Vector3(1.3f, 1.3f, 1.3f), 0.30f);
        yield return new WaitForSeconds(0.25f);
        iTween.ScaleTo(playerBet, new Vector3(0.85f, 0.85f, 0.85f), 0.5f);
        yield return new WaitForSeconds(0.3f);
        var comps = playerBet.GetComponentsInChildren<Component>();
        foreach (Component comp in comps)
        {
            // Every Graphic under the chip fades to zero over 0.2s, ignoring the time scale.
            if ((comp as Graphic) != null)
            {
                (comp as Graphic).CrossFadeAlpha(0f, 0.2f, true);
            }
        }
        yield return new WaitForSeconds(0.25f);
        iTween.ScaleTo(topAllBet, new Vector3(1.8f, 1.8f, 1.8f), 0.15f);
        yield return new WaitForSeconds(0.15f);
        iTween.ScaleTo(topAllBet, Vector3.one, 0.25f);

        yield return new WaitForSeconds(0.2f);
        PoolManager.instance.addObj2Pool(playerBet);
    }

    private void InitTop3()
    {
        for (int i = 0; i < 3; i++)
        {
            // Placeholder text for empty ranking slots.
            topThreeBet[i].text = "无";
            topThreeName[i].text = "-";
        }
    }

    public void UpdateMyBet(string bet)
    {
        myBetText.text = bet;
    }

    public void UpdateAllBet(string bet)
    {
        allBet.text = bet;
    }

    public void InitPlayerBet()
    {
        isDown = false;
        InitTop3();
        UpdateMyBet("0");
        UpdateAllBet("0");
        betInfoQue.Clear();
        // Entries that are null are skipped; each chip has its leftover tween removed before it
        // goes back to the pool.
        for (int i = betInfoList.Count - 1; i >= 0; i--)
        {
            if (betInfoList[i] != null)
            {
                DestroyImmediate(betInfoList[i].GetComponent<iTween>());
                PoolManager.instance.addObj2Pool(betInfoList[i]);
            }
        }
        betInfoList.Clear();
    }

}
