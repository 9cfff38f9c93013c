using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One game record row: when, which broadcaster, the stake, the magic stones won or lost and the
/// result.
/// </summary>
public class UI_Gamedata : MonoBehaviour
{
    public Text mTime;
    public Text mName;
    public Text mBet;
    public Text mWin;
    public Text mVictory;

    public void SetData(List<Record_game> list, int index)
    {
        mTime.text = list[index].created;
        mName.text = list[index].name;
        mBet.text = Tool.toPointMiriade((long)list[index].player_bet);
        mWin.text = Tool.toPointMiriade((long)list[index].win_wealth);
        switch (list[index].victory)
        {
            case "Win":
                mVictory.text = "赢";
                break;
            case "Lose":
                mVictory.text = "输";
                break;
            case "Draw":
                mVictory.text = "和";
                break;
            default:
                mVictory.text = list[index].victory;
                break;
        }
    }
}
