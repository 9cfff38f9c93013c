/*
 * Fetches lucky-gift stage data and turns the player's lucky total into a heart count, a progress
 * slider and a rolling stage number. GetLuckyAll sends the request, and SetLuckyAll acts as its
 * callback, copying the stage table before computing the display.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiveLucky : MonoBehaviour
{
    public Lucky_all[] lucky_all;
    public Text heartNumber;
    public Button lucky_btn;
    public Slider live_slider;
    public DigitalScollCtrl lucky_roll;
    public void LuckyBtn_Status(bool interactable)
    {
        lucky_btn.interactable = interactable;
    }
    public bool HasLuckyAll()
    {
        // True only for a loaded, non-empty table.
        if(lucky_all != null)
        {
            if(lucky_all.Length > 0)
            {
                return true;
            }
            return false;
        }

        return false;
    }
    public void GetLuckyAll()
    {
        HttpControl.Instance.GetLuckyGift(SetLuckyAll, null);
    }
    public void SetLuckyAll()
    {
        lucky_all = DorteviaResultInfo.Instance().rLuckyGiftModel.lucky_all;
        SetHeartStage();
    }
    private void SetHeartStage()
    {
        RoomModel.Player player = ProfileInfo.Instance().player;
        int heartNum = 0;
        double currentHeart = player.lucky;
        // Stages above the player's current stage are paid for in order from the remaining total,
        // one heart each. The first stage that can't be afforded sets the slider and stops.
        // Example: lucky 250, stage 0, three stages of 100 gives 150 and 50 left, then 50 < 100
        // sets the slider to 0.5, for 2 hearts.
        for (int i = 0; i < lucky_all.Length; i++)
        {
            if(player.lucky_stage < lucky_all[i].stage )
            {
                if(currentHeart - lucky_all[i].lucky >= 0)
                {
                    currentHeart = currentHeart - lucky_all[i].lucky;
                    heartNum++;
                }
                else
                {
                    SetLiveLucky(currentHeart, lucky_all[i].lucky);
                    break;
                }
            }
            // When the walk reaches the last entry without breaking, the leftover keeps buying
            // that last stage. For example, 450 against three 100 stages leaves 150, which buys
            // one more heart, giving 4 hearts and a slider of 0.5.
            if(i == lucky_all.Length-1)
            {
                while (currentHeart - lucky_all[i].lucky >= 0)
                {
                    currentHeart = currentHeart - lucky_all[i].lucky;
                    heartNum++;
                }
                SetLiveLucky(currentHeart, lucky_all[i].lucky);
            }
        }
        SetHeartNum(heartNum);
        SetLuckyRoll(player.lucky_stage.ToString());
    }
    private void SetHeartNum(int number)
    {
        heartNumber.text = "x" + number;
    }
    private void SetLuckyRoll(string stage)
    {
        lucky_roll.Roll(stage);
    }
    private void SetLiveLucky(double current, double full)
    {
        live_slider.value = (float)(current / full);
    }
}
