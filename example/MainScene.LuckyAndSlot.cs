// MainScene, lucky hearts and the slot game: the lucky panel on the room's canvas with its three
// panels and the reward tip closed, the digits 0-9 on the reels of the lucky stage and the slot
// banner (DigitalScroll stops on the child named after the digit), and the slot's four multiples.
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    static partial void LuckyAndSlot(GameObject home, GameObject room)
    {
        // The panel's lucky button is the live overlay's one: it is off while the panel is up.
        Put<LuckyGiftUI>(room, "Canvas_Main/LuckyGiftUI").lucky_btn = Put<Button>(room, "Canvas_Main/UI_Live/lucky_entry/lucky_btn");
        foreach (string panel in new[] { "lucky_rechange", "lucky_view", "lucky_write", "tip" })
            room.transform.Find("Canvas_Main/LuckyGiftUI/" + panel).gameObject.SetActive(false);
        Digits(room, "Canvas_Main/UI_Live/lucky_entry/lucky_roll");
        Digits(room, "Canvas_Main/Barrage/slotGiftItem/slotRoll");

        // SlotUI reads the multiple from the name of the option that is on; 1 is on at first.
        SlotUI slot = room.transform.Find("Canvas_Main/SlotUI").GetComponent<SlotUI>();
        ToggleGroup group = Put<ToggleGroup>(room, "Canvas_Main/SlotUI/slotObj");
        string[] multiples = { "1", "9", "99", "999" };
        slot.multiples = new GameObject[multiples.Length];
        for (int i = 0; i < multiples.Length; i++)
        {
            Toggle option = Put<Toggle>(room, "Canvas_Main/SlotUI/slotObj/" + multiples[i]);
            option.group = group;
            option.isOn = i == 0;
            slot.multiples[i] = option.gameObject;
        }
    }

    /// <summary>Each of a roll's five reels holds the digits 0-9 in order.</summary>
    static void Digits(GameObject room, string roll)
    {
        for (int i = 0; i < 5; i++)
            for (int d = 0; d < 10; d++)
                room.transform.Find(roll + "/slots[" + i + "]/content/" + d);
    }
}
