/*
 * Sets one bet slot's price label text and colour and shows or hides its free-bet, selected and
 * prohibited overlays; the prohibited overlay's state can also be read back.
 */
using UnityEngine;
using UnityEngine.UI;

public class BetInfo : MonoBehaviour {

    public Text price;
    public GameObject freeBet;
    public GameObject selected;
    public GameObject prohibit;

    public void SET_PRICE(string price){
        this.price.text = price;
    }

    public void SET_COLOR(Color color){
        price.color = color;
    }

    public void FREE_STATUS(bool open){
        // A slot with no free-bet overlay assigned ignores this call.
        if (freeBet) {
            freeBet.SetActive (open);
        }
    }

    public void SELECT_STATUS(bool open){
        selected.SetActive (open);
    }

    public bool PROHIBIT_STATUS(){
        return prohibit.activeSelf;
    }

    public void PROHIBIT_STATUS(bool open){
        prohibit.SetActive (open);
    }
}
