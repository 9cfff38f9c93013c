/*
 * Fills one leaderboard row from a RoomModel.Player_rank and then moves it under the given parent.
 * ShowInfor serves the normal round and shows the card value, wealth, skill and special marks.
 * ShowGroupInfor serves the group battle and shows points and award with no skill or special
 * marks. RankingUI3 calls them on freshly instantiated rows, so they only switch medal images on
 * and never off.
 */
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

    public void ShowInfor(RoomModel.Player_rank playerRank, Transform parent)
    {
        userName.text = playerRank.username;
        userPower.text = playerRank.player_value.value.ToString();
        userWinMFS.text = Tool.toPointMiriade((long)playerRank.cost_wealth);

        if (playerRank.skill != 0)
        {
            userUsedSkill.text = "(" + Tool.skillName(playerRank.skill) + ")";
        }
        else
        {
            userUsedSkill.text = string.Empty;
        }

        // Ranks 1 to 3 light the matching medal image, so rank 2 lights images[1]. Any other rank,
        // including 0 or a negative value, is drawn as a number by userRN.
        if (playerRank.rank == 1)
        {
            images[0].gameObject.SetActive(true);
        }
        else if (playerRank.rank == 2)
        {
            images[1].gameObject.SetActive(true);
        }
        else if (playerRank.rank == 3)
        {
            images[2].gameObject.SetActive(true);
        }
        else
        {
            userRN.setValue(playerRank.rank);
        }

        // special 1 lights both Miracle objects, 2 lights both LuckStar objects and 0 hides all
        // four. Any other value leaves them as the prefab had them.
        if (playerRank.player_value.special == 0)
        {
            LuckStar[0].SetActive(false);
            LuckStar[1].SetActive(false);
            Miracle[0].SetActive(false);
            Miracle[1].SetActive(false);
        }
        else if (playerRank.player_value.special == 1)
        {
            LuckStar[0].SetActive(false);
            LuckStar[1].SetActive(false);
            Miracle[0].SetActive(true);
            Miracle[1].SetActive(true);
        }
        else if (playerRank.player_value.special == 2)
        {
            LuckStar[0].SetActive(true);
            LuckStar[1].SetActive(true);
            Miracle[0].SetActive(false);
            Miracle[1].SetActive(false);
        }
        transform.SetParent(parent);
    }

    public void ShowGroupInfor(RoomModel.Player_rank playerRank, Transform parent)
    {
        userName.text = playerRank.username;
        userPower.text = playerRank.player_point.ToString();
        userWinMFS.text = Tool.toPointMiriade((long)playerRank.cost_award);
        userUsedSkill.text = string.Empty;

        if (playerRank.rank == 1)
        {
            images[0].gameObject.SetActive(true);
        }
        else if (playerRank.rank == 2)
        {
            images[1].gameObject.SetActive(true);
        }
        else if (playerRank.rank == 3)
        {
            images[2].gameObject.SetActive(true);
        }
        else
        {
            userRN.setValue(playerRank.rank);
        }
        // Group rows never carry special marks, so all four are hidden whatever the data says.
        LuckStar[0].SetActive(false);
        LuckStar[1].SetActive(false);
        Miracle[0].SetActive(false);
        Miracle[1].SetActive(false);
        transform.SetParent(parent);
    }


}
