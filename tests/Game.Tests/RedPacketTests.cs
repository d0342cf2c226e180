using System;
using System.Collections.Generic;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.Game.RedPacketActivity;
using com.bribevex.Context.UI;
using com.bribevex.SDK.RedPacket;
using Host;
using StandInServer;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The random red packet, the exchange and its record (redPack.htm), and the cash-delivery rounds.</summary>
    [Collection("Game")]
    public class RedPacketTests
    {
        /// <summary>
        /// A null writer lets click commands run without echoing their output.
        /// </summary>
        private readonly Commands _commands = new Commands(System.IO.TextWriter.Null);

        /// <summary>
        /// The shared fixture is injected per collection; asserting Booted stops a test from
        /// running against a game that never reached its main screen.
        /// </summary>
        public RedPacketTests(GameFixture game)
        {
            Assert.True(game.Booted);
        }

        /// <summary>
        /// Popup paths are relative to RedPacketManager/RedEnvelope; a wrong path makes
        /// Transform.Find return null, and reading .gameObject then throws NullReferenceException
        /// instead of returning null.
        /// </summary>
        private static GameObject Popup(string path)
        {
            return GameObject.Find("RedPacketManager").transform.Find("RedEnvelope/" + path).gameObject;
        }

        private static void Click(string popupPath)
        {
            // Half a second of game time after a landed click lets its handlers and any server
            // round trip finish before the caller asserts.
            Assert.True(Pointer.Click(Popup(popupPath)));
            StartScene.Run(0.5f);
        }

        private static PacketPlayer ServerPlayer()
        {
            // The server-side record for the client's player id; Total is in fen, as the /100f
            // comparisons show.
            return Server.PacketPlayers[RedPacketManager.playerId];
        }

        [Fact]
        public void PacketGainedAddsToMoney()
        {
            var rpm = RedPacketManager.Instance;
            // An earlier test may already have left a packet waiting; otherwise CheckRedPacket
            // requests one and the run lets the reply arrive.
            if (!rpm.isHaveRedCash)
            {
                rpm.CheckRedPacket();
                StartScene.Run(0.5f);
            }
            Assert.True(rpm.isHaveRedCash);
            float before = rpm.playerMoney;

            _commands.Run("click IdiomMain/Panel/RedPacketButtonElementView/GetAD/Icon");
            Click("WaitOpen/Open");

            // The gained amount is read back from the server's latest redPackGain reply in fen, so
            // for example 35 must raise playerMoney by 0.35; comparisons use 2 decimals to absorb
            // float rounding.
            var gain = Newtonsoft.Json.Linq.JObject.Parse(Server.Requests.Last(r => r.Action == "redPackGain").Reply);
            Assert.True((int)gain["amount"] > 0);
            Assert.Equal(before + (int)gain["amount"] / 100f, rpm.playerMoney, 2);
            Assert.Equal(ServerPlayer().Total / 100f, rpm.playerMoney, 2);
            Assert.True(Popup("HaveOpen").activeSelf);
            // The money text is the float followed by 元, so the expected string is built the same
            // way.
            Assert.Contains(rpm.playerMoney + "元", Commands.Screen());
            Click("HaveOpen/Close");
        }

        [Fact]
        public void ExchangeBelowLimitIsRefusedAndAboveIsRecorded()
        {
            var rpm = RedPacketManager.Instance;
            // Counting payouts first keeps the test valid whatever earlier tests drew.
            int draws = Server.Payouts.Count;
            _commands.Run("click IdiomMain/Panel/RedPacket/Button");
            _commands.Run("click RedPacketTiXian/Panel/TiXianPanel/Moneys/Money1");
            // SetPlayerMoney changes only the client; 150 is under the 200.00 limit shown in
            // CashTips, so the exchange button must show CashTips and not the form.
            rpm.SetPlayerMoney(150f);
            _commands.Run("click RedPacketTiXian/Panel/TiXianPanel/TiXianBtn");
            Assert.True(Popup("CashTips").activeSelf);
            Assert.Equal("红包金额达到200.00元方可提现", Popup("CashTips/Panel/Text").GetComponent<Text>().text);
            Assert.False(Popup("FillInfo").activeSelf);
            Click("CashTips/Panel/Close");

            // Server total is set to 25000 fen, which is 250.00, to agree with the client money of
            // 250 set next; the payout below is expected at exactly that amount.
            ServerPlayer().Total = 25000;
            rpm.SetPlayerMoney(250f);
            _commands.Run("click RedPacketTiXian/Panel/TiXianPanel/TiXianBtn");
            Assert.True(Popup("FillInfo").activeSelf);
            Pointer.Type(Popup("FillInfo/Name"), "张三");
            Pointer.Type(Popup("FillInfo/Account"), "zhangsan@example.com");
            Pointer.Type(Popup("FillInfo/Phone"), "13800000000");
            Click("FillInfo/Submit");

            var payout = Server.Payouts.Last();
            Assert.Equal(draws + 1, Server.Payouts.Count);
            Assert.Equal(25000, payout.Fen);
            Assert.Equal("zhangsan@example.com", payout.Account);
            // A successful draw empties the client balance.
            Assert.Equal(0f, rpm.playerMoney);
            Assert.True(Popup("SubInfo").activeSelf);
            // The SubInfo id is the first eight characters of the order id followed by the player
            // id.
            Assert.Equal(payout.OrderId.Substring(0, 8) + RedPacketManager.playerId, Popup("SubInfo/Id").GetComponent<Text>().text);
            Click("SubInfo/Close");

            // This opens the CashRecord popup, which shows the latest payout's order id and its
            // amount in yuan.
            _commands.Run("click RedPacketTiXian/Panel/CurMoney/TiXian");
            Assert.Equal("订单号:" + payout.OrderId, Popup("CashRecord/RecordID").GetComponent<Text>().text);
            Assert.Equal("金额:250元", Popup("CashRecord/RecordCashNum").GetComponent<Text>().text);
            Click("CashRecord/Close");
            _commands.Run("click RedPacketTiXian/Panel/Back");
        }

        [Fact]
        public void ExchangeRecordWithNoDrawsShowsTheEmptyRecordScreen()
        {
            // The server's draw list is swapped for an empty one and restored as soon as the
            // record view has opened, before the assert, so a failing assert cannot leave later
            // tests without their payouts.
            var draws = ServerPlayer().Draws;
            ServerPlayer().Draws = new List<Payout>();
            _commands.Run("click IdiomMain/Panel/RedPacket/Button");
            _commands.Run("click RedPacketTiXian/Panel/CurMoney/TiXian");
            ServerPlayer().Draws = draws;
            // The screen dump lists a view as "== Name" followed by indented node paths with their
            // quoted texts; the match depends on that exact spacing.
            Assert.Contains("== RedPacketTiXianJiLu\n    Panel/Title  \"提现记录\"\n    Panel/Empty  \"暂无提现记录\"", Commands.Screen());
            _commands.Run("click RedPacketTiXianJiLu/Panel/Close");
            _commands.Run("click RedPacketTiXian/Panel/Back");
        }

        [Fact]
        public void ExchangeFormRefusesAShortPhoneNumber()
        {
            var rpm = RedPacketManager.Instance;
            var prompts = new List<string>();
            // The delegate is kept in a variable so RemoveListener receives the same instance that
            // was added.
            Action<string> listen = prompts.Add;
            Singleton<UISignalManager>.Instance.ShowPromptSignal.AddListener(listen);
            // The request count proves that a refused form sends no redPackDraw.
            int requests = Server.Requests.Count(r => r.Action == "redPackDraw");
            rpm.SetPlayerMoney(160f);
            // With money 160 above the 150 argument, OpenCashTips opens the FillInfo form
            // directly, which the typing below relies on.
            rpm.OpenCashTips(150);
            Pointer.Type(Popup("FillInfo/Name"), "李四");
            Pointer.Type(Popup("FillInfo/Account"), "lisi@example.com");
            Pointer.Type(Popup("FillInfo/Phone"), "1380000");
            Click("FillInfo/Submit");
            Singleton<UISignalManager>.Instance.ShowPromptSignal.RemoveListener(listen);

            Assert.Contains("请输入正确的手机号", prompts);
            Assert.Equal(requests, Server.Requests.Count(r => r.Action == "redPackDraw"));
            Click("FillInfo/Close");
            // Client money is reset from the server total so later tests start with both sides
            // agreeing.
            rpm.SetPlayerMoney(ServerPlayer().Total / 100f);
        }

        [Fact]
        public void DeliveryRoundMovesWaitingOpeningEndedByServerTime()
        {
            var model = Singleton<RedPacketActivityModel>.Instance;
            // The original clock delegate is kept so the finally block can put it back.
            var now = Server.Now;
            var today = now().Date;
            var seen = new List<RedDispatchState>();
            try
            {
                // Offsets are hours from today's midnight: -14.5 is 09:30 and -13.9 is 10:06 of
                // the previous day, -2.0 is 22:00 yesterday, and 10.1 is 10:06 today, giving
                // Waiting, Opening, Ended, Opening in that order.
                foreach (var hour in new[] { -14.5, -13.9, -2.0, 10.1 })
                {
                    Server.Now = () => today.AddHours(hour);
                    model.UpdateCurrentState();
                    StartScene.Run(0.5f);
                    seen.Add(model.redDispatchData.state);
                    _commands.Run("click IdiomMain/Panel/HongBaoPaiSongIcon");
                    // While a round is opening, the icon opens the detail view; in the other
                    // states it opens the main view.
                    var ui = model.redDispatchData.state == RedDispatchState.Opening ? "CashDeliveryDetail" : "CashDeliveryMain";
                    Assert.Contains("== " + ui, Commands.Screen());
                    _commands.Run("click " + ui + "/Close");
                }
                Assert.Equal(new[] { RedDispatchState.Waiting, RedDispatchState.Opening, RedDispatchState.Ended, RedDispatchState.Opening }, seen);
            }
            finally
            {
                // Clock and round state are restored even when an assert fails, so later tests see
                // the real time again.
                Server.Now = now;
                model.UpdateCurrentState();
                StartScene.Run(0.5f);
            }
        }

        [Fact]
        public void DrawsCannotBeAddedWhileARoundIsOpening()
        {
            var model = Singleton<RedPacketActivityModel>.Instance;
            var prompts = new List<string>();
            Action<string> listen = prompts.Add;
            Singleton<UISignalManager>.Instance.ShowPromptSignal.AddListener(listen);
            var now = Server.Now;
            try
            {
                // 10:06 today, the time the previous test shows to be Opening.
                Server.Now = () => now().Date.AddHours(10.1);
                model.UpdateCurrentState();
                StartScene.Run(0.5f);
                // The remaining draw count of round index 1 is kept so the refused Add can be
                // shown to leave it unchanged.
                int draws = model.redDispatchData.roundDatas[1].remainDrawTimes;
                _commands.Run("click IdiomMain/Panel/HongBaoPaiSongIcon");
                // JieShao opens CashDeliveryMain over the detail view, so the closes below run in
                // reverse order.
                _commands.Run("click CashDeliveryDetail/JieShao");
                _commands.Run("click CashDeliveryMain/Panel/Rounds/RoundElement1/Times/Add");

                Assert.Contains("当前有活动正在开启，不能通过视频增加次数", prompts);
                Assert.Equal(draws, model.redDispatchData.roundDatas[1].remainDrawTimes);
                _commands.Run("click CashDeliveryMain/Close");
                _commands.Run("click CashDeliveryDetail/Close");
            }
            finally
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.RemoveListener(listen);
                Server.Now = now;
                model.UpdateCurrentState();
                StartScene.Run(0.5f);
            }
        }
    }
}
