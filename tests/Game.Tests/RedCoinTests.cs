/*
 * Tests the red-coin rewards of the shared game (sign-in, free and video red coins, wallet paper
 * money, work and plan tasks, withdrawal tiers and records) by clicking through its screens and
 * comparing the client model with the server's per-player records. The constructor switches the
 * strategy to NewRedCoin, subscribes to prompts, logs in once through WeChat if no player is
 * loaded (otherwise it reopens IdiomMain) and closes the sign popup. Dispose undoes that, so the
 * next test class sees the default strategy with IdiomMain open. Player data persists across
 * tests, so assertions compare values before and after an action instead of absolute totals.
 * Refusals are checked by an unchanged request count and a collected prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.UI;
using Host;
using StandInServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The NewerRedCoin system (junior.htm / platform.htm). The shared game boots as a red-packet build (the
    /// initializer of IdiomModel.redPacketStrategy); each test sets that field to NewRedCoin, as a red-coin build has it,
    /// logs in with WeChat the way the start does for NewRedCoin (or reopens IdiomMain), and sets the field back.
    /// </summary>
    [Collection("Game")]
    public class RedCoinTests : IDisposable
    {
        /// <summary>
        /// Path prefix of the red-coin hub panel inside IdiomMain; every hub button path is built
        /// from it.
        /// </summary>
        private const string Hub = "IdiomMain/Panel/NewerRedCoinElementView/";
        private readonly Commands _commands = new Commands(System.IO.TextWriter.Null);
        /// <summary>
        /// xUnit builds a new class instance for each test, so this list only holds prompts raised
        /// during the current test.
        /// </summary>
        private readonly List<string> _prompts = new List<string>();

        public RedCoinTests(GameFixture game)
        {
            Assert.True(game.Booted);
            Singleton<IdiomModel>.Instance.redPacketStrategy = RedPacketStrategy.NewRedCoin;
            Singleton<UISignalManager>.Instance.ShowPromptSignal.AddListener(_prompts.Add);
            // The player stays logged in across tests, so only the first test that finds
            // playerInfo null performs the WeChat login.
            if (Model.playerInfo == null)
                Login();
            else
                OpenMain();
            // The sign popup can open right after login or reopening main; it is closed so clicks
            // reach the hub.
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.SevenDaySign);
            StartScene.Run(0.5f);
        }

        public void Dispose()
        {
            Singleton<UISignalManager>.Instance.ShowPromptSignal.RemoveListener(_prompts.Add);
            // Puts back the strategy the shared game booted with, then reopens IdiomMain under it.
            Singleton<IdiomModel>.Instance.redPacketStrategy = RedPacketStrategy.RedPacket150Yuan;
            OpenMain();
        }

        private static void OpenMain()
        {
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.IdiomMain });
            StartScene.Run(0.5f);
        }

        private static NewerRedCoinModel Model => Singleton<NewerRedCoinModel>.Instance;

        /// <summary>
        /// The server stores players by id; this indexer throws if the client has no logged-in
        /// player the server knows.
        /// </summary>
        private static CoinPlayer ServerPlayer => Server.CoinPlayers[Model.GetPlayerID()];

        /// <summary>
        /// Counts every request with this action since the server started; tests compare two counts
        /// to prove one request was or was not sent.
        /// </summary>
        private static int Sent(string action) => Server.Requests.Count(r => r.Action == action);

        /// <summary>What GameStartCommand does when NewRedCoin is selected, then the player's tap on WeChat login.</summary>
        private void Login()
        {
            // MessageInit runs before Login opens, and a one-second wait after the WeChat click
            // lets the login exchange and hub open finish.
            Model.MessageInit();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.Login });
            StartScene.Run(0.5f);
            Click("Login/WeiXinLogin", 1);
        }

        private void Click(string path, float wait = 0)
        {
            // Checking the node first makes a missing path fail here rather than as a silent no-op
            // click.
            Assert.NotNull(Commands.FindNode(path));
            _commands.Run("click " + path);
            StartScene.Run(wait);
        }

        private void Click(UnityEngine.GameObject node, float wait = 0)
        {
            // Pointer.Click reports whether the click landed, and the wait is always at least half
            // a second.
            Assert.True(UnityStandIn.Pointer.Click(node));
            StartScene.Run(0.5f + wait);
        }

        private static UnityEngine.GameObject WorkButton(int index)
        {
            // Rows of the work list in display order; index 0 is the first row.
            return Commands.FindNode("Work/Bg/ScrollRect/Viewport/Content").transform.GetChild(index).Find("WorkBtn").gameObject;
        }

        private static bool Shown(UIDefine.Name ui) => Commands.ActiveViews().Any(v => v.UIName == ui);

        /// <summary>
        /// One full free red-coin claim: open it, take it, then close the reward popup so the hub
        /// is on top again.
        /// </summary>
        private void EarnFreeCoins()
        {
            Click(Hub + "FreeBtn");
            Click("GetRedCoin/Bg/RecBtn", 0.5f);
            Click("GetCoinReward/Bg/RecBtn");
        }

        [Fact]
        public void WeChatLoginLogsInAndShowsTheHub()
        {
            int logins = Sent("LOGIN");
            var before = Model.playerInfo;

            Login();

            Assert.Equal(logins + 1, Sent("LOGIN"));
            Assert.NotSame(before, Model.playerInfo);
            Assert.Equal(ServerPlayer.OpenId, Model.GetOpenId());
            Assert.True(Shown(UIDefine.Name.IdiomMain));
            Assert.Equal(Model.playerInfo.longData.redPackCoin.ToString(), Commands.FindNode(Hub + "Money/Value").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(Model.GetSignRedDotState(), Commands.FindNode(Hub + "SignBtn/RedDot") != null);
            Assert.Equal(Model.GetWalletRedDotState(), Commands.FindNode(Hub + "WalletBtn/RedDot") != null);
        }

        [Fact]
        public void SevenDaySignGivesTheDaysRewardOncePerDay()
        {
            int days = Model.playerInfo.intData.redPackCoinSignDays;
            // SignRewards is indexed by the days already signed, so after 2 signed days the reward
            // is SignRewards[2].
            long coin = ServerPlayer.RedPackCoin;
            Click(Hub + "SignBtn");
            Assert.Equal(0, Model.playerInfo.intData.redPackCoinSignStatus);

            // One second lets the sign request and reward popup finish.
            Click("SevenDaySign/Bg/Content/SevenSign/SignBtn", 1);

            Assert.Equal(days + 1, Model.playerInfo.intData.redPackCoinSignDays);
            Assert.Equal(coin + Server.SignRewards[days], ServerPlayer.RedPackCoin);
            Assert.Equal(ServerPlayer.RedPackCoin, Model.playerInfo.longData.redPackCoin);
            Assert.True(Shown(UIDefine.Name.GetCoinReward));
            Click("GetCoinReward/Bg/RecBtn");

            // A second seven-day sign on the same day must raise a prompt and send no request.
            int signs = Sent("SIGN");
            Click("SevenDaySign/Bg/Content/SevenSign/SignBtn", 0.5f);
            Assert.Equal(signs, Sent("SIGN"));
            Assert.Contains("已签到", _prompts);

            // The other sign row sends its own request the first time and is refused the second,
            // so SIGN grows by one across both rows.
            Click("SevenDaySign/Bg/Content/TenSign/SignBtn", 0.5f);
            Assert.Equal(1, ServerPlayer.CashSignDays);
            Assert.Contains("签到成功", _prompts);
            Click("SevenDaySign/Bg/Content/TenSign/SignBtn", 0.5f);
            Assert.Equal(signs + 1, Sent("SIGN"));
            Assert.Contains("今日已签到", _prompts);
            // With both rows signed the hub's sign red dot is removed.
            Assert.Null(Commands.FindNode(Hub + "SignBtn/RedDot"));
        }

        [Fact]
        public void FreeRedCoinsAreClaimedFromTheHubAndVideoOnesComeWithOnlineTime()
        {
            int free = Model.GetFreeRecRedNum();
            long coin = ServerPlayer.RedPackCoin;
            Click(Hub + "FreeBtn");
            // The amount is read from the popup label, so the server total is checked against what
            // the player was shown.
            int amount = int.Parse(Commands.FindNode("GetRedCoin/Bg/Reward/Num").GetComponent<UnityEngine.UI.Text>().text);

            Click("GetRedCoin/Bg/RecBtn", 0.5f);

            Assert.Equal(free - 1, Model.GetFreeRecRedNum());
            Assert.Equal(coin + amount, ServerPlayer.RedPackCoin);
            // Records[0] holds the latest record, here the free red-coin claim.
            Assert.Equal("免费红包", ServerPlayer.Records[0].reason);
            Assert.True(Shown(UIDefine.Name.GetCoinReward));
            Click("GetCoinReward/Bg/RecBtn");

            int videos = Model.GetVideoRecRedNum();
            // Resetting the online-time counter makes the video red coin appear after exactly
            // GetOpenRedCoinTime seconds inside the level.
            Model.curTime = 0;
            Click("IdiomMain/Panel/GoToAnswer", 1.5f);
            StartScene.Run(ConfigManager.AppInfoConfig.GetOpenRedCoinTime());
            Assert.True(Shown(UIDefine.Name.IdiomFillInTheBlank));
            Assert.True(Shown(UIDefine.Name.GetRedCoin));
            Assert.Equal(videos + 1, Model.GetVideoRecRedNum());
            amount = int.Parse(Commands.FindNode("GetRedCoin/Bg/Reward/Num").GetComponent<UnityEngine.UI.Text>().text);
            coin = ServerPlayer.RedPackCoin;

            // The triple button credits three times the shown amount and uses up the video red
            // coin that just appeared.
            Click("GetRedCoin/Bg/ThreeRecBtn", 0.5f);

            Assert.Equal(videos, Model.GetVideoRecRedNum());
            Assert.Equal(coin + 3 * amount, ServerPlayer.RedPackCoin);
            Assert.Equal("视频红包", ServerPlayer.Records[0].reason);
            Click("IdiomFillInTheBlank/Quit");
        }

        [Fact]
        public void WalletGivesFreeAndVideoPaperMoneyWithinItsLimits()
        {
            Click(Hub + "WalletBtn");
            long paper = ServerPlayer.PaperMoney;
            int freeCount = ServerPlayer.PaperMoneyFreeCount, videoCount = ServerPlayer.PaperMoneyVideoCount;

            Click("Wallet/Bottom/FreeBtn", 0.5f);
            Assert.Equal(freeCount + 1, ServerPlayer.PaperMoneyFreeCount);
            // The popup shows the free amount, but the credited paper money is 20 times it: a
            // shown +5 adds 100.
            Assert.Equal("+" + ServerPlayer.PaperMoneyFree, Commands.FindNode("GetPaperCoin/Bg/Num").GetComponent<UnityEngine.UI.Text>().text);
            Click("GetPaperCoin/Bg/RecBtn", 0.5f);
            Assert.Equal(paper + 20 * ServerPlayer.PaperMoneyFree, ServerPlayer.PaperMoney);
            Assert.False(Shown(UIDefine.Name.GetPaperCoin));

            int frees = Sent("PAPER_MONEY_FREE");
            // A second free claim inside the cooldown sends no request and raises the cooldown
            // prompt.
            Click("Wallet/Bottom/FreeBtn", 0.5f);
            Assert.Equal(frees, Sent("PAPER_MONEY_FREE"));
            Assert.Contains("CD冷却中", _prompts);

            paper = ServerPlayer.PaperMoney;
            Click("Wallet/Bottom/VideoBtn", 0.5f);
            Assert.Equal(videoCount + 1, Model.playerInfo.intData.paperMoneyVideoCount);
            Assert.Equal(ServerPlayer.PaperMoney, Model.playerInfo.longData.paperMoney);
            Assert.True(ServerPlayer.PaperMoney > paper);
            // The level is how many level targets the paper money has reached: targets 100 and 500
            // with 300 paper money give level 1.
            Assert.Equal(Server.LevelTargets.Count(t => ServerPlayer.PaperMoney >= t), Model.playerInfo.intData.paperMoneyLevel);
        }

        [Fact]
        public void WorkIsClaimableAfterItsOnlineTimeAndOnlyOneRuns()
        {
            Click(Hub + "WalletBtn");
            Click("Wallet/Bg/TopContent/WorkBtn");
            Click(WorkButton(0), 0.5f);
            // Task 4's time is set when work starts and cleared again when its reward is taken.
            Assert.NotEqual("", ServerPlayer.Tasks[4].time);
            Assert.True(Model.GetOnlineTime() <= 1);

            int starts = Sent("TASK_WORK");
            // Only one work can run at once, so the second row is refused without a request.
            Click(WorkButton(1), 0.5f);
            Assert.Equal(starts, Sent("TASK_WORK"));
            Assert.Contains("正在打工中", _prompts);

            Click("Work/Bg/CloseBtn");
            int taskTime = com.bribevex.Context.ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(1).taskTime;
            // Time is run to 5 seconds before taskTime and then 6 more, so the check flips exactly
            // as taskTime passes: with 60, false at 55 and true at 61.
            StartScene.Run(taskTime - 5);
            Assert.False(Model.IsWorkCanRec());
            StartScene.Run(6);
            Assert.True(Model.IsWorkCanRec());

            long paper = ServerPlayer.PaperMoney;
            int done = ServerPlayer.Tasks[1].count;
            Click("Wallet/Bg/TopContent/WorkBtn");
            // Claiming the finished work pays WorkRewards[0] and counts one more done work in task
            // 1.
            Click(WorkButton(0), 3.5f);
            Click("GetPaperCoin/Bg/CloseBtn", 0.5f);
            Assert.Equal("", ServerPlayer.Tasks[4].time);
            Assert.Equal(paper + Server.WorkRewards[0], ServerPlayer.PaperMoney);
            Assert.Equal(ServerPlayer.PaperMoney, Model.playerInfo.longData.paperMoney);
            Assert.Equal(done + 1, ServerPlayer.Tasks[1].count);
        }

        [Fact]
        public void PlanRewardIsClaimedOnceItsCountIsReached()
        {
            Click(Hub + "WalletBtn");
            // Videos are watched, at most five, until plan task 0 leaves status 0; status 1 means
            // claimable and 2 claimed.
            for (int i = 0; i < 5 && ServerPlayer.Tasks[0].status == 0; i++)
                Click("Wallet/Bottom/VideoBtn", 0.5f);
            Assert.Equal(1, Model.playerInfo.taskList[0].status);
            long paper = ServerPlayer.PaperMoney;
            Click("Wallet/Bg/TopContent/PlanBtn");

            Click("Plan/Bg/ScrollRect/Viewport/Content/PlanElement(Clone)/WorkBtn", 3.5f);
            Click("GetPaperCoin/Bg/CloseBtn", 0.5f);

            Assert.Equal(2, Model.playerInfo.taskList[0].status);
            Assert.Equal(paper + Server.PlanRewards[0], ServerPlayer.PaperMoney);
            int rewards = Sent("TASK_REWARD");
            // Clicking the claimed plan again raises a prompt and sends no TASK_REWARD.
            Click("Plan/Bg/ScrollRect/Viewport/Content/PlanElement(Clone)/WorkBtn", 0.5f);
            Assert.Equal(rewards, Sent("TASK_REWARD"));
            Assert.Contains("奖励已领取", _prompts);
        }

        [Fact]
        public void LevelPassAndHintReachTheServerAndCountTowardPlansThreeAndFour()
        {
            int upgrades = Sent("UPGRADE"), welfares = Sent("USE_WELFARE");
            int passes = Model.playerInfo.taskList[2].count, props = Model.playerInfo.taskList[3].count;
            // One of item 5 is added before entering the level; the hint click below must then
            // send USE_WELFARE and count toward plan task 3.
            Singleton<IdiomModel>.Instance.AddItem(5, 1);
            Click("IdiomMain/Panel/GoToAnswer", 1.5f);
            var level = Commands.ActiveViews().OfType<IdiomFillInTheBlankUIView>().First();

            Click("IdiomFillInTheBlank/Panel/Hint", 0.5f);
            Assert.Equal(welfares + 1, Sent("USE_WELFARE"));
            Assert.Equal(props + 1, Model.playerInfo.taskList[3].count);

            com.bribevex.SDK.RedPacket.RedPacketManager.Instance.isHaveRedCash = false;
            // ToList fixes the unfinished cells before filling, since Fill marks words done while
            // the list is walked.
            foreach (int cell in level.Data.Answers.Where(i => !level.Data.IdiomWords[i].IsDone).ToList())
                IdiomPlayTests.Fill(level, cell, level.Data.IdiomWords[cell].Word);
            StartScene.Run(3f);
            Assert.Equal(upgrades + 1, Sent("UPGRADE"));
            Assert.Equal(passes + 1, Model.playerInfo.taskList[2].count);
            Assert.Equal("10000", Commands.FindNode("GetRedCoin/Bg/Reward/Num").GetComponent<UnityEngine.UI.Text>().text);
            Click("GetRedCoin/Bg/CloseBtn");
            Click("IdiomFillInTheBlankSuccess/Home");
        }

        [Fact]
        public void RedCoinWithdrawalFollowsItsTiers()
        {
            // Free coins are earned until the balance is above 6000, before the withdrawal screen
            // is opened and its CashBtn pressed.
            while (Model.playerInfo.longData.redPackCoin <= 6000)
                EarnFreeCoins();
            Click(Hub + "CashBtn", 0.5f);
            Assert.Equal(1, Model.curSelectIndex);
            long coin = ServerPlayer.RedPackCoin;

            Click("TiXian/Bg/CashBtn", 0.5f);

            Assert.Contains(26, ServerPlayer.PaymentList);
            Assert.Contains(26, Model.playerInfo.intListData.paymentList);
            // Withdrawal 26 takes 3000 red coins from the server balance and sends a permitted
            // payout of 30 fen.
            Assert.Equal(coin - 3000, ServerPlayer.RedPackCoin);
            Assert.Equal(ServerPlayer.RedPackCoin, Model.playerInfo.longData.redPackCoin);
            Assert.True(Server.Payouts.Last().Permitted && Server.Payouts.Last().Fen == 30);
            Assert.Equal("剩余4次", Commands.FindNode("TiXian/Bg/CenterCon/Cash1/Count/Text").GetComponent<UnityEngine.UI.Text>().text);

            int cashes = Sent("juniorWeixinCash");
            // A second try at this tier and a try at the next tier are both refused with prompts
            // and send no cash request.
            Click("TiXian/Bg/CashBtn", 0.5f);
            Assert.Contains("登录天数不足", _prompts);
            Click("TiXian/Bg/CenterCon/Cash2", 0.5f);
            Assert.Contains("请先提现上一档位", _prompts);
            Assert.Equal(cashes, Sent("juniorWeixinCash"));
        }

        [Fact]
        public void WalletRowOneIsWithdrawnOnceFromLevelOne()
        {
            Click(Hub + "WalletBtn");
            // Videos are watched, at most five, until the wallet level reaches 1, which unlocks
            // the first wallet row.
            for (int i = 0; i < 5 && Model.playerInfo.intData.paperMoneyLevel < 1; i++)
                Click("Wallet/Bottom/VideoBtn", 0.5f);
            Assert.DoesNotContain(1, ServerPlayer.PaymentList);

            Click("Wallet/Bg/BottomContent/ScrollRect/Viewport/Content/WalletElement(Clone)/CashBtn", 0.5f);

            Assert.Contains(1, ServerPlayer.PaymentList);
            Assert.Equal(Charge.Wallet, Server.Payouts.Last().Kind);
            Assert.Equal("已提现", Commands.FindNode("Wallet/Bg/BottomContent/ScrollRect/Viewport/Content/WalletElement(Clone)/CashBtn/Text").GetComponent<UnityEngine.UI.Text>().text);
            int cashes = Sent("juniorWeixinCash");
            // A row already withdrawn raises a prompt and sends no cash request.
            Click("Wallet/Bg/BottomContent/ScrollRect/Viewport/Content/WalletElement(Clone)/CashBtn", 0.5f);
            Assert.Equal(cashes, Sent("juniorWeixinCash"));
            Assert.Contains("已提现", _prompts);
        }

        [Fact]
        public void RecordShowsTheServersRecordsAndDesOpens()
        {
            // At least one server record is ensured, so the record list has a first row to
            // compare.
            if (ServerPlayer.Records.Count == 0)
                EarnFreeCoins();
            Click(Hub + "CashBtn", 0.5f);

            Click("TiXian/Bg/TopCon/RedCoin/RecordBtn", 0.5f);

            // The list shows one row per server record, and the first row's text is the newest
            // record's reason.
            Assert.Equal(ServerPlayer.Records.Count, Commands.FindNode("RedPackRecord/Bg/ScrollRect/Viewport/Content").transform.childCount);
            Assert.Equal(ServerPlayer.Records[0].reason, Commands.FindNode("RedPackRecord/Bg/ScrollRect/Viewport/Content/RecordElement(Clone)/Con").GetComponent<UnityEngine.UI.Text>().text);
            Click("RedPackRecord/Bg/CloseBtn");
            Click("TiXian/Bg/BottomCon/DesBtn");
            Assert.True(Shown(UIDefine.Name.TiXianDes));
            Click("TiXianDes/Bg/CloseBtn");
            Assert.False(Shown(UIDefine.Name.TiXianDes));
        }
    }
}
