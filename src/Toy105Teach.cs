/*
 * Runs the new-user tutorial overlay: ShowTeach turns on the overlay with the touch and first-draw
 * hints, and GameTeach swaps those for the touch-finished hint. Both do nothing unless the
 * player's game_config.new_user is above zero. InitTeach hides the overlay and every hint.
 */
using UnityEngine;
using UnityEngine.UI;

public class Toy105Teach : MonoBehaviour {

    public GameObject join_touch;

    public GameObject join_drawFull;

    public GameObject join_firstDraw;

    public GameObject join_touchFinish;

    /// <summary>
    /// Toggles this component's own object, which is the parent of the hints; a hint switched on
    /// while it is inactive stays hidden.
    /// </summary>
    public void STATUS(bool open)
    {
        gameObject.SetActive(open);
    }

    public void FIRSTDRAW_STATUS(bool open)

    {
        join_firstDraw.SetActive(open);

    }



    public void TOUCH_STATUS(bool open)

    {

        join_touch.SetActive(open);

    }



    public void TOUCHFINISH_STATUS(bool open)

    {
        join_touchFinish.SetActive(open);

    }



    public void DRAWFULL_STATUS(bool open)

    {

        join_drawFull.SetActive(open);

    }

    public void ShowTeach()
    {
        if (DorteviaResultInfo.Instance().playerInfo.game_config.new_user > 0)
        {
            STATUS(true);
            
            TOUCH_STATUS(true);
            FIRSTDRAW_STATUS(true);
        }
    }
    
    public void GameTeach()
    {
        if (DorteviaResultInfo.Instance().playerInfo.game_config.new_user > 0)
        {
            TOUCH_STATUS(false);
            FIRSTDRAW_STATUS(false);

            TOUCHFINISH_STATUS(true);

        }
    }

    /// <summary>
    /// Unlike the other steps, this does not check new_user and does not switch the overlay on.
    /// </summary>
    public void MiracleShow()
    {
        DRAWFULL_STATUS(true);
    }
    
    public void InitTeach()
    {
        STATUS(false);
        TOUCH_STATUS(false);
        DRAWFULL_STATUS(false);
        FIRSTDRAW_STATUS(false);
        TOUCHFINISH_STATUS(false);
    }

}
