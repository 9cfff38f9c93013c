using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A toast: shows its text and destroys itself after 2 seconds, which lets TipUtilty show the next.
/// </summary>
public class Tip : MonoBehaviour
{
    public Text text;

    public void OpenTipsShort(string str)
    {
        text.text = str;
        gameObject.SetActive(true);
        Invoke("Close", 2f);
    }

    void Close()
    {
        Destroy(gameObject);
    }
}
