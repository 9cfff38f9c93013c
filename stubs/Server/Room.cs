// The game server stand-in's room routes (AuthRequest's calls over the socket): entering a room,
// bets, draws from a shuffled deck, gifts, lucky rewards, chat and the slot game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
    public partial class GameServer
    {
        /// <summary>One player's hand: the shuffled deck (card codes 2-14, 14 the ace) and the cards dealt.</summary>
        class Round
        {
            public List<int> Deck = new List<int>();
            public List<int> Cards = new List<int>();
            public double Bet;
            public bool Finished;
            public JsonObject Record;
            // The skill used this round: 2 双倍, 3 投降, 4 突破 (22 does not bust), 5 换牌.
            public int Skill;
        }

        const int SlotPrice = 10;

        JsonObject Room(Connection c, string route, JsonObject body)
        {
            JsonObject p = Player;
            JsonNode broadcaster = Broadcasters().FirstOrDefault(b => (string)b["room"] == c.Room);
            switch (route)
            {
                case "connector.entryHandler.entry":
                    {
                        JsonNode b = Broadcasters().FirstOrDefault(x => (string)x["room"] == (string)body["room"]);
                        if (b == null)
                            return Fail(400, "房间不存在");
                        c.Room = (string)b["room"];
                        c.Round = null;
                        return Ok("", RoomInfo(b, c.Round));
                    }
                case "room.groupHandler.roomData":
                    if (broadcaster == null)
                        return Fail(400, "不在房间中");
                    return Ok("", RoomInfo(broadcaster, c.Round));
                case "room.roomHandler.leave":
                    c.Room = null;
                    c.Round = null;
                    return Ok("", null);
                case "room.roomHandler.bet":
                case "room.groupHandler.bet":
                    {
                        if (broadcaster == null)
                            return Fail(400, "不在房间中");
                        bool group = route == "room.groupHandler.bet";
                        // A group bet names its stake by its place in the group bets list.
                        double amount = group ? Num(State["bets"]["group_bets"][Int(body["bet_point"])]["wealth"]) : Num(body["bet_amount"]);
                        int type = Int(body["bet_type"]);
                        // bet_type 1 is a free join bet, 5-7 free watch bets.
                        string free = group ? null : type == 1 ? "free_bet_times" : type >= 5 ? "free_watch_bet_times" : null;
                        if (free != null && Int(p["config"][free]) <= 0)
                            return Fail(400, "免费次数已用完");
                        if (free == null && amount > Num(p["wealth"]))
                            return Fail(400, "魔法石不足");
                        if (free != null)
                            Add(p["config"], free, -1);
                        else
                            Add(p, "wealth", -amount);
                        Add(p, "experience", 10);
                        Round r = new Round { Bet = free == null ? amount : 0 };
                        // One card of each value, as the table lays each card once.
                        for (int code = 2; code <= 14; code++)
                            r.Deck.Insert(random.Next(r.Deck.Count + 1), code);
                        // The first card of the hand the bet rides on (a watcher's, bet_type 2-7: the watched player's).
                        Deal(r, 0);
                        r.Record = new JsonObject { ["name"] = Copy(broadcaster["name"]), ["player_bet"] = amount, ["win_wealth"] = -r.Bet, ["victory"] = "Lose" };
                        AddRecord(1, r.Record);
                        c.Round = r;
                        return Ok("下注成功", new JsonObject { ["player_bet"] = amount, ["player_value"] = Hand(r), ["wealth"] = Num(p["wealth"]) });
                    }
                case "room.roomHandler.draw":
                case "room.groupHandler.draw":
                    {
                        Round r = c.Round;
                        if (r == null || r.Finished)
                            return Fail(400, "不在玩家回合");
                        int skill = Int(body["skill"]);
                        if (skill == 2)
                        {
                            // 双倍: the stake is taken once more, so the round settles double.
                            if (r.Bet > Num(p["wealth"]))
                                return Fail(400, "魔法石不足");
                            Add(p, "wealth", -r.Bet);
                            r.Bet *= 2;
                        }
                        if (skill != 0)
                            r.Skill = skill;
                        if (skill == 5 && r.Cards.Count > 0)
                        {
                            // 换牌: the last card goes back and another is dealt.
                            r.Deck.Insert(random.Next(r.Deck.Count + 1), r.Cards[r.Cards.Count - 1]);
                            r.Cards.RemoveAt(r.Cards.Count - 1);
                        }
                        // A GM's value picks that card from the deck. 投降 gives up the turn without a card.
                        if (skill != 3)
                            Deal(r, Int(body["value"]));
                        JsonObject hand = Hand(r);
                        if (Int(hand["busted"]) != 0 || r.Cards.Count >= 5 || skill == 3)
                            Finish(r);
                        if (Int(hand["value"]) == 21)
                            Add(p, "blackjack", 1);
                        JsonObject data = new JsonObject { ["player_value"] = hand };
                        if (route == "room.roomHandler.draw")
                        {
                            data["skill"] = skill;
                            data["finish"] = r.Finished ? 1 : 0;
                        }
                        return Ok("", data);
                    }
                case "room.roomHandler.drawFinish":
                    if (c.Round == null || c.Round.Finished)
                        return Fail(400, "不在玩家回合");
                    Finish(c.Round);
                    return Ok("", null);
                case "room.groupHandler.ticket":
                    if (Int(p["ticket"]) <= 0)
                        return Fail(400, "补充币不足");
                    if (Int(p["outed"]) == 0)
                        return Fail(400, "未出局");
                    // 复活: a ticket of the player's puts the player back into the group game.
                    Add(p, "ticket", -1);
                    Add(p, "player_ticket", 1);
                    p["outed"] = 0;
                    return Ok("", new JsonObject { ["outed"] = 0, ["player_point"] = c.Round == null ? 0 : Int(Hand(c.Round)["value"]) });
                case "room.roomHandler.sendGift":
                case "room.groupHandler.sendGift":
                    {
                        JsonNode gift = ((JsonArray)State["gifts"]).FirstOrDefault(g => Int(g["id"]) == Int(body["gift_id"]));
                        if (gift == null || broadcaster == null)
                            return Fail(400, "礼物不存在");
                        if (Num(gift["wealth"]) > Num(p["wealth"]))
                            return Fail(400, "魔法石不足");
                        Add(p, "wealth", -Num(gift["wealth"]));
                        Add(p, "lucky", Num(gift["wealth"]));
                        AddRecord(2, new JsonObject { ["name"] = Copy(broadcaster["name"]), ["gift_name"] = Copy(gift["name"]), ["wealth"] = Copy(gift["wealth"]) });
                        return Ok("", Balance());
                    }
                case "room.roomHandler.sendLucky":
                    {
                        JsonArray all = (JsonArray)State["lucky_all"];
                        int stage = Int(body["lucky_stage"]);
                        string number = (string)body["number"];
                        if (number == null || number.Length != 11 || !number.All(char.IsDigit))
                            return Fail(400, "请输入正确的手机号");
                        if (stage != Int(p["lucky_stage"]) + 1 || stage > all.Count)
                            return Fail(400, "该奖励不能领取");
                        JsonNode s = all[stage - 1];
                        if (Num(p["lucky"]) < Num(s["lucky"]))
                            return Fail(400, "幸运值不足");
                        if (Num(p["wealth"]) < Num(s["wealth"]))
                            return Fail(400, "魔法石不足");
                        Add(p, "lucky", -Num(s["lucky"]));
                        p["lucky_stage"] = stage;
                        p["phone"] = number;
                        JsonObject data = Balance();
                        data["lucky"] = Num(p["lucky"]);
                        data["lucky_stage"] = stage;
                        data["lucky_config"] = new JsonObject { ["lucky"] = Num(s["lucky"]), ["wealth"] = Num(s["wealth"]) };
                        return Ok("领取成功，奖励将发放到您的手机", data);
                    }
                case "room.roomHandler.sendDanmu":
                case "room.groupHandler.sendDanmu":
                    {
                        string content = (string)body["content"];
                        if (string.IsNullOrWhiteSpace(content))
                            return Fail(400, "内容不能为空");
                        ((JsonArray)State["danmu"]).Add(new JsonObject { ["room"] = c.Room, ["type"] = Copy(body["type"]), ["content"] = content, ["group"] = Copy(body["group"]) });
                        // The line goes to the room's channel, the sender included, as BarrageCtr reads it.
                        JsonObject sender = new JsonObject { ["level"] = Level() };
                        foreach (string key in new[] { "id", "headimgurl", "username", "lucky_stage" })
                            sender[key] = Copy(p[key]);
                        foreach (Connection to in connections.Where(x => x.Room == c.Room))
                            Push(to, "DanmuEvent", new JsonObject { ["content"] = content, ["type"] = Copy(body["type"]), ["player"] = Copy(sender) });
                        return Ok("", null);
                    }
                case "room.roomHandler.follow":
                    {
                        JsonNode b = Broadcasters().FirstOrDefault(x => Int(x["id"]) == Int(body["broadcaster_id"]));
                        if (b == null)
                            return Fail(400, "主播不存在");
                        if (Int(b["follow"]) == 0)
                            Add(b, "fans", 1);
                        b["follow"] = 1;
                        return Ok("关注成功", null);
                    }
                case "room.roomHandler.acceptGame":
                    if (broadcaster == null)
                        return Fail(400, "不在房间中");
                    p["accept_game"] = Int(body["accept_game"]);
                    return Ok("", null);
                case "room.roomHandler.sendSlot":
                    {
                        // Each tap costs SlotPrice times the multiple, as SlotUI's consume shows.
                        double cost = SlotPrice * Int(body["quantity"]) * Int(body["multiple"]);
                        if (cost > Num(p["wealth"]))
                            return Fail(400, "魔法石不足");
                        Add(p, "wealth", -cost);
                        return Ok("", new JsonObject { ["wealth"] = Num(p["wealth"]) });
                    }
                case "room.groupHandler.match":
                    {
                        JsonNode b = Broadcasters().FirstOrDefault(x => Int(x["online"]) == 1 && Int(x["group"]) == 1);
                        if (b == null)
                            return Fail(400, "暂无可匹配的房间");
                        return Ok("", new JsonObject { ["room"] = Copy(b["room"]) });
                    }
                default:
                    return Fail(404, "Not Found");
            }
        }

        /// <summary>What entering a room hands the app: the room in the status last pushed to it (a group room has
        /// its group start time, a minute on until its first round, and its round), the player (with the group
        /// state once there is one), the broadcaster, the hands of this round and the skills the player has (1 each).</summary>
        JsonObject RoomInfo(JsonNode b, Round round)
        {
            JsonObject p = Player;
            long now = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            JsonObject player = new JsonObject { ["level"] = Level() };
            foreach (string key in new[] { "id", "type", "username", "headimgurl", "wealth", "diamond", "ticket", "experience", "lucky", "lucky_stage", "accept_game", "config", "outed", "player_ticket", "player_win" })
                if (p[key] != null)
                    player[key] = Copy(p[key]);
            JsonArray all = (JsonArray)State["lucky_all"];
            JsonNode next = all[Math.Min(Int(p["lucky_stage"]), all.Count - 1)];
            player["lucky_config"] = new JsonObject { ["lucky"] = Num(next["lucky"]), ["wealth"] = Num(next["wealth"]) };
            JsonObject broadcaster = (JsonObject)BroadcasterRow(b);
            foreach (string key in new[] { "wealth", "water", "lucky_count" })
                broadcaster[key] = Copy(b[key]);
            return new JsonObject
            {
                ["room"] = new JsonObject
                {
                    ["room"] = Copy(b["room"]),
                    ["turns"] = Records(1).Count,
                    ["scene_turns"] = Int(b["scene_turns"]),
                    ["status"] = (string)b["status"] ?? "init",
                    ["group_time"] = Int(b["group"]) == 1 ? (long)(b["group_time"] == null ? now + 60000 : Num(b["group_time"])) : 0,
                    ["status_time"] = (long)(b["status_time"] == null ? now : Num(b["status_time"])),
                    ["status_end_time"] = (long)(b["status_end_time"] == null ? now : Num(b["status_end_time"])),
                    ["viewer_count"] = Copy(b["viewer_count"]),
                    ["awards"] = Copy(b["awards"]),
                    ["config"] = new JsonObject { ["timeremain"] = 0, ["timestamp"] = now },
                },
                ["player"] = player,
                ["broadcaster"] = broadcaster,
                ["player_value"] = Hand(round ?? new Round()),
                ["broadcaster_value"] = Hand(new Round()),
                ["skills"] = Copy(p["skills"]),
            };
        }

        /// <summary>What a push tells the server of the room it went to: the status it is in now, the broadcaster's
        /// cards (no player draws them then), the player's result, a group room's
        /// start (its first round) and round, and whether the group round that ended put the player out.</summary>
        void Pushed(string room, string route, JsonNode body)
        {
            JsonNode b = Broadcasters().FirstOrDefault(x => (string)x["room"] == room);
            if (b == null)
                return;
            // The broadcaster's cards it shows are out of the deck the room's players draw from.
            if (body["broadcaster_value"] != null)
                foreach (Connection c in connections.Where(x => x.Room == room && x.Round != null))
                    foreach (JsonNode card in (JsonArray)body["broadcaster_value"]["platform"])
                        c.Round.Deck.Remove(Int(card));
            // A round's end settles the player's stake by the player's row.
            JsonNode row = route == "GameEndEvent" ? ((JsonArray)body["player_rank"]).FirstOrDefault(x => Int(x["id"]) == Int(Player["id"])) : null;
            if (row != null)
                foreach (Connection c in connections.Where(x => x.Room == room && x.Round != null))
                {
                    Settle(c.Round, b, Num(row["cost_wealth"]));
                    c.Round = null;
                }
            foreach (string key in new[] { "status", "status_time", "status_end_time" })
                if (body[key] != null)
                    b[key] = Copy(body[key]);
            if (route == "GroupBetStartEvent")
            {
                if (b["group_time"] == null)
                    b["group_time"] = Copy(body["status_time"]);
                Add(b, "scene_turns", 1);
            }
            if (route == "GroupGameEndEvent")
            {
                b["status"] = "init";
                JsonNode self = ((JsonArray)body["player_rank"]).FirstOrDefault(r => Int(r["id"]) == Int(Player["id"]));
                if (self != null)
                {
                    Player["outed"] = Copy(self["outed"]);
                    Player["player_win"] = Copy(self["player_win"]);
                }
            }
        }

        /// <summary>Deals the card code asked for (a GM's pick) when the deck still holds it, else the top card.</summary>
        static void Deal(Round r, int code)
        {
            int i = r.Deck.IndexOf(code);
            if (i < 0)
                i = r.Deck.Count - 1;
            r.Cards.Add(r.Deck[i]);
            r.Deck.RemoveAt(i);
        }

        /// <summary>2-9 count as they are, 10-13 as 10, the ace (14) as 11 unless that busts. Over 21 busts
        /// (over 22 after 突破); special 1 is 21 with two cards, 2 five cards without busting.</summary>
        static JsonObject Hand(Round r)
        {
            int value = r.Cards.Sum(c => c >= 14 ? 11 : Math.Min(c, 10));
            for (int aces = r.Cards.Count(c => c == 14); value > 21 && aces > 0; aces--)
                value -= 10;
            int special = value == 21 && r.Cards.Count == 2 ? 1 : value <= 21 && r.Cards.Count == 5 ? 2 : 0;
            return new JsonObject
            {
                ["value"] = value,
                ["busted"] = value > (r.Skill == 4 ? 22 : 21) ? 1 : 0,
                ["special"] = special,
                ["platform"] = new JsonArray(r.Cards.Select(c => (JsonNode)c).ToArray()),
            };
        }

        /// <summary>Ends the player's turn (a bust is counted); the round settles when its end is pushed.</summary>
        void Finish(Round r)
        {
            r.Finished = true;
            if (Int(Hand(r)["busted"]) != 0)
                Add(Player, "busted", 1);
        }

        /// <summary>Settles a round by the player's row of its pushed end: the stake comes back with the row's
        /// gain (cost_wealth), so a loss keeps it and a free stake loses nothing. The game record and the
        /// broadcaster's history say which.</summary>
        void Settle(Round r, JsonNode broadcaster, double gain)
        {
            double back = Math.Max(0, r.Bet + gain);
            Add(Player, "wealth", back);
            r.Record["win_wealth"] = back - r.Bet;
            r.Record["victory"] = gain > 0 ? "Win" : gain == 0 ? "Draw" : "Lose";
            ((JsonArray)broadcaster["history"]).Add(gain > 0 ? -1 : gain == 0 ? 0 : 1);
        }
    }
}
