// Stand-in for the game server's red-coin side (junior.htm / platform.htm): WeChat login and cash-out, sign-in, wallet, tasks, records.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    /// <summary>One player's red-coin state (red coin: 10000 = 1 yuan; paper money; legal money in fen).</summary>
    public sealed class CoinPlayer
    {
        public string PlayerId, OpenId, NickName;
        /// <summary>The client's own BaseInfo JSON (CLIENT_DATA), handed back in LOGIN.</summary>
        public string ClientData;
        public long CreateTime, LoginLatest, RedPackCoinSignTime, CashSignTime, PaperMoneyFreeTime;
        public DateTime Day, LastLoginDay, CashSignDay;
        public int LoginDays, Grade, PaperMoneyLevel, PaperMoneyFreeCount, PaperMoneyVideoCount, VideoCount;
        public int RedPackCoinSignDays, CashSignDays, RedPackCoinSignStatus, CashSignStatus, SignRewardedDays;
        public long RedPackCoin, PaperMoney, PaperMoneyFree, LegalMoney;
        /// <summary>The last free claim may still be doubled by a video.</summary>
        public bool FreeVideoOpen;
        public List<int> PaymentList = new List<int>();
        /// <summary>Ids 1-4: plans (status 0 running, 1 claimable, 2 claimed); ids 5-9: jobs (time "" = idle).</summary>
        public List<CoinTask> Tasks = Enumerable.Range(1, 9).Select(i => new CoinTask { id = i }).ToList();
        /// <summary>Newest first.</summary>
        public List<CoinRecord> Records = new List<CoinRecord>();
    }

    public sealed class CoinTask
    {
        public int id, count, status;
        public string time = "";
    }

    public sealed class CoinRecord
    {
        public long coin;
        public string time, reason;
    }

    /// <summary>A cash-out tier: what kind of balance pays it and how much (fen).</summary>
    public sealed class Charge
    {
        public const string Wallet = "wallet", RedCoin = "redCoin", Pocket = "pocket";
        public string Kind;
        public int Fen;
        public Charge(string kind, int fen) { Kind = kind; Fen = fen; }
    }

    /// <summary>A withdrawal asked for; nothing is ever paid, the request is only recorded.</summary>
    public sealed class Payout
    {
        public DateTime Time;
        public string Kind, PlayerId, OrderId, Account, Name, Phone;
        public int Fen;
        /// <summary>false: held for review (balance untouched).</summary>
        public bool Permitted;
    }

    public static partial class Server
    {
        #region red-coin rules
        /// <summary>Error codes (rows of wrong_text_dict): a job is running, a daily limit is used up, cooling down, already done, nothing to claim.</summary>
        public const int ErrWorking = 1, ErrLimit = 2, ErrCoolDown = 3, ErrDone = 4, ErrNothing = 5;
        /// <summary>Red coin given for 7-day sign-in days 1-7.</summary>
        public static readonly int[] SignRewards = { 2000, 3000, 4000, 5000, 6000, 8000, 20000 };
        /// <summary>Paper money needed to reach wallet level 1, 2, ...</summary>
        public static readonly long[] LevelTargets = { 1000, 3000, 6000, 10000, 15000, 21000, 28000, 36000, 45000, 55000 };
        /// <summary>Plans 1-4 (watch wallet videos, finish jobs, level up, use welfare): how many times, and their paper money.</summary>
        public static readonly int[] PlanTargets = { 5, 3, 3, 3 }, PlanRewards = { 500, 800, 1000, 1000 };
        /// <summary>Paper money for jobs 5-9, and for claiming any task with a video instead.</summary>
        public static readonly int[] WorkRewards = { 300, 400, 500, 600, 800 };
        public static int TaskVideoReward = 1500;
        public const int FreeClaimsPerDay = 3, FreeCoolDownSeconds = 120, WalletVideosPerDay = 10;
        /// <summary>Cash-out tiers by chargeId (list_red_coin rows 1-14 = 26-39: five of 0.3 yuan, five of 0.5, then 10-100;
        /// list_pocket_money 41-47; wallet row 1).</summary>
        public static readonly Dictionary<int, Charge> Charges = new Dictionary<int, Charge>
        {
            { 1, new Charge(Charge.Wallet, 30) },
            { 26, new Charge(Charge.RedCoin, 30) }, { 27, new Charge(Charge.RedCoin, 30) }, { 28, new Charge(Charge.RedCoin, 30) },
            { 29, new Charge(Charge.RedCoin, 30) }, { 30, new Charge(Charge.RedCoin, 30) }, { 31, new Charge(Charge.RedCoin, 50) },
            { 32, new Charge(Charge.RedCoin, 50) }, { 33, new Charge(Charge.RedCoin, 50) }, { 34, new Charge(Charge.RedCoin, 50) },
            { 35, new Charge(Charge.RedCoin, 50) }, { 36, new Charge(Charge.RedCoin, 1000) }, { 37, new Charge(Charge.RedCoin, 2000) },
            { 38, new Charge(Charge.RedCoin, 5000) }, { 39, new Charge(Charge.RedCoin, 10000) },
            { 41, new Charge(Charge.Pocket, 100) }, { 42, new Charge(Charge.Pocket, 300) }, { 43, new Charge(Charge.Pocket, 500) },
            { 44, new Charge(Charge.Pocket, 1000) }, { 45, new Charge(Charge.Pocket, 2000) }, { 46, new Charge(Charge.Pocket, 5000) },
            { 47, new Charge(Charge.Pocket, 10000) },
        };
        /// <summary>Withdrawals above this (fen) are held for review (permit false).</summary>
        public static int AutoPayLimitFen = 100;
        #endregion

        public static readonly Dictionary<string, CoinPlayer> CoinPlayers = new Dictionary<string, CoinPlayer>();
        public static readonly List<Payout> Payouts = new List<Payout>();

        private static readonly HashSet<string> s_CoinActions = new HashSet<string>
        {
            "LOGIN", "SIGN", "SIGN_REWARD", "CLIENT_DATA", "PAPER_MONEY_FREE", "VIDEO", "TASK_WORK", "TASK_REWARD",
            "RED_PACK_COIN", "RED_PACK_COIN_RECORD", "LEGAL_MONEY", "UPGRADE", "USE_WELFARE"
        };

        private static void ResetState()
        {
            CoinPlayers.Clear();
            PacketPlayers.Clear();
            Payouts.Clear();
            s_NextPacketId = 100001;
        }

        private static string RedCoin(string action, JObject q)
        {
            var now = Now();
            if (action == "juniorWeixinLogin") return WeixinLogin(Str(q, "code"), Str(q, "gamePackage"));
            if (action == "juniorWeixinCash") return WeixinCash(Str(q, "openid"), Int(q, "chargeId"), now);
            if (action == null || !s_CoinActions.Contains(action)) return null;

            var p = CoinPlayerOf(Str(q, "playerId"), now);
            var r = new JObject { ["errorCode"] = 0 };
            int err = 0;
            switch (action)
            {
                case "LOGIN":
                    if (p.LastLoginDay != now.Date) { p.LoginDays++; p.LastLoginDay = now.Date; }
                    p.LoginLatest = Millis(now);
                    r["createTime"] = p.CreateTime;
                    r["serverTime"] = Millis(now);
                    r["taskList"] = JToken.FromObject(p.Tasks);
                    r["intData"] = new JObject
                    {
                        ["redPackCoinSignDays"] = p.RedPackCoinSignDays, ["cashSignDays"] = p.CashSignDays,
                        ["redPackCoinSignStatus"] = p.RedPackCoinSignStatus, ["cashSignStatus"] = p.CashSignStatus,
                        ["loginDays"] = p.LoginDays, ["grade"] = p.Grade, ["paperMoneyLevel"] = p.PaperMoneyLevel,
                        ["paperMoneyFreeCount"] = p.PaperMoneyFreeCount, ["paperMoneyVideoCount"] = p.PaperMoneyVideoCount,
                        ["videoCount"] = p.VideoCount
                    };
                    r["intListData"] = new JObject { ["paymentList"] = new JArray(p.PaymentList), ["redPackCoinSignReward"] = new JArray(SignRewards) };
                    r["longData"] = new JObject { ["redPackCoin"] = p.RedPackCoin, ["paperMoney"] = p.PaperMoney, ["paperMoneyFree"] = p.PaperMoneyFree };
                    r["stringData"] = new JObject();
                    r["timeData"] = new JObject
                    {
                        ["loginLatest"] = p.LoginLatest, ["redPackCoinSignTime"] = p.RedPackCoinSignTime,
                        ["cashSignTime"] = p.CashSignTime, ["paperMoneyFreeTime"] = p.PaperMoneyFreeTime
                    };
                    r["intKeyValueListData"] = new JObject();
                    r["data"] = new JObject();
                    if (p.ClientData != null)
                    {
                        try { r["data"]["clientData"] = JObject.Parse(p.ClientData); } catch (JsonException) { }
                    }
                    break;
                case "SIGN":
                    if (Int(q, "signType") == 1)
                    {
                        if (p.CashSignStatus == 1 || p.CashSignDays >= 10) { err = ErrDone; break; }
                        if (p.CashSignDay < now.Date.AddDays(-1)) p.CashSignDays = 0;
                        p.CashSignDays++;
                        p.CashSignStatus = 1;
                        p.CashSignDay = now.Date;
                        p.CashSignTime = Millis(now);
                        r["signDays"] = p.CashSignDays;
                    }
                    else
                    {
                        if (p.RedPackCoinSignStatus == 1 || p.RedPackCoinSignDays >= SignRewards.Length) { err = ErrDone; break; }
                        p.RedPackCoinSignDays++;
                        p.RedPackCoinSignStatus = 1;
                        p.RedPackCoinSignTime = Millis(now);
                        r["signDays"] = p.RedPackCoinSignDays;
                    }
                    r["signTime"] = now.ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                case "SIGN_REWARD":
                {
                    int day = Int(q, "rewardId");
                    if (day < 1 || day > p.RedPackCoinSignDays || day <= p.SignRewardedDays) { err = ErrNothing; break; }
                    p.SignRewardedDays = day;
                    AddCoin(p, SignRewards[day - 1], "签到奖励", now);
                    r["reward"] = SignRewards[day - 1];
                    r["redPackCoin"] = p.RedPackCoin;
                    r["redPackCoinSignReward"] = new JArray(SignRewards);
                    r["redPackCoinRecord"] = JToken.FromObject(p.Records);
                    break;
                }
                case "CLIENT_DATA":
                    p.ClientData = Str(q, "data");
                    break;
                case "PAPER_MONEY_FREE":
                    if (p.PaperMoneyFreeCount >= FreeClaimsPerDay) { err = ErrLimit; break; }
                    if (Millis(now) - p.PaperMoneyFreeTime < FreeCoolDownSeconds * 1000L) { err = ErrCoolDown; break; }
                    p.PaperMoneyFree = 100 * (p.PaperMoneyLevel + 1) + 50 * p.PaperMoneyFreeCount;
                    p.PaperMoneyFreeCount++;
                    p.PaperMoneyFreeTime = Millis(now);
                    p.FreeVideoOpen = true;
                    AddPaper(p, p.PaperMoneyFree);
                    r["paperMoneyFree"] = p.PaperMoneyFree;
                    r["paperMoneyFreeTime"] = p.PaperMoneyFreeTime;
                    r["paperMoneyLevel"] = p.PaperMoneyLevel;
                    r["paperMoney"] = p.PaperMoney;
                    r["paperMoneyFreeCount"] = p.PaperMoneyFreeCount;
                    break;
                case "VIDEO":
                {
                    int type = Int(q, "type");
                    if (type == 0) err = ClaimTask(p, Int(q, "taskId"), TaskVideoReward);
                    else if (type == 1)
                    {
                        if (p.PaperMoneyVideoCount >= WalletVideosPerDay) err = ErrLimit;
                        else
                        {
                            p.PaperMoneyVideoCount++;
                            AddPaper(p, 200 + 100 * p.PaperMoneyLevel);
                            Progress(p, 1);
                        }
                    }
                    else if (type == 2)
                    {
                        if (!p.FreeVideoOpen) err = ErrNothing;
                        // The video takes the free claim's place: twenty times its amount in all, as the client shows.
                        else { p.FreeVideoOpen = false; AddPaper(p, p.PaperMoneyFree * 19); }
                    }
                    if (err != 0) break;
                    p.VideoCount++;
                    r["videoCount"] = p.VideoCount;
                    r["type"] = type;
                    r["paperMoneyLevel"] = p.PaperMoneyLevel;
                    r["paperMoney"] = p.PaperMoney;
                    r["paperMoneyVideoCount"] = p.PaperMoneyVideoCount;
                    r["taskList"] = JToken.FromObject(p.Tasks);
                    break;
                }
                case "TASK_WORK":
                {
                    int id = Int(q, "taskId");
                    if (id < 5 || id > 9) { err = ErrNothing; break; }
                    if (p.Tasks.Skip(4).Any(t => t.time != "")) { err = ErrWorking; break; }
                    p.Tasks[id - 1].time = Millis(now).ToString();
                    r["taskList"] = JToken.FromObject(p.Tasks);
                    break;
                }
                case "TASK_REWARD":
                {
                    int id = Int(q, "taskId");
                    err = ClaimTask(p, id, id >= 1 && id <= 4 ? PlanRewards[id - 1] : id >= 5 && id <= 9 ? WorkRewards[id - 5] : 0);
                    r["taskList"] = JToken.FromObject(p.Tasks);
                    r["paperMoneyLevel"] = p.PaperMoneyLevel;
                    r["paperMoney"] = p.PaperMoney;
                    break;
                }
                case "RED_PACK_COIN":
                {
                    long coin = Long(q, "coin");
                    if (coin > 0) AddCoin(p, coin, Str(q, "reason") ?? "", now);
                    r["redPackCoinRecord"] = JToken.FromObject(p.Records);
                    break;
                }
                case "RED_PACK_COIN_RECORD":
                    r["redPackCoinRecord"] = JToken.FromObject(p.Records);
                    break;
                case "LEGAL_MONEY":
                    r["legalMoney"] = p.LegalMoney;
                    break;
                case "UPGRADE":
                case "USE_WELFARE":
                    if (action == "UPGRADE") p.Grade++;
                    Progress(p, action == "UPGRADE" ? 3 : 4);
                    r["taskList"] = JToken.FromObject(p.Tasks);
                    break;
            }
            if (err != 0) r = new JObject { ["errorCode"] = err };
            return r.ToString(Formatting.None);
        }

        private static string WeixinLogin(string code, string gamePackage)
        {
            if (string.IsNullOrEmpty(code)) return new JObject { ["errorCode"] = 0, ["success"] = false }.ToString(Formatting.None);
            // The phone's code is "<device>.<n>": the same phone always comes back as the same WeChat account.
            int dot = code.LastIndexOf('.');
            // No WeChat service is called here: any non-empty code succeeds, and the openid is
            // derived locally from the code's text before its last dot. So an invented or reused
            // code still logs in, whereas WeChat's own code exchange refuses a code it did not
            // issue or has already taken. The tokens, unionid and avatar link below are also made
            // up locally rather than returned by WeChat.
            string openid = "o" + Hash("wx:" + (dot > 0 ? code.Substring(0, dot) : code)).Substring(0, 27);
            var p = CoinPlayers.Values.FirstOrDefault(c => c.OpenId == openid);
            if (p == null)
            {
                p = CoinPlayerOf(new Guid(Convert.FromHexString(Hash("player:" + openid))).ToString(), Now());
                p.OpenId = openid;
                p.NickName = "微信用户" + openid.Substring(openid.Length - 4);
            }
            return new JObject
            {
                ["errorCode"] = 0, ["success"] = true, ["userInfoReqSuccess"] = true,
                ["access_token"] = Hash("access:" + openid + code), ["expires_in"] = 7200, ["refresh_token"] = Hash("refresh:" + openid + code),
                ["openid"] = openid, ["scope"] = "snsapi_userinfo", ["unionid"] = "u" + Hash("union:" + openid).Substring(0, 27),
                ["avatar"] = "http://cdn.example/avatar/" + openid + ".png", ["nickName"] = p.NickName, ["gamePackage"] = gamePackage,
                ["playerId"] = p.PlayerId
            }.ToString(Formatting.None);
        }

        /// <summary>A WeChat cash-out: recorded as a payout and taken off the balance; nothing is paid.</summary>
        private static string WeixinCash(string openid, int chargeId, DateTime now)
        {
            var r = new JObject { ["errorCode"] = 0, ["permit"] = true, ["success"] = false, ["chargeId"] = chargeId, ["platformMoney"] = 0 };
            var p = CoinPlayers.Values.FirstOrDefault(c => c.OpenId != null && c.OpenId == openid);
            if (p == null || !Charges.TryGetValue(chargeId, out var charge)) return r.ToString(Formatting.None);
            r["platformMoney"] = charge.Fen;
            var payout = new Payout { Time = now, Kind = charge.Kind, PlayerId = p.PlayerId, Account = openid, Fen = charge.Fen, Permitted = charge.Fen <= AutoPayLimitFen };
            if (!payout.Permitted)
            {
                r["permit"] = false;
                Payouts.Add(payout);
                return r.ToString(Formatting.None);
            }
            bool enough = charge.Kind == Charge.RedCoin ? p.RedPackCoin >= charge.Fen * 100L
                : charge.Kind == Charge.Pocket ? p.LegalMoney >= charge.Fen
                : !p.PaymentList.Contains(chargeId);
            if (!enough) return r.ToString(Formatting.None);
            if (charge.Kind == Charge.RedCoin) AddCoin(p, -charge.Fen * 100L, "提现", now);
            if (charge.Kind == Charge.Pocket) p.LegalMoney -= charge.Fen;
            p.PaymentList.Add(chargeId);
            payout.OrderId = now.ToString("yyyyMMddHHmmss") + Payouts.Count.ToString("D4");
            Payouts.Add(payout);
            r["success"] = true;
            return r.ToString(Formatting.None);
        }

        private static CoinPlayer CoinPlayerOf(string playerId, DateTime now)
        {
            playerId = playerId ?? "";
            if (!CoinPlayers.TryGetValue(playerId, out var p))
                CoinPlayers[playerId] = p = new CoinPlayer { PlayerId = playerId, CreateTime = Millis(now), Day = now.Date };
            if (p.Day != now.Date)
            {
                p.Day = now.Date;
                p.PaperMoneyFreeCount = p.PaperMoneyVideoCount = p.RedPackCoinSignStatus = p.CashSignStatus = 0;
                foreach (var plan in p.Tasks.Take(4)) plan.count = plan.status = 0;
            }
            return p;
        }

        /// <summary>Claims a claimable plan (1-4) or a started job (5-9) for <paramref name="reward"/> paper money.</summary>
        private static int ClaimTask(CoinPlayer p, int id, int reward)
        {
            if (id >= 1 && id <= 4 && p.Tasks[id - 1].status == 1) p.Tasks[id - 1].status = 2;
            else if (id >= 5 && id <= 9 && p.Tasks[id - 1].time != "")
            {
                p.Tasks[id - 1].time = "";
                p.Tasks[id - 1].count++;
                Progress(p, 2);
            }
            else return ErrNothing;
            AddPaper(p, reward);
            return 0;
        }

        /// <summary>One more step on plan <paramref name="plan"/> (1-4).</summary>
        private static void Progress(CoinPlayer p, int plan)
        {
            var task = p.Tasks[plan - 1];
            if (task.status != 0) return;
            task.count++;
            if (task.count >= PlanTargets[plan - 1]) task.status = 1;
        }

        private static void AddPaper(CoinPlayer p, long amount)
        {
            p.PaperMoney += amount;
            p.PaperMoneyLevel = LevelTargets.Count(t => p.PaperMoney >= t);
        }

        private static void AddCoin(CoinPlayer p, long coin, string reason, DateTime now)
        {
            p.RedPackCoin += coin;
            p.Records.Insert(0, new CoinRecord { coin = coin, time = now.ToString("yyyy-MM-dd HH:mm:ss"), reason = reason });
            if (p.Records.Count > 50) p.Records.RemoveAt(50);
        }

        private static string Str(JObject q, string key) { var t = q[key]; return t == null || t.Type == JTokenType.Null ? null : (string)t; }

        private static long Long(JObject q, string key) { return long.TryParse(Str(q, key), out var v) ? v : 0; }

        private static int Int(JObject q, string key) { return (int)Long(q, key); }
    }
}
