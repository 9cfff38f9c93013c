/*
 * Spreads a number string over a row of digit scrollers: character i goes to slot i, and slots
 * past the string's length are hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class DigitalScollCtrl : MonoBehaviour {

    public List<DigitalScroll> slots;

    public void RandomRoll()
    {
        // Random.Range with int arguments excludes its upper bound, so the value is 1 to 99998,
        // which is one to five digits.
        int random = Random.Range(1, 99999);
        Roll(random.ToString());
    }

    public void Roll(string number)
    {
        int digitCount = number.Length;
        for (int i = 0; i < slots.Count; i++)
        {
            if (i < digitCount)
            {
                slots[i].gameObject.SetActive(true);
                slots[i].RollBegin(number[i].ToString());
            }
            else
            {
                slots[i].gameObject.SetActive(false);
            }
        }
        
    }
}
