/*
 * Shows a number string as a row of digit images: image i gets the sprite named after character i,
 * and images past the string's length are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderNum : MonoBehaviour {

    public Image[] num;
    public Sprite[] numbers;

	public void ShowNumber(string number)
    {
        int digitCount = number.Length;
        for (int i = 0; i < num.Length; i++)
        {
            if (i < digitCount)
            {
                num[i].gameObject.SetActive(true);
                num[i].sprite = FindSprite(number[i].ToString());
            }
            else
            {
                num[i].gameObject.SetActive(false);
            }
        }
    }

    public Sprite FindSprite(string number)
    {
        for (int i = 0; i < numbers.Length; i++)
        {
            if (numbers[i].name == number)
            {
                return numbers[i];
            }
        }
        // A character with no sprite of that name gives null, and ShowNumber assigns that null as
        // the image's sprite.
        return null;
    }
}
