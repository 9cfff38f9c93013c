// The shop's and the web pages' part of MainScene: the shop page's script, its two tabs in one group
// with each tab's rows inside its panel, and the activity page's script. The shop is hidden until
// entered.
using UIFrame;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    static partial void Shop(GameObject home, GameObject room)
    {
        string path = UIType.ShopView.Path;
        UI_Shop shop = Put<UI_Shop>(home, path);
        shop.diamondParent = home.transform.Find(path + "/diamondPanel/diamondParent");
        shop.magicParent = home.transform.Find(path + "/magicPanel/magicParent");
        Put<Toggle>(home, path + "/diamond").group = Put<Toggle>(home, path + "/magic").group = Put<ToggleGroup>(home, path);
        home.transform.Find(path).gameObject.SetActive(false);
        Put<UI_Acitivity>(home, UIType.Acitivity);
    }
}
