/*
 * Keeps a lazily found singleton loading panel with a text label, a sphere background and a 3D
 * loading object. Callers toggle these objects and ask whether the 2D panel or the 3D object is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingManeger : MonoBehaviour {

    public Text text;
	public GameObject SphereBG;
	public GameObject Loading3D;
    float total;
    bool clickb;
    float delay=100f;
    /// <summary>
    /// Hides the panel in every case; the text is replaced only when b is true and a label is
    /// assigned.
    /// </summary>
    public void show(bool b, string s = "")
    {
        gameObject.SetActive(false);

        if (text != null)
        {
            if (b)
            {
                text.text = s;
            }
        }
    }
	public void closeSphereBG(bool status){
		Debug.Log ("---closeSphereBg");
		SphereBG.SetActive (status);
	}
    private static LoadingManeger instance = null;
    public static LoadingManeger Instance
    {
        get
        {
            if (instance == null)
            {
                // If Instance is read before Start, the panel is found by path under RoomManager;
                // Start later overwrites it with this component.
                instance = RoomManager.Instance().transform.Find("Canvas_overlay/NetLoadingManeger").GetComponent<LoadingManeger>();
                Debug.Log(instance);
            }
            return instance;
        }
    }
    public void click()
    {
        if (clickb == true)
        {
            total = 0;
            gameObject.SetActive(false);
            clickb = false;
        }
    }
    void Start()
    {
        instance = this;
    }
    // Update is called once per frame
    void Update()
    {
    }
	public bool get2DLoadingStatus(){
		return gameObject.activeSelf;
	}
	public bool get3DLoadingStatus(){
		return Loading3D.activeSelf;
	}
}
