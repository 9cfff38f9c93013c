using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 礼物面板: the room's gifts (loaded once per room), each sent to the broadcaster with a tap,
/// and the player's balances.
/// </summary>
public class GiftUI : MonoBehaviour
{
    public Text wealth;
    public Text diamond;
    public Transform content;
    /// <summary>
    /// Row template: a Button with the children "name", "price" and "icon".
    /// </summary>
    public GameObject giftItem;

    private List<GameObject> items = new List<GameObject>();

    public void STATUS(bool open)
    {
        gameObject.SetActive(open);
        if (!open)
        {
            return;
        }
        if (DorteviaResultInfo.Instance().HasGiftList())
        {
            ShowGifts();
        }
        else
        {
            HttpControl.Instance.GetGiftList(ShowGifts, null);
        }
    }

    public void InitWealth(string wealth, string diamond)
    {
        this.wealth.text = wealth;
        this.diamond.text = diamond;
    }

    private void ShowGifts()
    {
        GiftModel[] gifts = DorteviaResultInfo.Instance().rGiftModel;
        // Rows are reused and named after their gift; rows beyond the list are hidden.
        for (int i = items.Count; i < gifts.Length; i++)
        {
            items.Add(Instantiate(giftItem, content));
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (i >= gifts.Length)
            {
                items[i].SetActive(false);
                continue;
            }
            GiftModel gift = gifts[i];
            Transform item = items[i].transform;
            items[i].SetActive(true);
            items[i].name = gift.name;
            item.Find("name").GetComponent<Text>().text = gift.name;
            item.Find("price").GetComponent<Text>().text = Tool.toPointMiriade((long)gift.wealth);
            HttpControl.Instance.StartDownLoadImage(gift.image, item.Find("icon").GetComponent<Image>());
            Button button = item.GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => GameRequest.Instance.giftRequest(gift.id));
        }
    }
}
