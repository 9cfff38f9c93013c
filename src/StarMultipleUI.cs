/*
 * Shows a list of multipliers one at a time with a rolling number, a tier effect and a row of one
 * to three icons. Show starts LineUp only if the object is active. For each positive value, LineUp
 * clears the effects and sets the rolling text. Half a second later it matches the value against
 * MultipleList to pick the tier: the first six entries use Stars, then three each for Golds,
 * Grails and Crowns. The roll plays half a second after the tier appears, and Close hides the
 * effects three seconds after the latest value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StarMultipleUI : MonoBehaviour {

    public enum MULTIPLELEVEL { LOW=2, MIDDLE=3, HIGH=4, VERYHIGH=5};

    public GameObject[] Stars;
    public GameObject[] Golds;
    public GameObject[] Grails;
    public GameObject[] Crowns;

    public GameObject[] Effects;

    public Text[] multipleTexts;
    public UGUITextAnimation multipleRoll;

    /// <summary>
    /// Fifteen known multipliers in ascending order; a value's index here picks its tier and how
    /// many icons light up.
    /// </summary>
    float[] MultipleList = new float[] { 0.3f,0.5f,0.8f,2f,5f,8f,10f,30f,60f,80f,100f,200f,300f,500f,1000f };

    Vector3 initSc = new Vector3(3,3,3);
    Vector3 endSc = new Vector3(1.5f,1.5f,1.5f);
    private WaitForSeconds waitTime = new WaitForSeconds(0.5f);

    public void Close()
    {
        // Effects.Length matches no index, so every effect is turned off.
        EffectsActive(Effects.Length);
    }
    void EffectsActive(int index)
    {
        for (int i = 0; i < Effects.Length; i++)
        {
            if (i == index) {
                Effects[i].SetActive(true);
            }
            else
            {
                Effects[i].SetActive(false);
            }
        }
        
    }
	
    void ShowEffects(double multiple)
    {
        for (int i = 0; i < MultipleList.Length; i++)
        {
            // Values match within 0.01, so 0.5 matches index 1; a value not in the list changes
            // nothing on screen.
            if (Mathf.Abs((float)multiple - MultipleList[i]) < 0.01f)
            {
                // i/3 below 2 means i is 0 to 5; each later branch covers the next three indexes,
                // up to 14.
                if ((float)i / 3 < 2)
                {
                    int level = i;
                    // Indexes 0 to 2 all show one star, and indexes 3 to 5 show one to three: i =
                    // 4 gives 4 % 3 + 1 = 2 stars.
                    if (i < 3)
                    {
                        level = 0;
                    }
                    for (int j = 0; j < Stars.Length; j++)
                    {
                        if (j < ((level) % 3) + 1)
                        {
                            Stars[j].SetActive(true);
                        }
                        else
                        {
                            Stars[j].SetActive(false);
                        }
                    }
                    EffectsActive(0);

                    ShowMultiple(multiple, 0);
                }
                else if ((float)i / 3 < 3)
                {
                    for (int j = 0; j < Golds.Length; j++)
                    {
                        // Indexes 6 to 8 (10, 30, 60) light one to three golds: i = 7 gives 1 % 3
                        // + 1 = 2.
                        if (j < ((i - 6) % 3) + 1)
                        {
                            Golds[j].SetActive(true);
                        }
                        else
                        {
                            Golds[j].SetActive(false);
                        }
                    }
                    EffectsActive(1);
                    ShowMultiple(multiple, 1);
                }
                else if ((float)i / 3 < 4)
                {
                    for (int j = 0; j < Grails.Length; j++)
                    {
                        // Indexes 9 to 11 (80, 100, 200) light one to three grails.
                        if (j < ((i - 9) % 3) + 1)
                        {
                            Grails[j].SetActive(true);
                        }
                        else
                        {
                            Grails[j].SetActive(false);
                        }
                    }
                    EffectsActive(2);

                    ShowMultiple(multiple, 2);
                }
                else if ((float)i / 3 < 5)
                {
                    for (int j = 0; j < Crowns.Length; j++)
                    {
                        // Indexes 12 to 14 (300, 500, 1000) light one to three crowns.
                        if (j < ((i - 12) % 3) + 1)
                        {
                            Crowns[j].SetActive(true);
                        }
                        else
                        {
                            Crowns[j].SetActive(false);
                        }
                    }
                    EffectsActive(3);

                    ShowMultiple(multiple, 3);
                }

                // Only the first matching entry is used.
                break;
            }
        }
    }

    void ShowMultiple(double multiple)
    {
        // The roll is paused while its text changes; LineUp plays it again one second later, after
        // two half-second waits.
        multipleRoll.Pause();
        multipleRoll.TextSource.text = multiple.ToString();
    }
    void ShowMultiple(double multiple,int index)
    {
        // Each tier's label gets the 倍 suffix and pops from scale 3 down to 1.5 over 0.2 s.
        multipleTexts[index].text = multiple + "倍";
        multipleTexts[index].transform.localScale = initSc;
        iTween.ScaleTo(multipleTexts[index].gameObject, iTween.Hash("scale", endSc, "easetype", iTween.EaseType.easeInOutBack, "time", 0.2f));
    }

    public void Show(double[] multiple)
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(LineUp(multiple));
        }
    }

    IEnumerator LineUp(double[] multiple)
    {
        for (int i = 0; i < multiple.Length;i++ )
        {
            // Zero and negative values are skipped with no wait.
            if (multiple[i] > 0)
            {
                Close();
                ShowMultiple(multiple[i]);
                yield return waitTime;
                ShowEffects(multiple[i]);
                // Cancelling before Invoke leaves only one pending Close, so the effects stay for
                // three seconds after the latest value.
                CancelInvoke("Close");
                Invoke("Close", 3);
                yield return waitTime;
                multipleRoll.Play();
            }
        }
    }
}
