/*
 * Turns the Dropdown on the same GameObject into a card picker with values 2 to 14, each given the
 * cardSprites entry at the same position. DrawCard sends the selected value as a draw request,
 * using the group or normal endpoint by toy_type, and removes that option. DeleteHaveCard runs one
 * second after each enable and drops values that Card.Instance reports as on the table; ReSetCard
 * rebuilds the list and filters it again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using SimpleJson;

public class GMDrawCard : MonoBehaviour {

    [Header("卡牌图片集")]
    public List<Sprite> cardSprites;
    private Dropdown dropDown;
    private List<string> cardValue;

    private void Awake()
    {
        dropDown = GetComponent<Dropdown>();
        cardValue = new List<string>();
    }

    private void Start()
    {
        DefinGMCards();
        InitGMCards();
    }

    private void OnEnable()
    {
        // On the first enable, OnEnable runs before Start has filled the options, so the
        // one-second delay lets the filter see them.
        Invoke("DeleteHaveCard", 1);
    }

    //定义GM卡牌
    void DefinGMCards()
    {
        // Thirteen values, 2 through 14; InitGMCards pairs them with cardSprites by index, so it
        // needs at least thirteen sprites.
        for (int i = 2; i < 15; i++)
        {
            cardValue.Add(i.ToString());
        }
    }
    //初始化GM宝箱
    public void InitGMCards()
    {
        dropDown.ClearOptions();
        for (int i = 0; i < cardValue.Count; i++)
        {
            Dropdown.OptionData model = new Dropdown.OptionData();
            model.text = cardValue[i];
            model.image = cardSprites[i];
            dropDown.options.Add(model);
        }
    }
    //抽卡
    public void DrawCard()
    {
        if (dropDown.options.Count > 0)
        {
            JsonObject param = new JsonObject();
            param["skill"] = 0;
            // The value sent is parsed back from the option text.
            param["value"] = int.Parse(dropDown.options[dropDown.value].text);

            if (DorteviaResultInfo.Instance().toy_type == TOY_TYPE.GROUP)
            {
                //集团接口
                AuthRequest.Request(HttpConfig.room_GroupDraw, param, GameRequest.Instance.groupDrawBack);
            }
            else
            {
                //普通接口
                AuthRequest.Request(HttpConfig.room_Draw, param, GameRequest.Instance.drawBack);
            }
            
            Debug.Log(dropDown.options[dropDown.value].text);
            dropDown.options.RemoveAt(dropDown.value);
            if (dropDown.options.Count > 0)
            {
                // Steps back when the removed option was the last one. Example: three options,
                // value 2 drawn leaves two, so value becomes 1.
                if (dropDown.value == dropDown.options.Count)
                {
                    dropDown.value--;
                }
                dropDown.captionText.text = dropDown.options[dropDown.value].text;
                dropDown.captionImage.sprite = dropDown.options[dropDown.value].image;
            }
            else
            {
                dropDown.captionText.text = "无卡";
                dropDown.captionImage.sprite = null;
            }
            
        }
    }
    //排除场上已有卡牌
    public void DeleteHaveCard()
    {
        for (int i = 0; i < Card.Instance.getPCCount(); i++)
        {
            for(int j=0; j<dropDown.options.Count; j++)
            {
                // Each on-table card removes at most one matching option because of the break.
                if (Card.Instance.getPOIndex(i) == int.Parse(dropDown.options[j].text))
                {
                    dropDown.options.RemoveAt(j);
                    break;
                }
            }
        }
        // A selection left past the end steps back to the last option, and the caption shows the
        // option that DrawCard will send.
        if (dropDown.options.Count > 0)
        {
            if (dropDown.value >= dropDown.options.Count)
            {
                dropDown.value = dropDown.options.Count - 1;
            }
            dropDown.captionText.text = dropDown.options[dropDown.value].text;
            dropDown.captionImage.sprite = dropDown.options[dropDown.value].image;
        }
    }

    public void ReSetCard()
    {
        InitGMCards();
        DeleteHaveCard();
    }
}
