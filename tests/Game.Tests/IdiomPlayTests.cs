/*
 * Plays the idiom fill-in level through the host's Commands and Pointer clicks on the shared
 * booted game. The tests cover entering a level and its stamina charge, wrong and right fills with
 * a barrier, solving to the success screen, and going on to the next level. Each test ends by
 * clicking Quit or Home, so the next one starts from the main screen. StartScene.Run advances game
 * time so screens can open and animations can finish between steps.
 */
using System.Linq;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.UI;
using com.bribevex.SDK.RedPacket;
using Host;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Entering a level, filling in idioms, the success screen and the next level.</summary>
    [Collection("Game")]
    public class IdiomPlayTests
    {
        /// <summary>
        /// Command output is thrown away here; Solve builds its own Commands over a StringWriter
        /// when it must read what a click reports.
        /// </summary>
        private readonly Commands _commands = new Commands(System.IO.TextWriter.Null);

        private static IdiomModel Model => Singleton<IdiomModel>.Instance;

        public IdiomPlayTests(GameFixture game)
        {
            Assert.True(game.Booted);
        }

        /// <summary>
        /// Gives null when no view of that type is active, which Enter and the asserts use to tell
        /// which screen is showing.
        /// </summary>
        private static T View<T>() where T : UIView
        {
            return Commands.ActiveViews().OfType<T>().FirstOrDefault();
        }

        private IdiomFillInTheBlankUIView Enter()
        {
            // GoToAnswer is clicked only when no level screen is open, so Enter also works when a
            // level is already showing; the 1.5 s wait lets the level load.
            if (View<IdiomFillInTheBlankUIView>() == null)
                _commands.Run("click IdiomMain/Panel/GoToAnswer");
            StartScene.Run(1.5f);
            return View<IdiomFillInTheBlankUIView>();
        }

        /// <summary>Selects a cell and picks the first unused candidate showing that word.</summary>
        internal static void Fill(IdiomFillInTheBlankUIView view, int cell, string word)
        {
            // The cell is clicked first to select it, then the candidate; both clicks must land.
            Assert.True(Pointer.Click(view.IdiomWordElementViews[cell].gameObject));
            // Taking the first active, unused candidate with that word means two cells wanting the
            // same word use two different candidates.
            Assert.True(Pointer.Click(view.IdiomAnswerElementViews.First(a => a.gameObject.activeSelf && !a.IdiomWord.IsUsed && a.IdiomWord.Word == word).gameObject));
            StartScene.Run(0.5f);
        }

        /// <summary>With a red packet due, fills the open cells rightly in cell order (the level's answer list is shuffled, and a
        /// last fill that clears a barrier can pay the barrier's idiom twice): the input blocker then refuses a screen's click, the red
        /// envelope the game offers takes the host's click on Close, and the success screen opens.</summary>
        private static IdiomFillInTheBlankSuccessUIView Solve(IdiomFillInTheBlankUIView view)
        {
            // Forcing a red packet due makes solving end in the blocker and red envelope sequence
            // checked below.
            RedPacketManager.Instance.isHaveRedCash = true;
            // Cells already done, for example through an earlier fill, are skipped so no candidate
            // is spent on them.
            foreach (int cell in view.Data.Answers.OrderBy(i => i).ToList())
                if (!view.Data.IdiomWords[cell].IsDone)
                    Fill(view, cell, view.Data.IdiomWords[cell].Word);
            var said = new System.IO.StringWriter();
            // While the envelope is pending, the host reports a click on the level screen as
            // blocked.
            new Commands(said).Run("click IdiomFillInTheBlank/Panel/Hint");
            Assert.StartsWith("blocked", said.ToString());
            StartScene.Run(3f);
            said.GetStringBuilder().Clear();
            new Commands(said).Run("click RedPacketManager/RedEnvelope/WaitOpen/Close");
            // An empty report means the host accepted the click on Close.
            Assert.Equal("", said.ToString());
            StartScene.Run(1f);
            return View<IdiomFillInTheBlankSuccessUIView>();
        }

        [Fact]
        public void EnteringChargesStaminaOnlyAfterAPass()
        {
            bool pass = Model.LastLevelIsPass;
            int tiLi = Model.TiLi;
            Enter();
            // Stamina (TiLi) drops by 1 only when the previous level was passed; with pass true
            // and TiLi 10 it becomes 9, and entering clears the pass flag.
            Assert.Equal(tiLi - (pass ? 1 : 0), Model.TiLi);
            Assert.False(Model.LastLevelIsPass);

            _commands.Run("click IdiomFillInTheBlank/Quit");
            Assert.NotNull(Enter());
            // With the pass flag now false, quitting and entering again charges nothing more.
            Assert.Equal(tiLi - (pass ? 1 : 0), Model.TiLi);
            _commands.Run("click IdiomFillInTheBlank/Quit");
        }

        [Fact]
        public void RightIdiomClearsItsBarrierAndAWrongOneIsMarked()
        {
            var view = Enter();
            // The level input field and GotoLevelEvent jump straight to level 2, whose layout has
            // a single barrier at cell 8.
            view.LevelInputField.text = "2";
            view.GotoLevelEvent();
            StartScene.Run(1f);
            var words = view.Data.IdiomWords;
            Assert.Equal(new[] { 8 }, view.Data.Barriers);

            // A wrong word turns the cell's text red and leaves it undone.
            Fill(view, 6, "舞");
            Assert.Equal(Color.red, view.IdiomWordElementViews[6].Word.color);
            Assert.False(words[6].IsDone);

            // After cell 1 the barrier still holds; it is ignored only once cell 2 completes the
            // idiom in cells 0 to 3, and its image is then hidden.
            Fill(view, 1, "龙");
            Assert.False(words[8].IsIgnoreBarrier);
            Fill(view, 2, "点");
            Assert.True(new[] { 0, 1, 2, 3 }.All(i => words[i].IsDone));
            Assert.True(words[8].IsIgnoreBarrier);
            Assert.False(view.IdiomWordElementViews[8].Barrier.enabled);
            _commands.Run("click IdiomFillInTheBlank/Quit");
        }

        [Fact]
        public void FinishingRaisesLevelAndGoldAndSaves()
        {
            var view = Enter();
            // Level, gold and the idiom count are captured before solving so the asserts can
            // compare against them afterwards.
            int level = Model.Level, gold = Model.Gold, idioms = view.Data.Idioms.Count;
            var success = Solve(view);
            Assert.NotNull(success);

            Assert.Equal(level + 1, Model.Level);
            Assert.True(Model.LastLevelIsPass);
            // Gold rises by 4 per idiom of the level; a level with 5 idioms gives 20.
            Assert.Equal(gold + 4 * idioms, Model.Gold);
            // The saved record, stored as JSON under the role id, must already hold the new level
            // and gold.
            var saved = JObject.Parse(PlayerPrefs.GetString(ManagerMediator.GameRecord.RoleId.ToString()));
            Assert.Equal(level + 1, (int)saved["Level"]);
            Assert.Equal(Model.Gold, (int)saved["Gold"]);
            // The success screen lists one element per idiom of the level.
            Assert.Equal(idioms, success.transform.Find("IdiomsScrollView").GetComponentsInChildren<IdiomElementView>().Length);

            _commands.Run("click IdiomFillInTheBlankSuccess/Home");
            // Home closes the level screen as well as the success screen.
            Assert.Null(View<IdiomFillInTheBlankUIView>());
        }

        [Fact]
        public void NextLevelLoadsTheNextLevel()
        {
            Solve(Enter());
            // Read after solving, so Model.Level is already the level that NextLevel should load.
            int level = Model.Level, tiLi = Model.TiLi;
            _commands.Run("click IdiomFillInTheBlankSuccess/NextLevel");
            StartScene.Run(1.5f);

            Assert.Null(View<IdiomFillInTheBlankSuccessUIView>());
            var view = View<IdiomFillInTheBlankUIView>();
            Assert.Equal(level, view.Data.Level);
            // Moving on after a pass charges one stamina, as entering does.
            Assert.Equal(tiLi - 1, Model.TiLi);
            // The new level starts with none of its answer cells filled.
            Assert.DoesNotContain(view.Data.Answers, i => view.Data.IdiomWords[i].IsDone);
            _commands.Run("click IdiomFillInTheBlank/Quit");
        }
    }
}
