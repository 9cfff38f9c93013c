// MainScene, betting and the card game: the stake buttons BetUI's lists hold and its two groups of
// multiples, the table's cards (each once, named as Tool.numberMapping names it) on the single table
// and on the ranking, the ranking's digit pictures, and the pool the bet chips come from.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
    static partial void Bets(GameObject home, GameObject room)
    {
        new GameObject("PoolManager").AddComponent<PoolManager>();
        // A button per stake of the server's lists (6 to join, 4 to watch); only the first has a free mark.
        BetUI bets = Put<BetUI>(room, "Canvas_Main/BetUI");
        for (int i = 0; i < 6; i++)
            bets.JoinBetList.Add(Stake(room, "Canvas_Main/BetUI/join_BetUI/bet" + i, i == 0));
        for (int i = 0; i < 4; i++)
            bets.watchBetList.Add(Stake(room, "Canvas_Main/BetUI/watch_BetUI/bet" + i, i == 0));
        // The server's four multiples, one on at a time.
        ToggleGroup join = Put<ToggleGroup>(room, "Canvas_Main/BetUI/join_BetUI"), watch = Put<ToggleGroup>(room, "Canvas_Main/BetUI/watch_BetUI");
        for (int i = 0; i < 4; i++)
        {
            Put<Toggle>(room, "Canvas_Main/BetUI/join_toggles[" + i + "]").group = join;
            Put<Toggle>(room, "Canvas_Main/BetUI/watch_toggles[" + i + "]").group = watch;
        }
        room.transform.Find("Canvas_Main/Toy105UI").GetComponent<Toy105UI>().CardS = CardDeck(room, "Canvas_Main/Toy105UI/allCardsGroup");
        RankingUI3 ranking = Put<RankingUI3>(room, "Canvas_Main/RankingUI3");
        ranking.cards = CardDeck(room, "Canvas_Main/RankingUI3/allCardGroup").ToArray();
        ranking.userTN = DigitPictures(room, "Canvas_Main/RankingUI3/userTN");
        Put<RankingItem3>(room, "Canvas_Main/RankingUI3/user").userRN = DigitPictures(room, "Canvas_Main/RankingUI3/user/userRN");
    }

    static BetInfo Stake(GameObject room, string path, bool free)
    {
        room.transform.Find(path + "/freeBet").gameObject.SetActive(free);
        return Put<BetInfo>(room, path);
    }

    /// <summary>A number of five digit pictures (TextureNumber).</summary>
    static TextureNumber DigitPictures(GameObject room, string path)
    {
        TextureNumber number = Put<TextureNumber>(room, path);
        for (int i = 0; i < 5; i++)
            number.list.Add(Put<Image>(room, path + "/list[" + i + "]"));
        return number;
    }

    /// <summary>The table's cards in a group, each once (points x5: 10-45, 10/J/Q/K 501-504, the ace 55).</summary>
    static List<Transform> CardDeck(GameObject room, string path)
    {
        List<Transform> cards = new List<Transform>();
        for (int code = 2; code <= 14; code++)
            cards.Add(room.transform.Find(path + "/" + Tool.numberMapping(code * 5)));
        return cards;
    }
}
