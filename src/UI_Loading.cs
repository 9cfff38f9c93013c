/*
 * Shows a loading panel through a static instance set in Awake. CloseLoading destroys the object
 * instead of hiding it, so it cannot be reopened.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Loading : MonoBehaviour {

    bool isInit;
    public static UI_Loading instance;
    void Awake()
    {
        instance = this;
    }

    public void OpenLoading()
    {
        ShowLoading();
    }

    void ShowLoading()
    {
        // Returns without showing anything until Awake has stored an instance.
        if (instance == null)
        {
            return;
        }
        Debug.Log("弹框显示");
        gameObject.SetActive(true);
    }

    public void CloseLoading()
    {
        if (gameObject!=null)
        {
            Destroy(gameObject);
        }
    }
}
