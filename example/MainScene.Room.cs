// The room's base layout: the panels on the room's canvas where the code looks for them, the helpers
// the room finds by Instance, the single and the group table/draw/flow, and the parts the engine
// stand-in leaves empty three levels down (digit reels, the barrage banners). A field is set only
// where the engine would link it to another placed object of the same type or leave it short.
using System.Collections.Generic;
using System.Linq;
using UIFrame;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    static partial void RoomJobs(GameObject home, GameObject room)
    {
        // The room's settings kept on the phone, seeded before anything reads them.
        new GameObject("LocalSave").AddComponent<LocalSave>();
        // RoomUI finds BroadcasterView and UI_Live under itself; BroadcasterView holds its UI_DealerInfo.
        Put<RoomUI>(room, "Canvas_Main");
        LiveUI live = Put<LiveUI>(room, "Canvas_Main/UI_Live");
        live.lucky_entry = Put<LiveLucky>(room, "Canvas_Main/UI_Live/lucky_entry");
        live.lucky_entry.lucky_roll = Reels(room, "Canvas_Main/UI_Live/lucky_entry/lucky_roll");
        Put<UI_DealerInfo>(room, UIType.BroadCasterRoomView.Path);
        room.transform.Find(UIType.BroadCasterRoomView.Path).gameObject.SetActive(false);
        Put<GiftUI>(room, "Canvas_Main/GiftUI");
        Put<UserInfo>(room, "Canvas_Main/UserInfo");
        Put<RoomSetting>(room, "Canvas_Main/RoomSetting");
        Put<BaccaratRecordsUI>(room, "Canvas_Main/BaccaratRecordsUI").gameObject.SetActive(false);
        Put<ShowHint>(room, "Canvas_Main/ShowHint");
        Put<IEnumManager>(room, "IEnumManager");

        // 弹幕: the flying line and the three banners start hidden; the slot banner rolls and stars.
        BarrageCtr barrage = Put<BarrageCtr>(room, "Canvas_Main/Barrage");
        barrage.item = Banner(room, "Canvas_Main/Barrage/item");
        barrage.textHeartItem = Banner(room, "Canvas_Main/Barrage/textHeartItem");
        barrage.textGiftItem = Banner(room, "Canvas_Main/Barrage/textGiftItem");
        barrage.slotGiftItem = Banner(room, "Canvas_Main/Barrage/slotGiftItem");
        barrage.slotGiftItem.slotRoll = Reels(room, "Canvas_Main/Barrage/slotGiftItem/slotRoll");
        barrage.slotGiftItem.slotStar = Put<StarMultipleUI>(room, "Canvas_Main/Barrage/slotGiftItem/slotStar");
        // The entry tip and its car, ship and plane effects show only when someone enters.
        foreach (string effect in new[] { "LowHeartTip", "LowHeartCarEff", "LowShipHighEff", "LowHeartShipEff", "LowHeartAirplaneEff" })
            room.transform.Find("Canvas_Main/Barrage/" + effect).gameObject.SetActive(false);

        // The single (join/watch) and the group table, draws and flow; ChangeInstance picks one set.
        Put<Toy105UI>(room, "Canvas_Main/Toy105UI").playerPower = Reels(room, "Canvas_Main/Toy105UI/playerPower");
        Digits(room, "Canvas_Main/Toy105UI/playerPower");
        Put<BottomPourCtrl>(room, "BottomPourCtrl");
        Put<GameStepsCtrl>(room, "GameStepsCtrl");
        Put<GroupToy105>(room, "Canvas_Main/GroupToy105").playerPower = Reels(room, "Canvas_Main/GroupToy105/playerPower");
        Digits(room, "Canvas_Main/GroupToy105/playerPower");
        Put<GroupBottomPourCtrl>(room, "GroupBottomPourCtrl");
        Put<GroupGameStepsCtrl>(room, "GroupGameStepsCtrl");
        // A GM's card pick: thirteen card pictures, 2 to 14, in a dropdown showing the chosen one.
        Put<GMDrawCard>(room, "Canvas_Main/GMDrawCard").cardSprites = Enumerable.Range(2, 13).Select(v => new Sprite { name = v.ToString() }).ToList();
        Dropdown pick = Put<Dropdown>(room, "Canvas_Main/GMDrawCard");
        pick.captionText = Put<Text>(room, "Canvas_Main/GMDrawCard/Label");
        pick.captionImage = Put<Image>(room, "Canvas_Main/GMDrawCard/Image");

        SlotUI slot = Put<SlotUI>(room, "Canvas_Main/SlotUI");
        slot.slotObj = room.transform.Find("Canvas_Main/SlotUI/slotObj").gameObject;
        slot.slotObj.SetActive(false);
    }

    /// <summary>A barrage line or banner, hidden until the barrage shows it.</summary>
    static TextItem Banner(GameObject room, string path)
    {
        TextItem item = Put<TextItem>(room, path);
        item.gameObject.SetActive(false);
        return item;
    }

    /// <summary>A digit roll of five reels (DigitalScroll), one digit each.</summary>
    static DigitalScollCtrl Reels(GameObject room, string path)
    {
        DigitalScollCtrl roll = Put<DigitalScollCtrl>(room, path);
        roll.slots = new List<DigitalScroll>();
        for (int i = 0; i < 5; i++)
            roll.slots.Add(Put<DigitalScroll>(room, path + "/slots[" + i + "]"));
        return roll;
    }
}
