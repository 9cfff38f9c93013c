/*
 * Two toggles switch between a diamond panel and a magic panel. Each toggle shows its child
 * "ClickState" while on and "normorlState" while off. Init selects diamond whenever isInit is
 * false and refreshes the child states. It then gives each toggle one listener that refreshes the
 * states and shows or hides that toggle's panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class UI_ShopLabel : MonoBehaviour
{
    public Toggle diamond;
    public Toggle magic;

    public GameObject diamondPanel;
    public GameObject magicPanel;

    bool isInit = false;

    public void Init()
    {
        if (!isInit)
        {
            diamond.isOn = true;
            magic.isOn = false;
        }

        ModifyState();

        // Clearing first keeps repeated Init calls from stacking duplicate listeners.
        diamond.onValueChanged.RemoveAllListeners();
        magic.onValueChanged.RemoveAllListeners();

        diamond.onValueChanged.AddListener((a) =>
        {
            ModifyState();

            Open(diamond.isOn, diamondPanel);
        });

        magic.onValueChanged.AddListener((a) =>
        {
            
            ModifyState();
            Open(magic.isOn, magicPanel);
        });
    }

    private void ChangeState(bool open,Transform tran)
    {
        tran.Find("ClickState").gameObject.SetActive(open);
        tran.Find("normorlState").gameObject.SetActive(!open);
    }

    public void ModifyState()
    {
         ChangeState(diamond.isOn ,diamond.transform);
         ChangeState(magic.isOn,magic.transform);
    }

    public  void Open(bool open,GameObject obj)
    {
        obj.SetActive(open);
    }

}
