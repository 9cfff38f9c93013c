/*
 * Plays the deciding-score result. HeadBoom flies the two avatars from their start points into the
 * clash points, flashes an explosion and then resets them, while HeadZoom sizes each avatar by its
 * point total. Result shows the win panel with the player's points, wealth change and special
 * mark, and ResultRestart or CloseWin hide it again. headBoom[1] is the player's avatar and
 * headBoom[0] the broadcaster's, and both totals come from Card.Instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
/// <summary>
/// 决胜分胜负结果UI
/// </summary>
public class ResultUI : MonoBehaviour
{      
    public GameObject boomEff;
    public GameObject[] headBoom; 
    public Transform[] initPoint;
    public Transform[] boomPoint;
    public GameObject shengli;
    public GameObject winnerObj;
    public Text text_wealth;
    public Text text_point;
    public GameObject[] special;
    private Vector3 initScale = new Vector3(0.65f, 0.65f, 1);
    private Vector3 changeScale = new Vector3();
    /// <summary>
    /// A coroutine of about one second. The avatars are activated and sized, and one frame passes
    /// before the tweens start. The explosion appears 0.2 s into the 0.6 s move and stays 0.8 s,
    /// then everything is hidden and moved back.
    /// </summary>
    public IEnumerator HeadBoom()
    {
        headBoom[0].transform.position = initPoint[0].position;
        headBoom[1].transform.position = initPoint[1].position;
        headBoom[0].SetActive(true);
        headBoom[1].SetActive(true);
        HeadZoom(true, Card.Instance.getPDValue());
        HeadZoom(false, Card.Instance.getBDValue());
        yield return null;
        iTween.MoveTo(headBoom[0], iTween.Hash("position", boomPoint[0].position, "easetype", iTween.EaseType.easeInExpo, "time", 0.6f));
        iTween.MoveTo(headBoom[1], iTween.Hash("position", boomPoint[1].position, "easetype", iTween.EaseType.easeInExpo, "time", 0.6f));
        yield return new WaitForSeconds(0.2f);
        boomEff.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        boomEff.SetActive(false);
        headBoom[0].SetActive(false);
        headBoom[1].SetActive(false);
        headBoom[0].transform.position = initPoint[0].position;
        headBoom[1].transform.position = initPoint[1].position;
    }

    /// <summary>
    ///  决胜分头像放大
    /// </summary>
    /// <param name="player">玩家/主播</param>
    /// <param name="point">点数</param>
    public void HeadZoom(bool player,int point)
    {
        if(player)
        {
            int bust;
            // With skill 4 the player can reach 22 without counting as bust, while the
            // broadcaster's limit stays 21.
            if(RoomManager.Instance().bottomPourCtrl.useSkill == 4)
            {
                bust = 22;
            }
            else
            {
                bust = 21;
            }
            if (point > 10 && point <= bust)
            {
                // Scale grows by 0.0318 per point above 10 from a base of 0.65. Example: 15 gives
                // 0.809, 21 gives 0.9998 and 22 with skill 4 gives 1.0316. A total of 10 or less,
                // or a bust total, keeps 0.65.
                float x = (point - 10) * 0.0318f + 0.65f;
                changeScale.Set(x, x, 1);
                headBoom[1].transform.localScale = changeScale;
            }
            else
            {
                headBoom[1].transform.localScale = initScale;
            }
        }
        else
        {
            if(point > 10 && point <= 21)
            {
                float x = (point - 10) * 0.0318f + 0.65f;
                changeScale.Set(x, x, 1);
                headBoom[0].transform.localScale = changeScale;
            }
            else
            {
                headBoom[0].transform.localScale = initScale;
            }
        }
    }

    /// <summary>
    /// 决胜分显示胜负
    /// </summary>
    public void Result()
    {
        shengli.SetActive(true);
        Tool.FadeCloseMenu(winnerObj, 0.02f, 0f);
        Tool.FadeOpenMenu(winnerObj, 1.2f, 1f);      
        text_point.text = Card.Instance.getPDValue().ToString();
        // Wealth text is refreshed only when a self rank exists, and otherwise text_wealth keeps
        // its last value.
        if (GameStepsCtrl.getGameStepsCtrl().currSelfRank != null)
        {
            text_wealth.text = Tool.toPointMiriade((long)GameStepsCtrl.getGameStepsCtrl().currSelfRank.cost_wealth);
        }
        // special 1 shows special[0], 2 shows special[1] and 0 hides both, while other values
        // leave them unchanged.
        if (Card.Instance.player_value.special == 0)
        {
            special[0].SetActive(false);
            special[1].SetActive(false);
        }
        else if (Card.Instance.player_value.special == 1)
        {
            special[0].SetActive(true);
            special[1].SetActive(false);
        }
        else if (Card.Instance.player_value.special == 2)
        {
            special[0].SetActive(false);
            special[1].SetActive(true);
        }
    }

    public void ResultRestart()
    {
        shengli.SetActive(false);
        boomEff.SetActive(false);
        headBoom[0].SetActive(false);
        headBoom[1].SetActive(false);
        headBoom[0].transform.position = initPoint[0].position;
        headBoom[1].transform.position = initPoint[1].position;

    }
    public void STATUS(bool status)
    {
        gameObject.SetActive(status);
    }
    public void CloseWin()
    {
        shengli.SetActive(false);
    }
}
