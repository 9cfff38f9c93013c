/*
 * Sets up the two red-packet buttons once at Start, based on the shared auditl value. When auditl
 * is 0, both buttons show sprite2 and have no click handlers. Otherwise, both show sprite1 and
 * open the activity through the title.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 红包气泡界面
/// </summary>
public class UI_ADPage : MonoBehaviour {
    public UI_Title title;
    public Button redPack1;
    public Button redPack2;
    public Sprite sprite1;
    public Sprite sprite2;
    // Use this for initialization
    void Start () {
        if (DorteviaResultInfo.Instance().auditl == 0)
        {
            redPack1.onClick.RemoveAllListeners();
            redPack2.onClick.RemoveAllListeners();
            redPack1.transform.GetComponent<Image>().sprite = sprite2;
            redPack2.transform.GetComponent<Image>().sprite = sprite2;
        }
        else
        {
            // Clearing first leaves each button with the single OpenActivity handler added here.
            redPack1.onClick.RemoveAllListeners();
            redPack2.onClick.RemoveAllListeners();
            redPack1.onClick.AddListener(delegate ()
            {
                title.OpenActivity();
            });
            redPack2.onClick.AddListener(delegate ()
            {
                title.OpenActivity();
            });
            redPack1.transform.GetComponent<Image>().sprite = sprite1;
            redPack2.transform.GetComponent<Image>().sprite = sprite1;
        }

    }

    // Update is called once per frame
    void Update () {
		
	}
}
