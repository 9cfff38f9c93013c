/*
 * Shows an integer as up to five digit images, one Image slot per decimal character, hiding the
 * slots past the last digit. Each character of the number's string form names the sprite to load.
 * setValue loads from "NumIcons/" every time and records the value; SetNumber loads from
 * "NumIcons/num/" and caches loaded sprites in nums. Both need list to hold at least five images,
 * and only the first five characters are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TextureNumber : MonoBehaviour {
	public int valueNumber;
	public List<Image> list = new List<Image>();
    private bool isHave = false;
    /// <summary>
    /// Cache for SetNumber, looked up by sprite asset name, so the assets must be named after their
    /// digit.
    /// </summary>
    List<Sprite> nums = new List<Sprite>();

    /// <summary>
    /// For v = 42 the string is "42": slot 0 gets "NumIcons/4", slot 1 "NumIcons/2", and slots 2 to
    /// 4 are hidden.
    /// </summary>
    public void setValue(int v) {
		
		string value = v.ToString ();
		valueNumber = v;
		int len = value.Length;
		for (int i = 0; i < 5; i++) {
			if(i<len){
				list [i].gameObject.SetActive (true);
				Sprite obj = new Sprite();
				obj = Resources.Load("NumIcons/"+value[i], obj.GetType()) as Sprite;
				list [i].sprite = obj;
			}else{
				list [i].gameObject.SetActive (false);
			}
		}
	}

    /// <summary>
    /// For value 307, slots 0 to 2 show "3", "0" and "7" and slots 3 and 4 are hidden; a digit is
    /// loaded only if no cached sprite has that name.
    /// </summary>
    public void SetNumber(int value) {
        int len = value.ToString().Length;
        for (int i = 0; i < 5; i++)
        {
            if (i < len)
            {
                list[i].gameObject.SetActive(true);
                if(nums.Count==0)
                {
                    nums.Add(Resources.Load<Sprite>("NumIcons/num/" + value.ToString()[i]));
                    list[i].sprite = nums[nums.Count - 1];
                }else
                {
                    // Reset for each digit, since the flag is a field shared across calls.
                    isHave = false;
                    for(int j=0;j<nums.Count;j++)
                    {
                        if(nums[j].name == value.ToString()[i].ToString())
                        {
                            isHave = true;
                            list[i].sprite = nums[j];
                        }
                    }
                    if(!isHave)
                    {
                        nums.Add(Resources.Load<Sprite>("NumIcons/num/" + value.ToString()[i]));
                        list[i].sprite = nums[nums.Count - 1];
                    }
                }
            }
            else
            {
                list[i].gameObject.SetActive(false);
            }
        }
    }

	// Use this for initialization
	void Start () {
	
	}
}
