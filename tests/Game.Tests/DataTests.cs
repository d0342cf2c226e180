/*
 * Checks the booted game's data layer. Table packs are loaded through DataManager and TableLoader,
 * and the game record is saved to PlayerPrefs and read back. LZMA files are compressed and
 * decompressed, and the countdown timer is driven by the host's scene loop. Each test's
 * constructor first asserts that the shared GameFixture booted. APIs written as Unity coroutines
 * are drained synchronously by RunToEnd instead of running over frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.bribevex;
using com.bribevex.Common;
using DataPacker;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class DataTests
    {
        public DataTests(GameFixture game)
        {
            Assert.True(game.Booted);
        }

        /// <summary>
        /// Runs an iterator to completion on the calling thread, recursing into any nested
        /// IEnumerator it yields before resuming the outer one; any other yielded value (null, a
        /// wait object) is skipped at once, so waits take no real time.
        /// </summary>
        private static void RunToEnd(IEnumerator routine)
        {
            while (routine.MoveNext())
                if (routine.Current is IEnumerator inner)
                    RunToEnd(inner);
        }

        [Fact]
        public void TheShellPackLoadsThroughDataManagerAndARowReadsBackById()
        {
            var dataManager = new DataManager();
            RunToEnd(dataManager.RegisterAsync(false, false));

            Assert.True(dataManager.IsRegisterComplete);
            // Row 1 of the text table is read back by id after the pack has loaded.
            Assert.Equal("LoadingResource", dataManager.GetTableData<TableTemplateTextDict>(1).Enum);
            Assert.Equal("正在加载本地资源", dataManager.GetTableData<TableTemplateTextDict>(1).Contents[0]);
            // The message-box table has no row 1 after this load, so the lookup yields null rather
            // than throwing.
            Assert.Null(dataManager.GetTableData<TableTemplateMessageBox>(1));
        }

        [Fact]
        public void APackRowWithADuplicateIdOrAnotherCellCountIsDropped()
        {
            var tables = new Dictionary<Type, IDictionary<int, IData>>();
            // Bracketed lines name a table and each following line holds tab-separated cells, id
            // first; under [loading], ids 1 and 2 load, the second id 1 (E, F) is dropped so row 1
            // keeps A, id 3 with one cell too few is dropped, and the unknown section adds no
            // table.
            TableLoader.LoadTables(new TableUnPacker(
                "[loading]\n1\tA\tB\n2\tC\tD\n1\tE\tF\n3\tG\n[no_such_table]\n1\tx\n"), tables);

            // Rows are keyed by the table's row type, then by id.
            var loading = tables[typeof(TableTemplateLoading)];
            Assert.Equal(2, loading.Count);
            Assert.Equal("A", ((TableTemplateLoading)loading[1]).IconLeft);
            Assert.Equal("D", ((TableTemplateLoading)loading[2]).IconRight);
            // Only the loading table reached the dictionary; the unknown section added nothing.
            Assert.Single(tables);
        }

        [Fact]
        public void GameRecordSavesThroughPlayerPrefsAndReadsBack()
        {
            // The record is the live one shared by every test in the collection, so the finally
            // block writes the old values back and saves again.
            var record = ManagerMediator.GameRecord;
            int level = record.Role.Level;
            bool music = record.System.IsMusicOn;
            try
            {
                record.Role.Level = level + 7;
                record.System.IsMusicOn = !music;
                record.Save();

                // A new record given only the RoleId loads its values back from PlayerPrefs.
                var reloaded = new GameRecord { RoleId = record.RoleId };
                Assert.Equal(level + 7, reloaded.Role.Level);
                Assert.Equal(!music, reloaded.System.IsMusicOn);
                // The save is JSON stored under the role id's string as the PlayerPrefs key.
                Assert.Contains("\"Level\":" + (level + 7), PlayerPrefs.GetString(record.RoleId.ToString()));
            }
            finally
            {
                record.Role.Level = level;
                record.System.IsMusicOn = music;
                record.Save();
            }
        }

        [Fact]
        public void AnLzmaFileCompressesAndDecompressesToTheSameBytes()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lzma-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // 50000 seeded random bytes with the first 20000 zeroed: the zero run makes the data
            // compressible, so the packed file must come out smaller.
            var bytes = new byte[50000];
            new System.Random(7).NextBytes(bytes);
            Array.Clear(bytes, 0, 20000);
            File.WriteAllBytes(Path.Combine(dir, "in"), bytes);

            LZMAFile.Compress(Path.Combine(dir, "in"), Path.Combine(dir, "in.lzma"), null);
            RunToEnd(LZMAFile.DeCompressAsync(Path.Combine(dir, "in.lzma"), Path.Combine(dir, "out"), null));

            byte[] packed = File.ReadAllBytes(Path.Combine(dir, "in.lzma"));
            Assert.True(packed.Length < bytes.Length);
            // In the .lzma header the 5 property bytes come first, then the uncompressed length as
            // a 64-bit integer, here 50000.
            Assert.Equal(bytes.Length, BitConverter.ToInt64(packed, 5));
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(dir, "out")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ACountDownReportsAtOnceThenCountsDownAndStopsWhenRemoved()
        {
            var seen = new List<int>();
            var countDown = CountDownTimeManager.Instance;
            // Adding a countdown reports the full count at once, so seen is already [5] before any
            // time passes.
            countDown.AddEveryDelegateToTimeCalc("data-test", 5, left => seen.Add(left));
            Assert.Equal(new[] { 5 }, seen);

            // Advancing 2.5 s of game time must tick at least once and leave the last reported
            // value below 5.
            Host.StartScene.Run(2.5f);
            Assert.True(seen.Count >= 2 && seen[seen.Count - 1] < 5);
            // The count is taken after removal; a further 1.5 s must add no callbacks.
            countDown.RemoveFromTimeCalc("data-test");
            int count = seen.Count;
            Host.StartScene.Run(1.5f);
            Assert.Equal(count, seen.Count);
        }
    }
}
