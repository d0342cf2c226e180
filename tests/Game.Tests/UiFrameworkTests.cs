/*
 * Exercises the UI framework of the shared booted game. Screens are opened and closed by
 * dispatching UISignalManager signals or by clicks through Commands, and checked through UIModel's
 * active views, full-screen list, per-screen popup lists and close cache. After each dispatch,
 * StartScene.Run or Frame advances game time so commands and views settle before any assert. The
 * jobs region follows whole user flows; the rules region pins single framework behaviours. Because
 * later tests reuse the same game, tests put back any config entry or model list they change and
 * close the screens they open.
 */
using System;
using System.IO;
using System.Linq;
using com.bribevex;
using com.bribevex.Common;
using com.bribevex.Context.Game.Scene;
using com.bribevex.Context.UI;
using Host;
using StandInServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class UiFrameworkTests
    {
        /// <summary>
        /// Shortcuts to the singletons every test reads and signals through.
        /// </summary>
        private static UIModel Model => Singleton<UIModel>.Instance;
        private static UISignalManager Signals => Singleton<UISignalManager>.Instance;

        public UiFrameworkTests(GameFixture game)
        {
            Assert.True(game.Booted);
        }

        private static void Click(string path)
        {
            // Checking the node first makes a wrong path fail here rather than at a later, less
            // clear assert.
            Assert.NotNull(Commands.FindNode(path));
            new Commands(TextWriter.Null).Run("click " + path);
        }

        private static bool IsShown(UIDefine.Name name) => Commands.ActiveViews().Any(v => v.UIName == name);

        private static void OpenUI(UIDefine.Name name)
        {
            Signals.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = name });
            StartScene.Run(0.2f);
        }

        private static bool[] OpenBox(MessageBoxDictType type)
        {
            // A one-element array lets the confirm callback set a flag the caller can still read
            // after the box closes; a returned local bool would be a copy.
            var confirmed = new bool[1];
            Signals.OpenMessageBoxSignal.Dispatch(new OpenMessageBoxCommand.CommandParam(type, () => confirmed[0] = true));
            StartScene.Run(0.2f);
            return confirmed;
        }

        #region jobs

        [Fact]
        public void PopupOverFullScreenScreenClosesBackToIt()
        {
            // The box opens over IdiomMain, which must be the active full-screen view underneath.
            var main = Model.GetActiveUI(UIDefine.Name.IdiomMain);
            Assert.NotNull(main);
            OpenBox(MessageBoxDictType.LogOut);
            Assert.Same(Model.GetTopActiveUI(), Model.GetActiveUI(UIDefine.Name.MessageBox2));
            // While a popup is on top, the screen beneath stops blocking raycasts and takes no
            // input.
            Assert.False(main.IsBlocksRaycasts);

            Click("MessageBox2/Panel/Cancel");

            Assert.False(IsShown(UIDefine.Name.MessageBox2));
            Assert.True(IsShown(UIDefine.Name.IdiomMain));
            Assert.True(main.IsBlocksRaycasts);
            // Closing the popup also removes it from its owner's popup list, so going back later
            // does not reopen it.
            Assert.DoesNotContain(UIDefine.Name.MessageBox2, Model.PopupUINames[UIDefine.Name.IdiomMain]);
        }

        [Fact]
        public void BackNavigationReopensLastFullScreenScreenAndItsPopups()
        {
            // A popup is opened over IdiomMain first; moving to IdiomFillInTheBlank hides it with
            // its owner, and Quit must bring both back.
            OpenUI(UIDefine.Name.MessageTextBox);
            Assert.Contains("答对成语可得奖励", Commands.Screen());
            Click("IdiomMain/Panel/GoToAnswer");
            StartScene.Run(2f);
            Assert.True(IsShown(UIDefine.Name.IdiomFillInTheBlank));
            Assert.False(IsShown(UIDefine.Name.IdiomMain));
            Assert.False(IsShown(UIDefine.Name.MessageTextBox));

            Click("IdiomFillInTheBlank/Quit");

            Assert.True(IsShown(UIDefine.Name.IdiomMain));
            Assert.True(IsShown(UIDefine.Name.MessageTextBox));
            // The last entry of FullScreenUINames is the current full-screen view after going
            // back.
            Assert.Equal(UIDefine.Name.IdiomMain, Model.FullScreenUINames.Last());
            Click("MessageTextBox/Quit");
            Assert.False(IsShown(UIDefine.Name.MessageTextBox));
        }

        [Fact]
        public void SceneChangeReachesItsScreenThroughTheLoadingScreen()
        {
            var scenes = Singleton<SceneSignalManager>.Instance.CommandSignalManager;
            var param = new ChangeSceneCommand.CommandParam { SceneId = SceneId.Hall, UIName = UIDefine.Name.IdiomMain };
            // If the current scene id is not a defined enum value, one change into Hall is made
            // first so the measured change starts from a known scene.
            if (!TypeUtils.IsEnumDefined(Singleton<SceneModel>.Instance.CurrentSceneId))
            {
                scenes.ChangeSceneSignal.Dispatch(param);
                StartScene.Run(3f);
            }

            scenes.ChangeSceneSignal.Dispatch(param);
            bool loadingSeen = false;
            // The loading screen may be up only briefly, so each of up to 60 frames checks for it
            // active with a non-empty Tip text.
            for (int i = 0; i < 60 && !loadingSeen; i++)
            {
                StartScene.Frame();
                var loading = Model.SceneLoadingUILoadState?.UIView;
                loadingSeen = loading != null && loading.gameObject.activeInHierarchy
                              && !string.IsNullOrEmpty(loading.transform.Find("Tip").GetComponent<Text>().text);
            }
            StartScene.Run(3f);

            Assert.True(loadingSeen);
            Assert.Equal(SceneId.Hall, Singleton<SceneModel>.Instance.CurrentSceneId);
            Assert.False(Singleton<SceneModel>.Instance.IsChangeScene);
            // Once the change finishes, the loading screen is hidden and the target screen is on
            // top.
            Assert.False(Model.SceneLoadingUILoadState.UIView.gameObject.activeInHierarchy);
            Assert.Equal(UIDefine.Name.IdiomMain, Model.GetTopActiveUI().UIName);
            Assert.True(IsShown(UIDefine.Name.IdiomMain));
        }

        [Fact]
        public void LogsReachTheUploadEndpoint()
        {
            // A unique marker lets the test find its own line among logs written by earlier tests.
            string marker = "upload-marker-" + Guid.NewGuid().ToString("N");
            LogManager.LogError(marker);
            // Counted after logging and before uploading, so only new /log/ requests are
            // considered.
            int before = Server.Requests.Count(r => r.Path == "/log/");

            Singleton<CommonManager>.Instance.HttpManager.UploadLogFiles();
            // The LZMA compression runs on a worker thread: give it real time, not only frames.
            for (int i = 0; i < 4000 && Server.Requests.Count(r => r.Path == "/log/") == before; i++)
            {
                // At most 4000 passes of one frame plus a 5 ms sleep, roughly 20 seconds of wall
                // time, before the asserts run anyway.
                StartScene.Frame();
                System.Threading.Thread.Sleep(5);
            }
            StartScene.Run(0.5f);

            // Uploaded files are matched to the new /log/ requests by finding each file's name in
            // the request's reply.
            var uploaded = Server.Requests.Where(r => r.Path == "/log/").Skip(before)
                .SelectMany(r => Directory.GetFiles(Server.UploadFolder, "*.log.lzma", SearchOption.AllDirectories).Where(f => r.Reply.Contains(Path.GetFileName(f))))
                .ToArray();
            Assert.Contains(uploaded, file =>
            {
                string text = Path.GetTempFileName();
                // Each matched upload is decompressed to a temp file and searched for the marker.
                LZMAFile.DeCompress(file, text, null);
                return File.ReadAllText(text).Contains(marker);
            });
            // After a successful upload no local log archives remain; a null list counts as empty.
            Assert.Empty(Singleton<LogManager>.Instance.GetLogZipFiles() ?? new string[0]);
        }

        /// <summary>
        /// Each row names a box type, its confirm button path, whose first segment is the view
        /// name, and the text it must show; null skips the text check.
        /// </summary>
        [Theory]
        [InlineData(MessageBoxDictType.LoginError, "MessageBox/Panel/RightButton", "登录失败，请重试")]
        [InlineData(MessageBoxDictType.LogOut, "MessageBox2/Panel/Confirm", "确定退出登录吗？")]
        [InlineData(MessageBoxDictType.MessageBox3, "MessageBox3/Panel/Confirm", "更多精彩，敬请期待")]
        [InlineData(MessageBoxDictType.Reconnect, "MessageBoxConnection/Panel/Confirm", "确定")]
        [InlineData(MessageBoxDictType.GoodLuckBoxBuy, "MessageBoxBuy/Panel/RightButton", "购买幸运盒？")]
        [InlineData(MessageBoxDictType.SeverClose, "MessageBox1/Panel/Confirm", null)]
        public void EachTableBoxShowsItsTextsAndConfirmsAndCloses(MessageBoxDictType type, string confirm, string text)
        {
            var confirmed = OpenBox(type);
            if (text != null)
                Assert.Contains("\"" + text + "\"", Commands.Screen());

            Click(confirm);

            Assert.True(confirmed[0]);
            // The view name is the path's first segment, for example MessageBox2 from
            // "MessageBox2/Panel/Confirm".
            Assert.False(IsShown(Enum.Parse<UIDefine.Name>(confirm.Split('/')[0])));
            Assert.True(IsShown(UIDefine.Name.IdiomMain));
        }

        #endregion

        #region rules

        [Fact]
        public void TickPassesANullEntryAndStillTicksTheScreensAfterIt()
        {
            var main = Model.GetActiveUI(UIDefine.Name.IdiomMain);
            bool ticked = false;
            main.OnTickSignal.AddListener(_ => ticked = true);
            // An entry with the Invalid name and no view, inserted first so Tick meets it before
            // IdiomMain's entry.
            var empty = new UILoadState { UIName = UIDefine.Name.Invalid };
            Model.ActiveUIViews.Insert(0, empty);
            try
            {
                Model.Tick(0.1f);
            }
            finally
            {
                // The fake entry is removed even if Tick throws, so later tests see the real list.
                Model.ActiveUIViews.Remove(empty);
                StartScene.Frame();
            }
            Assert.True(ticked);
        }

        [Fact]
        public void AClosedScreenIsCachedReopenedFromTheCacheAndDestroyedWhenItExpires()
        {
            OpenUI(UIDefine.Name.MessageTextBox);
            var view = Model.GetActiveUI(UIDefine.Name.MessageTextBox);
            Signals.CloseUISignal.Dispatch(UIDefine.Name.MessageTextBox);
            Assert.True(Model.CachedUIViewDict.ContainsKey(UIDefine.Name.MessageTextBox));

            OpenUI(UIDefine.Name.MessageTextBox);
            Assert.Same(view, Model.GetActiveUI(UIDefine.Name.MessageTextBox));
            Signals.CloseUISignal.Dispatch(UIDefine.Name.MessageTextBox);
            var cached = Model.CachedUIViewDict[UIDefine.Name.MessageTextBox];
            // Setting the destroy time to the current run time makes the cached entry already due;
            // the 10.5-second run gives the cache sweep time to destroy it.
            cached.DestroyTimeInSeconds = ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds();
            // The changed entry is written back so the dictionary holds the new destroy time.
            Model.CachedUIViewDict[UIDefine.Name.MessageTextBox] = cached;
            StartScene.Run(10.5f);

            Assert.False(Model.CachedUIViewDict.ContainsKey(UIDefine.Name.MessageTextBox));
            // A destroyed Unity object compares equal to null only through its overloaded ==,
            // which is why Assert.Null is not used.
            Assert.True(view == null);
        }

        [Fact]
        public void AScreenWithAnAutoHideTimeClosesItself()
        {
            // The config entry is shared by the whole game, so the old AutoHideTime is restored in
            // the finally block.
            var data = ManagerMediator.ConfigManager.UIConfig.Find(UIDefine.Name.MessageBox3);
            float old = data.AutoHideTime;
            data.AutoHideTime = 1f;
            try
            {
                OpenBox(MessageBoxDictType.MessageBox3);
                Assert.True(IsShown(UIDefine.Name.MessageBox3));
                // 1.2 seconds exceeds the 1-second auto-hide time set above.
                StartScene.Run(1.2f);
                Assert.False(IsShown(UIDefine.Name.MessageBox3));
            }
            finally
            {
                data.AutoHideTime = old;
            }
        }

        [Fact]
        public void CloseAndPromptClosesAFullScreenScreenWithItsPopupsAndGoesBack()
        {
            Click("IdiomMain/Panel/GoToAnswer");
            StartScene.Run(2f);
            OpenBox(MessageBoxDictType.LogOut);
            // Aimed at a popup, CloseUIAndPrompt closes only that popup and gives input back to
            // its full-screen owner.
            Signals.CloseUIAndPromptSignal.Dispatch(UIDefine.Name.MessageBox2);
            StartScene.Run(0.2f);
            Assert.True(Model.GetActiveUI(UIDefine.Name.IdiomFillInTheBlank).IsBlocksRaycasts);
            Assert.DoesNotContain(UIDefine.Name.MessageBox2, Model.PopupUINames[UIDefine.Name.IdiomFillInTheBlank]);
            OpenBox(MessageBoxDictType.LogOut);
            Assert.True(IsShown(UIDefine.Name.MessageBox2));

            // Aimed at a full-screen view, it closes the view together with its open popup and
            // goes back to IdiomMain.
            Signals.CloseUIAndPromptSignal.Dispatch(UIDefine.Name.IdiomFillInTheBlank);
            StartScene.Run(0.2f);

            Assert.False(IsShown(UIDefine.Name.IdiomFillInTheBlank));
            Assert.False(IsShown(UIDefine.Name.MessageBox2));
            Assert.True(IsShown(UIDefine.Name.IdiomMain));
        }

        [Fact]
        public void ClosingAFullScreenScreenClosesItsPopups()
        {
            Click("IdiomMain/Panel/GoToAnswer");
            StartScene.Run(2f);
            OpenBox(MessageBoxDictType.LogOut);

            // A plain CloseUI on a full-screen view also closes its popups and returns to the
            // previous screen.
            Signals.CloseUISignal.Dispatch(UIDefine.Name.IdiomFillInTheBlank);
            StartScene.Run(0.2f);

            Assert.False(IsShown(UIDefine.Name.MessageBox2));
            Assert.True(IsShown(UIDefine.Name.IdiomMain));
        }

        [Fact]
        public void ToastAndQiPaoShowTheirTexts()
        {
            // Toasts are placed under the UITop canvas, while a bubble is placed under the
            // transform it is dispatched with.
            var top = Model.GetCanvas(SortingLayerType.UITop).transform;
            Signals.ShowPromptSignal.Dispatch("toast-text");
            var main = Model.GetActiveUI(UIDefine.Name.IdiomMain).transform;
            Signals.QiPaoSignal.Dispatch("qipao-text", main);
            StartScene.Frame();

            Assert.Contains(top.GetComponentsInChildren<Text>(), t => t.text == "toast-text");
            Assert.Contains(main.GetComponentsInChildren<Text>(), t => t.text == "qipao-text");
        }

        [Fact]
        public void ShowHideAllAndTheSceneBackgroundSwitchTheirCanvases()
        {
            // false hides every canvas and true shows them all again.
            Signals.ShowHideAllUISignal.Dispatch(false);
            Assert.All(Model.Canvases.Values, c => Assert.False(c.gameObject.activeSelf));
            Signals.ShowHideAllUISignal.Dispatch(true);
            Assert.All(Model.Canvases.Values, c => Assert.True(c.gameObject.activeSelf));

            // Showing the background activates the scene canvas and sets sprites on both the left
            // and right halves.
            Signals.ShowOrHideSceneBackgroundSignal.Dispatch(true, SpriteId.Image_GuanQia_BG1);
            Assert.True(Model.SceneCanvas.gameObject.activeSelf);
            Assert.NotNull(Model.SceneBackgroundElementView.BackgroundLeft.sprite);
            Assert.NotNull(Model.SceneBackgroundElementView.BackgroundRight.sprite);
            Signals.ShowOrHideSceneBackgroundSignal.Dispatch(false, SpriteId.Image_GuanQia_BG1);
            Assert.False(Model.SceneCanvas.gameObject.activeSelf);
        }

        #endregion
    }
}
