/*
 * Drives the skill panel and its effect hints: SET_STATUS shows or hides the four skill buttons
 * from a Skills record, the *_STATUS methods toggle the matching effect hints, and
 * USE_BREAK/USE_SKILL play the effects when a skill is used. The max_power label is shared state:
 * USE_BREAK hides it and turns it cyan, SHOW_TEXT brings it back three seconds later as "22", and
 * INIT_TEXT restores "21" in white.
 */
using UnityEngine;
using UnityEngine.UI;


public class Toy105Skill : MonoBehaviour {


    //技能面板
    public Text max_power;
    public GameObject doubleS;
    public GameObject surrenderS;
    public GameObject switchS;
    public GameObject breakS;


    //加成提示
    public GameObject doubleE;
    public GameObject surrenderE;
    public GameObject switchE;
    public GameObject breakE;

    /// <summary>
    /// Only a status of exactly 1 shows the object; 0, 2 or any other value hides it. A missing
    /// reference is reported through AuthRequest and changes nothing.
    /// </summary>
    private void SKILL_STATUS(int status, GameObject skill) {

        if (skill == null) {

			AuthRequest.Instance.errorHandle ("SKILL_STATUS", "skill is null");
            return;
        }

        if (status == 1) {
            skill.SetActive(true);

        } else {
            skill.SetActive(false);
        }
    }

    /// <summary>
    /// Calling with init true, or with no Skills record, hides all four buttons whatever the record
    /// holds.
    /// </summary>
    public void SET_STATUS(bool init, Skills skills = null)
    {
        if (init == true || skills == null)

        {

            SKILL_STATUS(0, doubleS);
            SKILL_STATUS(0, surrenderS);
            SKILL_STATUS(0, switchS);
            SKILL_STATUS(0, breakS);
            return;
        }

        SKILL_STATUS(skills.doubled, doubleS);
        SKILL_STATUS(skills.surrender, surrenderS);
        SKILL_STATUS(skills.switched, switchS);
        SKILL_STATUS(skills.breaked, breakS);

    }



    public void INIT_EFFECT()

    {
        DOUBLEE_STATUS(false);

        SURRENDERE_STATUS(false);

        SWITCHE_STATUS(false);

        BREAKE_STATUS(false);

    }



    public void BREAKE_STATUS (bool open)

    {
        breakE.SetActive(open);

    }



    public void DOUBLEE_STATUS (bool open)

    {
        doubleE.SetActive (open);

    }



    public void SURRENDERE_STATUS (bool open)

    {
        surrenderE.SetActive (open);

    }



    public void SWITCHE_STATUS (bool open)

    {
        switchE.SetActive (open);

    }



    /// <summary>
    /// Stores 4 as the used skill on the bottom pour controller, shows the break hint and hides the
    /// label. The skill buttons are hidden right away, while the label returns only when SHOW_TEXT
    /// runs.
    /// </summary>
    public void USE_BREAK()

    {
        RoomManager.Instance().bottomPourCtrl.useSkill = 4;

        BREAKE_STATUS (true);

        max_power.color = Color.cyan;
        max_power.gameObject.SetActive(false);

        // Invoke finds the method by its name string, so renaming SHOW_TEXT stops the label from
        // coming back, with no compile error.
        Invoke("SHOW_TEXT",3);
        SET_STATUS (true);
    }



    private void SHOW_TEXT()
    {
        BREAKE_STATUS (false);
        max_power.text = "22";
        max_power.gameObject.SetActive(true);
    }

    public void INIT_TEXT()

    {
        max_power.text = "21";
        max_power.color = Color.white;
    }



    /// <summary>
    /// Only ids 2 and 3 do anything; any other id is ignored.
    /// </summary>
    public void USE_SKILL(int id)

    {
        if (id == 2)
        {
            // Turning the hint off and then on again makes Unity call OnDisable and then OnEnable
            // on it, so anything that starts on enable plays again even if the hint was already
            // showing.
            DOUBLEE_STATUS(false);
            DOUBLEE_STATUS(true);
        } 

        if (id == 3)

        {
            SURRENDERE_STATUS(false);
            SURRENDERE_STATUS(true);
        }
            
    }

}
