using System;
using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>One game per test run, booted from the start scene as the host does, with its saves in a temp folder.</summary>
    public sealed class GameFixture : IDisposable
    {
        public readonly bool Booted;

        public GameFixture()
        {
            UnityStandIn.Settings.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            DateTime noon = DateTime.Today.AddHours(12), start = DateTime.Now;
            StandInServer.Server.Now = () => noon + (DateTime.Now - start);
            Booted = StartScene.Boot();
        }

        public void Dispose()
        {
            StartScene.Stop();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
