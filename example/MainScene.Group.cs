// The group game's, the match's and the gold game's part of MainScene: the group table's cards, the team
// banner's bonus amounts, each on its own red packet (SetSite hides the packets), and the gold game's
// matching panel, hidden until a match starts. The group table, draws and flow are the room's base
// (MainScene.Room).
using System.Linq;
using UIFrame;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    static partial void Group(GameObject home, GameObject room)
    {
        room.transform.Find("Canvas_Main/GroupToy105").GetComponent<GroupToy105>().CardS = CardDeck(room, "Canvas_Main/GroupToy105/allCardsGroup");
        const string banner = "Canvas_Main/UI_Live/groupStatusHint";
        Put<GroupRoomStatusTipUI>(room, banner).bonus = Enumerable.Range(0, 5).Select(i => Put<Text>(room, banner + "/packet" + i + "/bonus")).ToArray();
        home.transform.Find(UIType.GoldGameEnter.Path + "/m_Matching").gameObject.SetActive(false);
    }
}
