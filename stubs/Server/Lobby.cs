// The game server stand-in's HTTP routes (HttpControl's calls), computed from the state.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
    public partial class GameServer
    {
        JsonObject Lobby(string route, NameValueCollection args)
        {
            JsonObject p = Player;
            switch (route)
            {
                case "app/info":
                    State["device"] = new JsonObject { ["registration_id"] = args["registration_id"], ["platform"] = args["platform"] };
                    return Ok("ok", null);
                case "app/config":
                    return Ok("", Copy(State["config"]));
                case "user/info":
                    return Ok("", PlayerInfo());
                case "user/config":
                    foreach (string key in args.AllKeys)
                        if (p["game_config"][key] != null)
                            p["game_config"][key] = Int(args[key]);
                    return Ok("", PlayerInfo());
                case "user/edit":
                    foreach (string key in new[] { "username", "bio" })
                    {
                        if (args[key] == null)
                            continue;
                        if (args[key].Trim() == "")
                            return Fail(400, key == "username" ? "昵称不能为空" : "签名不能为空");
                        p[key] = args[key];
                    }
                    return Ok("修改成功", null);
                case "user/other":
                    {
                        JsonNode u = Users().FirstOrDefault(x => Int(x["uid"]) == Int(args["uid"]) || Int(x["id"]) == Int(args["id"]));
                        if (u == null)
                            return Fail(400, "用户不存在");
                        return Ok("", new JsonObject { ["id"] = Copy(u["id"]), ["uid"] = Copy(u["uid"]), ["username"] = Copy(u["username"]), ["headimgurl"] = Copy(u["headimgurl"]), ["bio"] = Copy(u["bio"]), ["level"] = Copy(u["level"]) });
                    }
                case "user/referrer":
                    {
                        int uid = Int(args["uid"]);
                        if (Int(p["referrer_uid"]) != 0)
                            return Fail(400, "已经绑定过推荐人");
                        if (uid == Int(p["uid"]) || !Users().Any(x => Int(x["uid"]) == uid))
                            return Fail(400, "推荐人不存在");
                        p["referrer_uid"] = uid;
                        return Ok("绑定成功", null);
                    }
                case "user/record":
                    {
                        JsonArray games = Records(1);
                        return Ok("", new JsonObject
                        {
                            ["level"] = Level(),
                            ["turns"] = games.Count,
                            ["blackjack"] = Copy(p["blackjack"]),
                            ["luckystar"] = Copy(p["luckystar"]),
                            ["win_wealth"] = games.Sum(g => Math.Max(0, Num(g["win_wealth"]))),
                            ["level_config"] = LevelConfig(),
                        });
                    }
                case "user/records":
                    {
                        // Newest first, ten a page; the next page holds those older than end_time.
                        double end = args["end_time"] == null ? double.MaxValue : double.Parse(args["end_time"]);
                        IEnumerable<JsonNode> page = Records(Int(args["type"])).Where(r => TimeStamp((string)r["created"]) < end)
                            .OrderByDescending(r => TimeStamp((string)r["created"])).Take(10);
                        return Ok("", new JsonObject { ["records"] = new JsonArray(page.Select(Copy).ToArray()) });
                    }
                case "user/protect":
                    if (Num(p["wealth"]) >= 40 || Int(p["config"]["bust_protect_times"]) <= 0)
                        return Fail(400, "暂时不能领取破产保护");
                    Add(p, "wealth", 100);
                    Add(p["config"], "bust_protect_times", -1);
                    return Ok("已领取100魔法石", null);
                case "broadcaster/list":
                    {
                        int type = Int(args["type"]);
                        IEnumerable<JsonNode> list = Broadcasters().Where(b => type == -1 || (type == -2 && Int(b["follow"]) == 1)
                            || (type == 0 && Int(b["stream_type"]) == 0) || (type == 3 && Int(b["stream_type"]) != 0));
                        return Ok("", new JsonObject { ["list"] = new JsonArray(list.Select(BroadcasterRow).ToArray()) });
                    }
                case "broadcaster/info":
                    {
                        JsonNode b = Broadcasters().FirstOrDefault(x => Int(x["id"]) == Int(args["id"]));
                        if (b == null)
                            return Fail(400, "主播不存在");
                        JsonObject info = (JsonObject)BroadcasterRow(b);
                        info["fans"] = Copy(b["fans"]);
                        info["guardian"] = new JsonArray(((JsonArray)b["guardian"]).Select(id => Users().First(u => Int(u["id"]) == Int(id)))
                            .Select(u => (JsonNode)new JsonObject { ["id"] = Copy(u["id"]), ["username"] = Copy(u["username"]), ["headimgurl"] = Copy(u["headimgurl"]) }).ToArray());
                        return Ok("", info);
                    }
                case "room/match":
                    {
                        JsonNode[] online = Broadcasters().Where(b => Int(b["online"]) == 1 && Int(b["group"]) == 0).ToArray();
                        if (online.Length == 0)
                            return Fail(400, "暂无可匹配的房间");
                        JsonNode b = online[random.Next(online.Length)];
                        return Ok("", new JsonObject { ["room"] = Copy(b["room"]), ["stream"] = Copy(b["stream"]), ["headimgurl"] = Copy(b["headimgurl"]), ["stream_type"] = Copy(b["stream_type"]), ["id"] = Copy(b["id"]) });
                    }
                case "room/bets":
                    return Ok("", Copy(State["bets"]));
                case "room/gifts":
                    return Ok("", Copy(State["gifts"]));
                case "room/lucky":
                    return Ok("", LuckyInfo());
                case "room/records":
                    {
                        JsonNode b = Broadcasters().FirstOrDefault(x => Int(x["id"]) == Int(args["broadcaster_id"]));
                        if (b == null)
                            return Fail(400, "主播不存在");
                        JsonArray h = (JsonArray)b["history"];
                        return Ok("", new JsonObject
                        {
                            ["records"] = Copy(h),
                            ["win"] = h.Count(r => Int(r) == 1),
                            ["tie"] = h.Count(r => Int(r) == 0),
                            ["lose"] = h.Count(r => Int(r) == -1),
                            ["miracle"] = Copy(p["blackjack"]),
                            ["busted"] = Num(p["busted"]),
                        });
                    }
                case "task/list":
                    return Ok("", new JsonArray(Tasks().Select(t => (JsonNode)new JsonObject
                    {
                        ["id"] = Copy(t["id"]),
                        ["description"] = Copy(t["description"]),
                        ["wealth"] = Copy(t["wealth"]),
                        ["status"] = TaskStatus(t),
                        ["number"] = TaskNumber(t),
                        ["stage"] = Copy(t["stage"]),
                    }).ToArray()));
                case "task/finish":
                    {
                        JsonNode t = Tasks().FirstOrDefault(x => Int(x["id"]) == Int(args["id"]));
                        if (t == null || TaskStatus(t) != 1)
                            return Fail(400, t != null && TaskStatus(t) == 2 ? "奖励已领取" : "任务未完成");
                        t["claimed"] = true;
                        Add(p, "wealth", Num(t["wealth"]));
                        return Ok("领取成功", Balance());
                    }
                case "award/info":
                    return Ok("", new JsonObject { ["award"] = Num(p["award"]), ["records"] = Copy(State["award_records"]) });
                case "award/transform":
                    {
                        int quota = Int(args["quota"]);
                        if (quota <= 0 || quota > Num(p["award"]))
                            return Fail(400, "红包余额不足");
                        int wealth = quota * Int(State["award_rate"]);
                        Add(p, "award", -quota);
                        Add(p, "wealth", wealth);
                        AddAwardRecord("兑换魔法石", -quota);
                        return Ok("兑换成功，获得" + wealth + "魔法石", null);
                    }
                case "award/withdraw":
                    {
                        int quota = Int(args["quota"]);
                        if (quota < Int(State["withdraw_min"]))
                            return Fail(400, "红包满" + State["withdraw_min"] + "才能提现");
                        if (quota > Num(p["award"]))
                            return Fail(400, "红包余额不足");
                        if (string.IsNullOrWhiteSpace(args["alipay"]) || string.IsNullOrWhiteSpace(args["name"]))
                            return Fail(400, "请填写支付宝账号和姓名");
                        Add(p, "award", -quota);
                        AddAwardRecord("提现到" + args["alipay"], -quota);
                        return Ok("提现申请已提交", null);
                    }
                case "recommend/list":
                    {
                        JsonNode[] users = Users().Where(u => Int(u["referrer_uid"]) == Int(p["uid"])).ToArray();
                        return Ok("", new JsonObject { ["total"] = users.Length, ["data"] = new JsonArray(users.Select(u => (JsonNode)new JsonObject { ["user"] = Copy(u) }).ToArray()) });
                    }
                case "shop/list":
                    return Ok("", new JsonObject { ["balances"] = Copy(State["shop"]) });
                case "shop/transform":
                    {
                        // This reply is in the older shape: "result" or "errors".
                        int quantity = Int(args["quantity"]);
                        if (quantity <= 0 || quantity > Num(p["diamond"]))
                            return new JsonObject { ["code"] = 400, ["errors"] = new JsonObject { ["message"] = "钻石不足" } };
                        int wealth = quantity * Int(State["diamond_rate"]);
                        Add(p, "diamond", -quantity);
                        Add(p, "wealth", wealth);
                        AddRecord(4, new JsonObject { ["quantity"] = wealth, ["cost"] = quantity });
                        return new JsonObject { ["code"] = 200, ["message"] = "兑换成功", ["result"] = Balance() };
                    }
                case "pay/order":
                    {
                        int quantity = Int(args["quantity"]);
                        JsonNode item = ((JsonArray)State["shop"]).FirstOrDefault(s => Int(s["type"]) == 1 && Int(s["quantity"]) == quantity);
                        if (item == null)
                            return Fail(400, "商品不存在");
                        string id = DateTime.Now.ToString("yyyyMMddHHmmss") + random.Next(1000, 10000);
                        State["orders"][id] = new JsonObject { ["quantity"] = quantity, ["cost"] = Copy(item["cost"]), ["paid"] = false, ["credited"] = false };
                        return Ok("", new JsonObject
                        {
                            ["order_id"] = id,
                            ["prepayid"] = "wx" + Guid.NewGuid().ToString("N"),
                            ["noncestr"] = Guid.NewGuid().ToString("N").Substring(0, 16),
                            ["timestamp"] = DateTimeOffset.Now.ToUnixTimeSeconds().ToString(),
                            ["sign"] = Guid.NewGuid().ToString("N").ToUpper(),
                        });
                    }
                case "pay/query":
                    {
                        JsonNode order = args["order_id"] == null ? null : State["orders"][args["order_id"]];
                        if (order == null)
                            return Fail(400, "订单不存在");
                        if (!(bool)order["paid"])
                            return Fail(400, "订单未支付");
                        if ((bool)order["credited"])
                            return Ok("订单已完成", Balance());
                        order["credited"] = true;
                        Add(p, "diamond", Num(order["quantity"]));
                        p["game_config"]["recharge_first"] = 0;
                        AddRecord(3, new JsonObject { ["quantity"] = Copy(order["quantity"]), ["cost"] = Copy(order["cost"]) });
                        return Ok("充值成功", Balance());
                    }
                case "game/invite":
                    return Ok("", new JsonObject { ["url"] = (string)State["config"]["game_share"]["url"] + "?invite=" + p["uid"] });
                default:
                    return Fail(404, "Not Found");
            }
        }

        #region 状态
        IEnumerable<JsonNode> Users()
        {
            return (JsonArray)State["users"];
        }

        IEnumerable<JsonNode> Broadcasters()
        {
            return (JsonArray)State["broadcasters"];
        }

        IEnumerable<JsonNode> Tasks()
        {
            return (JsonArray)State["tasks"];
        }

        JsonArray Records(int type)
        {
            return (JsonArray)State["records"][type.ToString()];
        }

        void AddRecord(int type, JsonObject record)
        {
            record["created"] = Now();
            Records(type).Add(record);
        }

        void AddAwardRecord(string description, double award)
        {
            ((JsonArray)State["award_records"]).Add(new JsonObject { ["created"] = Now(), ["description"] = description, ["award"] = award });
        }

        JsonObject Balance()
        {
            return new JsonObject { ["wealth"] = Num(Player["wealth"]), ["diamond"] = Num(Player["diamond"]) };
        }

        /// <summary>The level is how many thresholds of "levels" the experience has reached.</summary>
        int Level()
        {
            return ((JsonArray)State["levels"]).Count(t => Num(Player["experience"]) >= Num(t));
        }

        JsonObject LevelConfig()
        {
            JsonArray levels = (JsonArray)State["levels"];
            return new JsonObject { ["experience_low"] = Num(Player["experience"]), ["experience_up"] = Num(levels[Math.Min(Level(), levels.Count - 1)]) };
        }

        JsonObject PlayerInfo()
        {
            JsonObject p = Player;
            JsonObject info = new JsonObject();
            foreach (string key in new[] { "uid", "username", "headimgurl", "bio", "birthday", "level_rank", "win_rank", "wealth", "diamond", "award", "active" })
                info[key] = Copy(p[key]);
            info["level"] = Level();
            info["referrer_count"] = Users().Count(u => Int(u["referrer_uid"]) == Int(p["uid"]));
            info["level_config"] = LevelConfig();
            JsonNode referrer = Users().FirstOrDefault(u => Int(u["uid"]) == Int(p["referrer_uid"]));
            info["relation"] = referrer == null ? new JsonObject() : new JsonObject { ["referrer"] = new JsonObject { ["uid"] = Copy(referrer["uid"]), ["username"] = Copy(referrer["username"]) } };
            info["config"] = Copy(p["game_config"]);
            return info;
        }

        static JsonNode BroadcasterRow(JsonNode b)
        {
            JsonObject row = new JsonObject();
            foreach (string key in new[] { "id", "name", "headimgurl", "room", "stream", "stream_type", "online", "follow", "viewer_count" })
                row[key] = Copy(b[key]);
            return row;
        }

        JsonObject LuckyInfo()
        {
            JsonObject p = Player;
            JsonArray all = (JsonArray)State["lucky_all"];
            JsonNode next = all[Math.Min(Int(p["lucky_stage"]), all.Count - 1)];
            return new JsonObject
            {
                ["lucky_all"] = Copy(all),
                ["lucky_lock"] = Copy(p["lucky_lock"]),
                ["wealth"] = Num(p["wealth"]),
                ["lucky"] = Num(p["lucky"]),
                ["lucky_limit"] = Num(next["lucky"]),
                ["lucky_wealth"] = Num(next["wealth"]),
                ["lucky_stage"] = Copy(p["lucky_stage"]),
                ["lucky_stage_all"] = all.Count,
            };
        }

        /// <summary>Today's count of what a task asks for: logins (today's session), gifts sent, games played.</summary>
        int TaskNumber(JsonNode t)
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            switch ((string)t["kind"])
            {
                case "gift":
                    return Records(2).Count(r => ((string)r["created"]).StartsWith(today));
                case "game":
                    return Records(1).Count(r => ((string)r["created"]).StartsWith(today));
                default:
                    return 1;
            }
        }

        /// <summary>0 未完成, 1 可领取, 2 已领取</summary>
        int TaskStatus(JsonNode t)
        {
            if (t["claimed"] != null)
                return 2;
            return TaskNumber(t) >= Int(t["stage"]) ? 1 : 0;
        }
        #endregion
    }
}
