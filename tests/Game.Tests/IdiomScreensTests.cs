/*
 * Exercises the idiom game's side screens on the shared booted game. The tests click named UI
 * paths through Commands and wait with wait lines or StartScene.Run. They then read both
 * IdiomModel's live values and the RoleSetting saved in the game record. Many tests first set
 * model fields such as gold, stamina, draw counts or owned friends to force one branch, then close
 * the screens they opened. Some also put back lists or levels they changed, since every test in
 * the collection shares one game and its saves.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.UI;
using com.bribevex.SDK.RedPacket;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The idiom game's other screens (stamina, buying, rewards, roles, XianYou, DianJiangTai, turntable, random reward).</summary>
    [Collection("Game")]
    public class IdiomScreensTests
    {
        private static readonly Commands Cmd = new Commands(TextWriter.Null);

        public IdiomScreensTests(GameFixture game)
        {
            Assert.True(game.Booted);
        }

        private static IdiomModel Model => Singleton<IdiomModel>.Instance;

        /// <summary>
        /// Asserts read this saved copy to prove a change reached the record, while Model shows the
        /// live value.
        /// </summary>
        private static RoleSetting Saved => ManagerMediator.GameRecord.Role;

        private static void Run(params string[] lines)
        {
            foreach (var line in lines)
                Cmd.Run(line);
        }

        /// <summary>
        /// True when any active view carries that UI name.
        /// </summary>
        private static bool IsOpen(UIDefine.Name name) => Commands.ActiveViews().Any(v => v.UIName == name);

        /// <summary>
        /// Takes the last matching active view and throws when none is open.
        /// </summary>
        private static T View<T>() where T : UIView => Commands.ActiveViews().OfType<T>().Last();

        private static T Row<T>(int id) where T : TableTemplateBase => ManagerMediator.DataManager.GetTableData<T>(id);

        /// <summary>
        /// Maps a reward item id to the model count it adds to: 1 is gold, 3 deblocking, 4 stamina,
        /// and any other id hint count.
        /// </summary>
        private static int ItemCount(int itemId) =>
            itemId == 1 ? Model.Gold : itemId == 3 ? Model.DeblockingCount : itemId == 4 ? Model.TiLi : Model.HintCount;

        /// <summary>
        /// Sums saved chips over all friends, so a draw that adds one chip anywhere raises the
        /// total by 1.
        /// </summary>
        private static int Chips()
        {
            int sum = 0;
            foreach (var chips in Saved.GodFriendsChipNum)
                sum += chips.Value;
            return sum;
        }

        /// <summary>Takes stamina the way entering a new level does.</summary>
        private static void SpendTiLi(int count)
        {
            // SetTiLi takes a signed change, so passing -count lowers stamina by count.
            Model.LastLevelIsPass = true;
            Model.SetTiLi(-count);
        }

        /// <summary>References held on the player spine's JSON loader, besides this look-up's own.</summary>
        private static int SpineJsonRefCount(int level)
        {
            // Loading the JSON here adds one reference itself.
            var loader = com.bribevex.SDK.RAssetFileLoader<TextAsset>.Load($"Spine/Player/Q{level}/Q{level}.json");
            // That own reference is subtracted and then released, leaving the count as it was;
            // RefCount 3 here means two other holders.
            int count = loader.RefCount - 1;
            loader.Release();
            return count;
        }

        [Fact]
        public void GetTiLiByVideoRefillsStamina()
        {
            // Spending 6 stamina puts it below the maximum, which the first assert checks.
            SpendTiLi(6);
            int before = Model.TiLi;
            Run("click IdiomMain/Panel/IdiomUITitleElementView/TiLi/EventIcon", "click IdiomGetTiLi/Panel/GetTiLi", "wait 1");
            Assert.True(before < Model.MaxTiLiCount);
            // The video refills stamina to the maximum, not by a fixed amount, and the screen
            // closes itself.
            Assert.Equal(Model.MaxTiLiCount, Model.TiLi);
            Assert.False(IsOpen(UIDefine.Name.IdiomGetTiLi));
        }

        [Fact]
        public void BuyHintWithGoldAndDeblockByVideoGrantAndSave()
        {
            // 10 gold is too little for a hint, and both counts start at 0 so the asserts below
            // read exact values.
            Model.Gold = 10;
            Model.TiLi = System.Math.Max(Model.TiLi, 1);
            Model.HintCount = Model.DeblockingCount = 0;
            Run("click IdiomMain/Panel/GoToAnswer", "wait 1.5", "click IdiomFillInTheBlank/Panel/Hint", "click IdiomBuy/Panel/Buy");
            string screen = Commands.Screen();
            // The not-enough-gold notice must appear in the UITop part of the screen dump, after
            // its heading.
            Assert.Contains("金币不足", screen.Substring(screen.IndexOf("== UITop")));
            Assert.Equal(0, Model.HintCount);
            Model.Gold = 60;
            Run("click IdiomBuy/Panel/Buy");
            // Buying with 60 gold leaves 10 saved, so a hint costs 50 here.
            Assert.Equal(10, Saved.Gold);
            Assert.Equal(1, Saved.HintCount);
            Assert.Contains("x1", Commands.Screen());
            Run("click IdiomGetSomethingSuccess/Panel/Ok");

            Run("click IdiomFillInTheBlank/Panel/Deblocking", "click IdiomBuy/Panel/FreeGet", "wait 1.5");
            Assert.Equal(1, Saved.DeblockingCount);
            Run("click IdiomGetSomethingSuccess/Panel/Ok", "click IdiomFillInTheBlank/Quit");
            Assert.False(IsOpen(UIDefine.Name.IdiomGetSomethingSuccess));
        }

        [Fact]
        public void PromoteRaisesThePlayerLevelAndSaves()
        {
            int level = Model.Level;
            Model.Level = 2;
            Model.RoleLevel = 1;
            // The level-1 spine JSON's references are counted before and after refreshing the
            // player, so a refresh must not keep an extra one.
            int spineRefs = SpineJsonRefCount(1);
            View<IdiomMainUIView>().RefreshPlayer(null);
            Assert.Equal(spineRefs, SpineJsonRefCount(1));
            // With level 2 and role level 1, Promote raises the role level to 2 both live and
            // saved.
            Run("click IdiomMain/Panel/Promote");
            Assert.Equal(2, Model.RoleLevel);
            Assert.Equal(2, Saved.RoleLevel);
            // The level is put back and saved because later tests share this record.
            Model.Level = level;
            Model.SaveData();
        }

        [Fact]
        public void LevelListRowOpensRoleInfo()
        {
            Run("click IdiomMain/Panel/Player/Player");
            var content = View<IdiomRoleLevelUpUIView>().transform.Find("Panel/ScrollView/Viewport/Content");
            // The list has one row per player role template.
            Assert.Equal(TableTemplateRole.RoleTemplates[IdiomYangChengType.PLAYER].Count, content.childCount);
            // Clicking the last row's Bg opens the role info screen.
            Pointer.Click(content.GetChild(content.childCount - 1).Find("Bg").gameObject);
            StartScene.Run(0.5f);
            // The info screen shows the name of role-level template 1 and its HaveRole object is
            // active.
            Assert.Equal(TableTemplateRole.RoleLevelTemplates[1].Name, View<IdiomRoleInfoUIView>().Name.text);
            Assert.True(View<IdiomRoleInfoUIView>().HaveRole.activeSelf);
            Run("click IdiomRoleInfo/Panel/Cancel", "click IdiomRoleLevelUp/Panel/Cancel");
        }

        [Fact]
        public void XunXianDrawMakesANewXianYouFriendAndSaves()
        {
            int level = Model.Level;
            // Friends 1 and 2 are removed and the draw count is zeroed so the draw below has an
            // open friend to give.
            Model.GodFriends.RemoveAll(id => id == 1 || id == 2);
            Model.XunXianTimes = 0;
            Model.Level = 4;
            Model.RoleLevel = Model.HomeLevel = 2;
            View<IdiomMainUIView>().RefreshPlayer(null);
            // At level 4 with role and home level 2, Promote opens the XunXian screen, and Xun1
            // makes one draw.
            Run("click IdiomMain/Panel/Promote", "click IdiomXunXian/Panel/Buttons/Xun1");
            // The level is restored before asserting so a failed assert does not leave it changed.
            Model.Level = level;
            // Exactly one of friends 1 and 2 must now be saved, and with zero chips.
            int friend = Saved.GodFriends.Single(id => id == 1 || id == 2);
            Assert.Equal(0, Saved.GodFriendsChipNum[friend]);
            Assert.Equal(1, Saved.XunXianTimes);
            Run("click IdiomGetSomethingSuccess/Panel/Ok");
            Assert.False(IsOpen(UIDefine.Name.IdiomXunXian));
        }

        [Fact]
        public void TuJianCellOpensTheFriendsInfo()
        {
            Run("click IdiomMain/Panel/TuJian", "click IdiomXianYouTuJian/Panel/ScrollView/Viewport/Content/IdiomXianYouTuJianElementView(Clone)/Content/Bg");
            // The first cell of the collection is friend 1.
            Assert.Equal(Row<TableTemplateGodFriends>(1).RenWuName, View<IdiomXianYouInfoUIView>().Name.text);
            Run("click IdiomXianYouInfo/Panel/Cancel", "click IdiomXianYouTuJian/Panel/Cancel");
            Assert.False(IsOpen(UIDefine.Name.IdiomXianYouTuJian));
        }

        [Fact]
        public void DianJiangTaiExtraDrawByVideoThenADrawGivesAChip()
        {
            // With no draws left, Start shows the no-times panel, whose video grants exactly one
            // draw.
            Model.RemainTimesDianJiangTai = 0;
            int chips = Chips(), gold = Model.Gold;
            Run("click IdiomMain/Panel/DianJiangTai", "click IdiomDianJiangTai/Panel/Start", "click IdiomDianJiangTai/NoTimesPanel/Btn_Video", "wait 1");
            Assert.Equal(1, Saved.RemainTimesDianJiangTai);
            Run("click IdiomDianJiangTai/Panel/Start", "wait 3");
            Assert.Equal(0, Saved.RemainTimesDianJiangTai);
            // A draw gives either one chip or 50 gold.
            Assert.True(Chips() == chips + 1 || Model.Gold == gold + 50);
            Run("click IdiomGetSomethingSuccess/Panel/Ok", "click IdiomDianJiangTai/Panel/Quit");
            Assert.False(IsOpen(UIDefine.Name.IdiomDianJiangTai));
        }

        [Fact]
        public void TurntableSpinByVideoUsesASpinAndSaves()
        {
            // Two spins left and none made yet; the spin must use exactly one and count one.
            Model.RemainTimesTurntable = 2;
            Model.TurntableTimes = 0;
            Run("click IdiomMain/Panel/Turntable ", "click IdiomMain/Panel/TurntableView/StartTurn", "wait 5");
            Assert.Equal(1, Saved.RemainTimesTurntable);
            Assert.Equal(1, Model.TurntableTimes);
            // After 5 s the pointer has stopped spinning.
            Assert.False(View<IdiomMainUIView>().Pointer.Spinning);
            Run("click IdiomGetSomethingSuccess/Panel/Ok", "click IdiomMain/Panel/TurntableView/CloseTurntable");
        }

        [Fact]
        public void TurntableSpinsComeBackToTheDaysMaximumWhenTheServerDayTurns()
        {
            // The clock function itself is kept, not a time, so restoring it puts back the
            // fixture's running clock.
            var today = StandInServer.Server.Now;
            Model.RemainTimesTurntable = 0;
            try
            {
                // Moving the server clock a day ahead; entering and quitting a level gives the
                // game a point at which to refill the day's spins.
                StandInServer.Server.Now = () => today().AddDays(1);
                Run("click IdiomMain/Panel/GoToAnswer", "wait 1.5", "click IdiomFillInTheBlank/Quit", "wait 1");
                Assert.Equal(ManagerMediator.ConfigManager.IdiomConstantsConfig.MaxTimesTurntableEveryDay, Saved.RemainTimesTurntable);
            }
            finally
            {
                StandInServer.Server.Now = today;
                // The same round trip is repeated under the restored clock.
                Run("click IdiomMain/Panel/GoToAnswer", "wait 1.5", "click IdiomFillInTheBlank/Quit", "wait 1");
            }
        }

        [Fact]
        public void EveryThirdSpinWithRedCashStopsOnARedPacketSlot()
        {
            var red = RedPacketManager.Instance;
            float money = red.playerMoney;
            // With red cash due and two spins already made, this spin is the third.
            red.isHaveRedCash = true;
            Model.RemainTimesTurntable = 2;
            Model.TurntableTimes = 2;
            Run("click IdiomMain/Panel/Turntable ", "click IdiomMain/Panel/TurntableView/StartTurn", "wait 5");
            Assert.Equal(3, Model.TurntableTimes);
            // The red packet slot adds money instead of opening the item success screen.
            Assert.True(red.playerMoney > money);
            Assert.False(IsOpen(UIDefine.Name.IdiomGetSomethingSuccess));
            Model.IsTurnGetRed = false;
            Run("click IdiomMain/Panel/TurntableView/CloseTurntable");
        }

        [Fact]
        public void RandomRewardGivesOnceOnCloseAndTwiceAfterVideo()
        {
            // The first pass closes the reward screen and must grant the row's count once; the
            // second confirms with Ok and must grant it twice.
            foreach (int times in new[] { 1, 2 })
            {
                // Spending 5 stamina against a ConsumePhysicPower of 3 is what this test sets up
                // before asking the model to place a reward.
                SpendTiLi(5);
                Model.ConsumePhysicPower = 3;
                Model.CheckRandomReward(View<IdiomMainUIView>().transform, RandomRewardTransLocation.MainView);
                StartScene.Run(0.5f);
                var row = Row<TableTemplateRandomReward>(Model.RandomRewardItemId);
                int before = ItemCount(row.ItemId);
                Run("click IdiomMain/IdiomReward/Reward", times == 1 ? "click IdiomReward/Panel/Close" : "click IdiomReward/Panel/Ok", "wait 1");
                // With a row Count of 20, closing adds 20 and the video path adds 40.
                Assert.Equal(before + (int)row.Count * times, ItemCount(row.ItemId));
                Assert.False(Saved.HasRandomReward);
                // The reward is cleared from the save and its icon removed from the main view.
                Assert.Null(Commands.FindNode("IdiomMain/IdiomReward"));
            }
        }

        [Fact]
        public void WeightedDrawsReachEveryRowThatHasWeight()
        {
            // 400 weighted draws of a turntable slot must reach exactly slots 1, 2, 4, 5 and 7.
            var slots = Enumerable.Range(0, 400).Select(_ => Model.GetTurntableIndex()).Distinct().OrderBy(i => i);
            Assert.Equal(new[] { 1, 2, 4, 5, 7 }, slots);
            var owned = Model.GodFriends.ToList();
            // With friend 1 missing and three draws already made, draws must reach item ids 1, 5
            // and 6; the owned list is restored afterwards.
            Model.GodFriends.RemoveAll(id => id == 1);
            Model.XunXianTimes = 3;
            var items = Enumerable.Range(0, 300).Select(_ => Row<TableTemplateChouXianYou>(Model.GetChouXianYouTemplateId()).ItemId).Distinct().OrderBy(i => i);
            Assert.Equal(new[] { 1, 5, 6 }, items);
            Model.GodFriends.Clear();
            Model.GodFriends.AddRange(owned);
        }

        [Fact]
        public void XunXianFirstThreeDrawsGiveAnOpenFriendWhileOneIsLeft()
        {
            var owned = Model.GodFriends.ToList();
            // With friends 1 and 2 missing and no draws yet, the draw must give the XianYou item
            // and a friend from those two.
            Model.GodFriends.RemoveAll(id => id == 1 || id == 2);
            Model.XunXianTimes = 0;
            Assert.Equal(IdiomModel.XianYouItemId, Row<TableTemplateChouXianYou>(Model.GetChouXianYouTemplateId()).ItemId);
            Assert.Contains(Model.GetGodFirendId(), new[] { 1, 2 });
            // Once both are owned, 30 draws must never give the XianYou item.
            Model.GodFriends.AddRange(new[] { 1, 2 });
            Model.XunXianTimes = 0;
            for (int i = 0; i < 30; i++)
                Assert.NotEqual(IdiomModel.XianYouItemId, Row<TableTemplateChouXianYou>(Model.GetChouXianYouTemplateId()).ItemId);
            Model.GodFriends.Clear();
            Model.GodFriends.AddRange(owned);
        }

        [Fact]
        public void ChipsCompletingAHeroAddItAndShowIt()
        {
            // Heroes 4 to 6 are made unowned and one chip short, so a chip for any of them
            // completes it.
            foreach (int hero in new[] { 4, 5, 6 })
            {
                Model.GodFriends.Remove(hero);
                Model.HeroIds.Remove(hero);
                Model.GodFriendsChipNum[hero] = Row<TableTemplateGodFriends>(hero).ChipNum - 1;
            }
            Model.RemainTimesDianJiangTai = 1;
            Run("click IdiomMain/Panel/DianJiangTai", "click IdiomDianJiangTai/Panel/Start", "wait 3");
            // The view records which hero's chip the draw gave, and GetCard then claims it.
            int won = View<IdiomDianJiangTaiUIView>().curHeroChipId;
            Run("click IdiomDianJiangTai/Panel/GetCardInfo/GetCard", "wait 1.5");
            Assert.Contains(won, Saved.GodFriends);
            Assert.Contains(won, Saved.HeroIds);
            Assert.Equal(Row<TableTemplateGodFriends>(won).RenWuName, View<IdiomGetHeroSuccessUIView>().Name.text);
            Run("click IdiomGetHeroSuccess/Panel/Ok", "click IdiomXianYouTuJian/Panel/Cancel", "click IdiomDianJiangTai/Panel/Quit");
        }

        [Fact]
        public void DianJiangWithEveryHeroOwnedGivesGold()
        {
            var friends = Model.GodFriends.ToList();
            var heroes = Model.HeroIds.ToList();
            // Owning every hero makes the draw fall back to 50 gold.
            Model.GodFriends.AddRange(new[] { 4, 5, 6 });
            Model.HeroIds.AddRange(new[] { 4, 5, 6 });
            Model.RemainTimesDianJiangTai = 1;
            int gold = Model.Gold;
            Run("click IdiomMain/Panel/DianJiangTai", "click IdiomDianJiangTai/Panel/Start", "wait 3");
            Assert.Equal(gold + 50, Saved.Gold);
            Run("click IdiomGetSomethingSuccess/Panel/Ok", "click IdiomDianJiangTai/Panel/Quit");
            // Owned friends and heroes are put back and saved because later tests share this
            // record.
            Model.GodFriends.Clear();
            Model.GodFriends.AddRange(friends);
            Model.HeroIds.Clear();
            Model.HeroIds.AddRange(heroes);
            Model.SaveData();
        }
    }
}
