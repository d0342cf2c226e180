// Stand-in for the game server's red-packet side (redPack.htm) and its commonTool.htm server time.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    /// <summary>One player's red-packet state; money in fen.</summary>
    public sealed class PacketPlayer
    {
        public string Id;
        /// <summary>Balance, and everything ever received.</summary>
        public int Total, Received;
        /// <summary>The packet rolled by redPackRand and not opened yet (0: none).</summary>
        public int Pending;
        public int Opened, OpenedToday;
        public DateTime Day;
        public List<Payout> Draws = new List<Payout>();
        public List<string> Reports = new List<string>();
    }

    public static partial class Server
    {
        /// <summary>Packets a player may open a day; the least a withdrawal needs (fen, the client's 150 yuan tier).</summary>
        public static int PacketsPerDay = 30, DrawMinimumFen = 15000;

        public static readonly Dictionary<string, PacketPlayer> PacketPlayers = new Dictionary<string, PacketPlayer>();
        private static int s_NextPacketId;

        private static string RedPacket(string action, JObject q)
        {
            var now = Now();
            string id = Str(q, "id") ?? "";
            PacketPlayer p;
            if (!PacketPlayers.TryGetValue(id, out p))
            {
                // A first visit comes as "<udid>-<package>": the server gives the player its own id, which the client then keeps.
                if (id == "" || id.Contains("-"))
                    do id = (s_NextPacketId++).ToString(); while (PacketPlayers.ContainsKey(id));
                PacketPlayers[id] = p = new PacketPlayer { Id = id, Day = now.Date };
            }
            if (p.Day != now.Date) { p.Day = now.Date; p.OpenedToday = 0; }

            var r = new JObject { ["errorCode"] = 0 };
            switch (action)
            {
                case "redPackInfo":
                    r["redPackExist"] = p.Pending > 0;
                    r["redPackTotal"] = p.Total;
                    r["id"] = p.Id;
                    r["redPackMoney"] = p.Received;
                    break;
                case "redPackRand":
                    if (p.Pending == 0 && p.OpenedToday < PacketsPerDay && !string.IsNullOrEmpty(Str(q, "redPackStrategy"))) p.Pending = NextPacket(p);
                    r["redPackExist"] = p.Pending > 0;
                    r["redPackMoney"] = p.Pending;
                    r["redPackTotal"] = p.Total;
                    break;
                case "redPackGain":
                {
                    // A rolled packet, or (turntable, sign-in and cash-delivery draws open one directly) a new one.
                    int amount = p.Pending > 0 ? p.Pending : p.OpenedToday < PacketsPerDay ? NextPacket(p) : 0;
                    p.Pending = 0;
                    if (amount > 0) { p.Total += amount; p.Received += amount; p.Opened++; p.OpenedToday++; }
                    r["success"] = amount > 0;
                    r["redPackExist"] = false;
                    r["amount"] = amount;
                    r["redPackTotal"] = p.Total;
                    break;
                }
                case "redPackDraw":
                {
                    int amount = Int(q, "amount");
                    bool ok = amount >= DrawMinimumFen && amount <= p.Total && !string.IsNullOrEmpty(Str(q, "alipayAccount"));
                    r["success"] = ok;
                    r["amount"] = amount;
                    if (ok)
                    {
                        p.Total -= amount;
                        var payout = new Payout
                        {
                            Time = now, Kind = "alipay", PlayerId = p.Id, Fen = amount, Permitted = false,
                            Account = Str(q, "alipayAccount"), Name = Str(q, "realName"), Phone = Str(q, "mobilePhone"),
                            OrderId = now.ToString("yyyyMMddHHmmss") + Payouts.Count.ToString("D4")
                        };
                        p.Draws.Add(payout);
                        Payouts.Add(payout);
                        r["orderId"] = payout.OrderId;
                    }
                    r["redPackTotal"] = p.Total;
                    break;
                }
                case "redPackDrawRecord":
                {
                    var last = p.Draws.LastOrDefault();
                    r["recordExist"] = last != null;
                    if (last == null) break;
                    r["completed"] = last.Permitted;
                    r["amount"] = last.Fen;
                    r["orderId"] = last.OrderId;
                    r["createTime"] = Millis(last.Time);
                    break;
                }
                case "redPackReport":
                    p.Reports.Add(q.ToString(Formatting.None));
                    break;
                default:
                    return null;
            }
            return r.ToString(Formatting.None);
        }

        /// <summary>Packets shrink as the balance nears the withdrawal minimum: the first is the largest.</summary>
        private static int NextPacket(PacketPlayer p)
        {
            return Math.Clamp((DrawMinimumFen - p.Total) / (20 + 10 * p.Opened), 1, 800);
        }

        private static string CommonTool(string action)
        {
            if (action != "SERVER_TIME") return null;
            return new JObject { ["errorCode"] = 0, ["time"] = Millis(Now()) }.ToString(Formatting.None);
        }
    }
}
