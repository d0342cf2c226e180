/*
 * Checks what the shared fixture's boot leaves behind: the Shell object destroyed, IdiomMain among
 * the active views, and its GoToAnswer node in the screen dump.
 */
using System.Linq;
using com.bribevex.Context.UI;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        private readonly GameFixture _game;

        public StartTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void BootFromShellOpensIdiomMainAndDestroysShell()
        {
            Assert.True(_game.Booted);
            Assert.Null(GameObject.Find("Shell"));
            Assert.Contains(Commands.ActiveViews(), v => v.UIName == UIDefine.Name.IdiomMain);
            Assert.Contains("Panel/GoToAnswer", Commands.Screen());
        }
    }
}
