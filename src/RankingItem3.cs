using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排名处理 铁腕3
/// </summary>
public class RankingItem3 : MonoBehaviour
{
    public Image[] images;
    public Text userName;
    public Text userPower;
    public Text userWinMFS;
    public Text userUsedSkill;
    public GameObject[] LuckStar;
    public GameObject[] Miracle;
    public TextureNumber userRN;

    public void ShowInfor(RoomModel.Player_rank rii, Transform parent)
    {
        userName.text = rii.username;
        userPower.text = rii.player_value.value.ToString();
        userWinMFS.text = Tool.toPointMiriade((long)rii.cost_wealth);

        if (rii.skill != 0)
        {
            userUsedSkill.text = "(" + Tool.skillName(rii.skill) + ")";
        }
        else
        {
            userUsedSkill.text = string.Empty;
        }

        // Ranks 1–3 use medal images and skip the number. Icons are only ever activated, so a
        // reused row can keep an old medal.
        if (rii.rank == 1)
        {
            images[0].gameObject.SetActive(true);
        }
        else if (rii.rank == 2)
        {
            images[1].gameObject.SetActive(true);
        }
        else if (rii.rank == 3)
        {
            images[2].gameObject.SetActive(true);
        }
        else
        {
            userRN.setValue(rii.rank);
        }

        // A special value other than 0, 1 or 2 leaves the icons unchanged.
        if (rii.player_value.special == 0)
        {
            LuckStar[0].SetActive(false);
            LuckStar[1].SetActive(false);
            Miracle[0].SetActive(false);
            Miracle[1].SetActive(false);
        }
        else if (rii.player_value.special == 1)
        {
            LuckStar[0].SetActive(false);
            LuckStar[1].SetActive(false);
            Miracle[0].SetActive(true);
            Miracle[1].SetActive(true);
        }
        else if (rii.player_value.special == 2)
        {
            LuckStar[0].SetActive(true);
            LuckStar[1].SetActive(true);
            Miracle[0].SetActive(false);
            Miracle[1].SetActive(false);
        }
        // The row is reparented last, after all content is set.
        transform.SetParent(parent);
    }

    /// <summary>
    /// The team variant shows damage points and award instead of hand value and winnings, and
    /// always hides the special icons.
    /// </summary>
    public void ShowGroupInfor(RoomModel.Player_rank rii, Transform parent)
    {
        userName.text = rii.username;
        userPower.text = rii.player_point.ToString();
        userWinMFS.text = Tool.toPointMiriade((long)rii.cost_award);
        userUsedSkill.text = string.Empty;

        if (rii.rank == 1)
        {
            images[0].gameObject.SetActive(true);
        }
        else if (rii.rank == 2)
        {
            images[1].gameObject.SetActive(true);
        }
        else if (rii.rank == 3)
        {
            images[2].gameObject.SetActive(true);
        }
        else
        {
            userRN.setValue(rii.rank);
        }
        LuckStar[0].SetActive(false);
        LuckStar[1].SetActive(false);
        Miracle[0].SetActive(false);
        Miracle[1].SetActive(false);
        transform.SetParent(parent);
    }


}
