/*
 * Drives the group room's status tip. Top shows or hides the panel and activates at most one child
 * of UI, indexed in GAMESTATUS order, while the other public methods fill those children with
 * round, bonus, result, revive and prize data. Several of them call Top first, so SetSite switches
 * to the prepare view, the revive countdown to the lose view and EndMoney to the end view. The
 * revive countdown is a coroutine that ends by calling EndMoney, and StopReviveTime cancels it.
 * Awake starts a looping bob tween on sites and keeps its settings in animHas so AnimationEnd can
 * restart it.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class GroupRoomStatusTipUI : MonoBehaviour
{
    public enum GAMESTATUS
    {
        START,
        END,
        LOSE,
        PREPARE,
        WATCH,
        EMPTY
    };

    private enum RESULT
    {
        TIE,
        WIN,
        LOSE
    };

    public GameObject[] UI;
    [Space(20)]
    public Text bet_inning;
    public Text start_time;

    public Image[] rImage;
    public Sprite[] rSprite;
    public GameObject[] nums;
    public GameObject[] forks;



    [Space(20)]
    public Text end_money;
    public GameObject packet;

    [Space(20)]
    public Text revive_num;
    public Text revive_time;
    [Space(20)]
    public Text[] bonus;
    public Image[] redPackI;
    public Sprite[] redPackS;

    public Transform[] pos;
    public GameObject sites;
    public GameObject siteParent;
    private Hashtable animHas = new Hashtable();


    private WaitForSeconds rTime = new WaitForSeconds(1);

    private void Awake()
    {

        animHas.Add("isLocal", true);
        animHas.Add("y", 20);
        animHas.Add("time", 0.4f);
        animHas.Add("loopType", "pingPong");
        iTween.MoveTo(sites, animHas);
    }

    #region 状态回调

    private void STATUS(bool status)
    {
        if (gameObject.activeSelf == status)
        {
            return;
        }
        gameObject.SetActive(status);
    }

    private void OpenOneUI(int index)
    {
        for (int i = 0; i < UI.Length; i++)
        {
            if (i == index)
            {
                UI[i].SetActive(true);
            } else
            {
                if (UI[i].activeSelf)
                {
                    UI[i].SetActive(false);
                }
            }
        }
    }

    public void Top(GAMESTATUS status)
    {
        switch (status)
        {
            case GAMESTATUS.START:
                STATUS(true);
                OpenOneUI(0);
                ShowHint.Instance.reStart();
                break;
            case GAMESTATUS.END:
                STATUS(true);
                OpenOneUI(1);
                break;
            case GAMESTATUS.LOSE:
                STATUS(true);
                OpenOneUI(2);
                break;
            case GAMESTATUS.PREPARE:
                STATUS(true);
                OpenOneUI(3);
                break;
            case GAMESTATUS.WATCH:
                STATUS(true);
                OpenOneUI(4);
                ShowHint.Instance.reStart();
                break;
            // EMPTY lands here: the whole panel is hidden, and OpenOneUI(5) opens a sixth child if
            // UI has one; otherwise it closes every child.
            default:
                STATUS(false);
                OpenOneUI(5);
                ShowHint.Instance.reStart();
                break;
        }
    }

    public void AnimationEnd()
    {
        iTween.MoveTo(sites, animHas);
    }

    public void SetSite(int round)
    {
        Top(GAMESTATUS.PREPARE);
        // The loop starts at 1, so round must be from 1 to pos.Length - 1 for siteParent to move
        // to pos[round - 1]; any other round leaves it in place. Round 2 moves it to pos[1].
        for (int i = 1; i < pos.Length; i++)
        {
            if(i == round)
            iTween.MoveTo(siteParent, iTween.Hash("position", pos[i-1].localPosition, "islocal", true, "time",1f));
        }
        // Hides the parents of the first five bonus labels, so bonus needs at least five entries.
        for (int i = 0; i < 5; i++) {
            bonus[i].transform.parent.gameObject.SetActive(false);
        }
        RedPackage(round);
    }
    public void BonusText(int[] bonus) {
        if (bonus == null) {
            return;
        }
        // Writes one label per amount, so the array must not be longer than the bonus labels;
        // labels past its end keep their old text.
        for (int i = 0; i < bonus.Length; i++) {
            this.bonus[i].text = "¥" + Tool.toPointMiriade(bonus[i], false);
        }
    }
    public void RedPackage(int round) {
        for (int i = 0; i < redPackI.Length; i++) {
            // Packets before the current round get redPackS[1] and the rest get redPackS[0]; for
            // round 3, packets 0 and 1 get redPackS[1].
            if (i < round-1) {
                redPackI[i].sprite = redPackS[1];
            } else {
                redPackI[i].sprite = redPackS[0];
            }
        }
    }

    public void ShowWarning(int[] result)
    {
        if (result == null || result.Length == 0)
        {
            for (int i = 0; i < rImage.Length; i++)
            {
                rImage[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < nums.Length; i++)
            {
                nums[i].SetActive(true);
            }
            return;
        }
        // MIN is the smaller of the result count and the image count. With 5 images and 3 results,
        // images 0 to 2 show results and their nums hide, while images 3 and 4 hide and their nums
        // show. nums needs at least as many entries as rImage.
        int MIN;
        if (result.Length > rImage.Length)
        {
            MIN = rImage.Length;
        } else
        {
            MIN = result.Length;
        }
        for (int i = 0; i < MIN; i++)
        {
            if (!rImage[i].gameObject.activeSelf)
            {
                // Only the image at the last shown slot gets the scale-in animation, and only when
                // it has just become visible.
                if (i == MIN - 1)
                {
                    iTween.ScaleFrom(rImage[i].gameObject, iTween.Hash("scale", new Vector3(3, 3, 3), "time", 0.7f, "easetype", iTween.EaseType.easeInBack));
                }
                rImage[i].gameObject.SetActive(true);
            }
            // -1 maps to rSprite[2]; any other value is used directly as an index into rSprite.
            if (result[i] == -1)
            {
                rImage[i].sprite = rSprite[2];
            } else
            {
                rImage[i].sprite = rSprite[result[i]];
            }
            nums[i].SetActive(false);
        }
        for (int i = MIN; i < rImage.Length; i++)
        {
            if (rImage[i].gameObject.activeSelf)
            {
                rImage[i].gameObject.SetActive(false);
            }
            nums[i].SetActive(true);
        }
    }

    public void BetInning(int inning)
    {
        bet_inning.text = "第" + inning + "轮";
    }

    public void BetTime(string time)
    {
        start_time.text = time;
    }

    private void ReviveNum(int num)
    {
        revive_num.text = "x " + num;
    }

    private void ReviveTime(int time)
    {
        revive_time.text = "复活 " + time + "s";
    }


    public IEnumerator ReviveTime(int num, int money)
    {
        Top(GAMESTATUS.LOSE);
        ReviveNum(num);
        // Counts from 10 down to 0, showing eleven values one second apart, then shows the prize
        // through EndMoney.
        int time = 10;
        revive_time.text = string.Empty;
        while (time >= 0)
        {
            ReviveTime(time);
            time--;
            yield return rTime;
        }
        EndMoney(money);
    }

    public void StartReviveTime(int num, int money)
    {
        StartCoroutine(ReviveTime(num, money));
    }

    public void StopReviveTime()
    {
        // Stops every coroutine on this component, which ends a running countdown before it
        // reaches EndMoney.
        StopAllCoroutines();
    }

    public void EndMoney(int money)
    {
        Top(GAMESTATUS.END);
        // Zero or negative amounts show a fixed message in place of an amount.
        if (money <= 0)
        {
            end_money.text = "感谢参与";
        } else
        {
            end_money.text = "¥ " + money;
        }
        iTween.ScaleFrom(packet, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 0.5f), "time", 0.3f, "easetype", iTween.EaseType.easeInBack));
    }

    #endregion
    public void ShowRedPackage() {

    }
}
