/*
 * Tests the login flow, the popups it can raise (version update, anti-addiction, real name,
 * privacy), the broadcast column and the native SDK callbacks by driving the shared booted game
 * through UI signals, scripted clicks and simulated time. Each test advances the scene with
 * StartScene.Run so queued commands and timers resolve, then reads state from singletons, the
 * rendered screen text, Application fields, the recorded server requests or the recorded phone
 * calls. The game and its singletons are shared with every other test in the "Game" collection.
 * Each test therefore saves and restores what it changes (version name, broadcast rows, flags) and
 * closes its popups in a finally block so later tests start from IdiomMain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.Context.Game.Login;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using Host;
using StandInServer;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Login, the player popups (version update, anti-addiction, real name, privacy), broadcasts and the phone's callbacks.</summary>
    [Collection("Game")]
    public class LoginTests
    {
        /// <summary>
        /// Both ids are 18 characters and differ only in their birth digits; later tests expect the
        /// manager to keep limiting MinorId and to release an AdultId player.
        /// </summary>
        private const string AdultId = "110101198001011234", MinorId = "110101201501011234";
        /// <summary>
        /// Command output goes to TextWriter.Null, so only the game state the commands change is
        /// checked, never their console text.
        /// </summary>
        private readonly Commands _commands = new Commands(System.IO.TextWriter.Null);

        public LoginTests(GameFixture game)
        {
            // The fixture is shared by the collection, so a failed boot fails every test here at
            // construction instead of at a later confusing assertion.
            Assert.True(game.Booted);
        }

        private static void Open(UIDefine.Name name)
        {
            // Opening goes through the same signal the game uses, so the UI command pipeline runs,
            // and half a second of simulated time lets the view finish opening.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = name });
            StartScene.Run(0.5f);
        }

        private static void CloseAll(params UIDefine.Name[] names)
        {
            // Only active views get a close signal, so callers can list popups that may or may not
            // have appeared.
            foreach (var name in names.Where(n => Singleton<UIModel>.Instance.IsUIActive(n)))
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(name);
            StartScene.Run(0.5f);
        }

        /// <summary>Lets the login's delayed anti-addiction check pass and closes the popups it may open, so IdiomMain is on top.</summary>
        private static void OnIdiomMain()
        {
            // Advances until game time reaches 4 seconds, but always by at least 0.1: at Time.time
            // 1.5 it runs 2.5 seconds, at Time.time 10 it runs 0.1.
            StartScene.Run(Math.Max(0.1f, 4f - Time.time));
            CloseAll(UIDefine.Name.RealNameAuthentication, UIDefine.Name.AntiAddiction, UIDefine.Name.MessageBox3);
        }

        /// <summary>
        /// Matches a whole header line of the screen dump, so a name that is only a prefix of
        /// another view's name does not count as shown.
        /// </summary>
        private static bool Shown(UIDefine.Name name) => Commands.Screen().Contains("== " + name + "\n");

        /// <summary>
        /// Resets isQuitRequested through its non-public setter, so a later check that it became
        /// true proves the click in that test asked to quit.
        /// </summary>
        private static void ResetQuit() => typeof(Application).GetProperty("isQuitRequested").GetSetMethod(true).Invoke(null, new object[] { false });

        /// <summary>Today's anti-addiction play time, as the manager keeps it.</summary>
        private static void SetPlayedSeconds(float seconds, bool unauthenticated)
        {
            // Removing the stored real-name state makes the manager treat the player as not
            // authenticated.
            if (unauthenticated) PlayerPrefs.DeleteKey("AntiAddictionRealNameState");
            // The day key is written as today's yyyyMMdd, so the stored seconds count as today's
            // play.
            PlayerPrefs.SetString("AntiAddictionPlayDay", DateTime.Today.ToString("yyyyMMdd"));
            PlayerPrefs.SetFloat("AntiAddictionPlaySeconds", seconds);
        }

        /// <summary>
        /// Collects every prompt raised while typing the name and id and pressing Sure; an empty
        /// list means the form raised no validation prompt.
        /// </summary>
        private List<string> SubmitRealName(string name, string id)
        {
            var prompts = new List<string>();
            // Keeps the delegate in a variable so the same instance is handed to RemoveListener,
            // which stops later prompts from reaching this list.
            Action<string> listen = prompts.Add;
            Singleton<UISignalManager>.Instance.ShowPromptSignal.AddListener(listen);
            _commands.Run("type RealNameAuthentication/Panel/NameInputField " + name);
            _commands.Run("type RealNameAuthentication/Panel/IDNumberInputField " + id);
            _commands.Run("click RealNameAuthentication/Panel/Sure");
            Singleton<UISignalManager>.Instance.ShowPromptSignal.RemoveListener(listen);
            return prompts;
        }

        [Fact]
        public void OnlyAListedNextVersionCountsAsNextVersion()
        {
            // The version is global to the shared game, so it is restored in finally even when the
            // assertion fails.
            string version = Settings.VersionName;
            try
            {
                // This version is not the listed next version, so IsNextVersion must return false
                // even though the number is high.
                Settings.VersionName = "9.9";
                Assert.False(ConfigManager.AppInfoConfig.IsNextVersion());
            }
            finally
            {
                Settings.VersionName = version;
            }
        }

        [Fact]
        public void OlderAppVersionGetsUpdatePromptThatOpensDownloadLink()
        {
            string version = Settings.VersionName;
            try
            {
                Settings.VersionName = "0.9.0";
                // Restarting login with an older version and running 3.5 seconds lets the version
                // check finish and raise the update box.
                Singleton<LoginModel>.Instance.GotoLogin();
                StartScene.Run(3.5f);
                // The screen dump prints a node path, two spaces and its quoted text, so this
                // matches the message body of the box.
                Assert.Contains("Panel/Content  \"发现新版本，请下载更新\"", Commands.Screen());
                _commands.Run("click MessageBox3/Panel/Confirm");
                // Confirm opens the configured download address; the URL is read back from
                // Application.lastOpenedURL.
                Assert.Equal("http://cdn.example/download/idiom.apk", Application.lastOpenedURL);
                _commands.Run("click MessageBox3/Panel/Cancel");
                Assert.False(Shown(UIDefine.Name.MessageBox3));
            }
            finally
            {
                Settings.VersionName = version;
                // Login can also raise the real-name and anti-addiction popups, so all three are
                // closed to leave the shared UI clean.
                CloseAll(UIDefine.Name.MessageBox3, UIDefine.Name.RealNameAuthentication, UIDefine.Name.AntiAddiction);
            }
        }

        [Fact]
        public void RealNameChecksNameAndIdLengthThenAuthenticates()
        {
            Open(UIDefine.Name.RealNameAuthentication);
            try
            {
                // An empty name is rejected before the id is looked at, so exactly one prompt is
                // raised.
                Assert.Equal(new[] { "请输入姓名！" }, SubmitRealName("", AdultId));
                // This id is 14 characters, shorter than the 18 of AdultId, and the test expects
                // only the id prompt and the panel to stay open.
                Assert.Equal(new[] { "请输入有效的身份证号！" }, SubmitRealName("张三", "11010119800101"));
                Assert.True(Shown(UIDefine.Name.RealNameAuthentication));
                // A valid name and id raise no prompt and the panel closes, which is the success
                // path.
                Assert.Empty(SubmitRealName("张三", AdultId));
                Assert.False(Shown(UIDefine.Name.RealNameAuthentication));
            }
            finally
            {
                CloseAll(UIDefine.Name.RealNameAuthentication);
            }
        }

        [Fact]
        public void AntiAddictionAsksRealNameWhenTimeIsUpAndLimitsMinorsButNotAdults()
        {
            var manager = AntiAddictionManager.Instance;
            try
            {
                // An hour already played today by an unauthenticated player must put the manager
                // into anti-addiction state right after Init.
                SetPlayedSeconds(3600, true);
                manager.Init();
                StartScene.Run(0.5f);
                Assert.True(manager.IsAntiAddictionState);
                // Cancelling the real-name panel in this state is expected to ask the application
                // to quit, so the flag is reset first.
                ResetQuit();
                _commands.Run("click RealNameAuthentication/Panel/Cancel");
                Assert.True(Application.isQuitRequested);
                Assert.Contains("今天的游戏时间已到", Commands.FindNode("AntiAddiction/Panel/Tip").GetComponent<Text>().text);
                _commands.Run("click AntiAddiction/Panel/Sure");
                Assert.False(Shown(UIDefine.Name.AntiAddiction));

                // Second round: a minor's valid id still leaves the player limited, and a fresh
                // Init brings the anti-addiction popup back.
                manager.Init();
                StartScene.Run(0.5f);
                SubmitRealName("李四", MinorId);
                Assert.True(manager.IsAntiAddictionState);
                manager.Init();
                StartScene.Run(0.5f);
                Assert.True(Shown(UIDefine.Name.AntiAddiction));
                CloseAll(UIDefine.Name.AntiAddiction);

                // Third round: the play time and auth state are reset again, so this round starts
                // from an hour played by an unauthenticated player before the adult id is
                // submitted.
                SetPlayedSeconds(3600, true);
                manager.Init();
                StartScene.Run(0.5f);
                SubmitRealName("王五", AdultId);
                Assert.False(manager.IsAntiAddictionState);
            }
            finally
            {
                CloseAll(UIDefine.Name.RealNameAuthentication, UIDefine.Name.AntiAddiction);
            }
        }

        [Fact]
        public void PrivateAgreementSureRecordsConsentCancelQuits()
        {
            // The role record is shared game state; clearing HaveAgreement forces the consent
            // path.
            var role = com.bribevex.ManagerMediator.GameRecord.Role;
            role.HaveAgreement = false;
            Open(UIDefine.Name.PrivateAgreement);
            try
            {
                _commands.Run("click PrivateAgreement/Panel/Tip/Private");
                // Only the path end is checked, so the test does not depend on the host part of
                // the address.
                Assert.EndsWith("/notice/private.html", Application.lastOpenedURL);
                _commands.Run("click PrivateAgreement/Panel/Sure");
                Assert.True(role.HaveAgreement);
                Assert.False(Shown(UIDefine.Name.PrivateAgreement));
                Open(UIDefine.Name.PrivateAgreement);
                // The agreement is reopened after consent to check that Cancel asks to quit even
                // for a player who already agreed.
                ResetQuit();
                _commands.Run("click PrivateAgreement/Panel/Cancel");
                Assert.True(Application.isQuitRequested);
            }
            finally
            {
                CloseAll(UIDefine.Name.PrivateAgreement);
            }
        }

        [Fact]
        public void BroadcastFileIsFetchedAtLoginAndColumnPlaysMainRows()
        {
            // The broadcast file must already have been fetched with status 200 during the
            // fixture's boot, before this test runs.
            Assert.Contains(Server.Requests, r => r.Host == "192.168.0.165" && r.Path == "/guangbo.json" && r.Status == 200);
            Assert.True(Singleton<LoginModel>.Instance.IsGuangBoShow);
            var model = Singleton<GuangBoModel>.Instance;
            OnIdiomMain();
            // Stopping before playing restarts the rotation, and 5.5 seconds lets the column show
            // a row.
            model.StopGuangBo();
            model.PlayGuangBo();
            StartScene.Run(5.5f);
            var column = Singleton<UIModel>.Instance.GuangBoColumn;
            Assert.True(column.activeSelf);
            // The column text must be the content of one of the default channel rows.
            Assert.Contains(column.GetComponentInChildren<Text>().text, model.DefaultChannelGuangBoInfos.Select(i => i.Content));
            model.StopGuangBo();
        }

        [Fact]
        public void BroadcastSkipsControllableRowsWithoutFileAndResetsIndexPastList()
        {
            var login = Singleton<LoginModel>.Instance;
            var model = Singleton<GuangBoModel>.Instance;
            // Single requires exactly one uncontrollable row in the default channel and throws
            // otherwise.
            var uncontrolled = model.DefaultChannelGuangBoInfos.Single(i => !i.IsCanControl);
            int uncontrolledIndex = model.DefaultChannelGuangBoInfos.IndexOf(uncontrolled);
            OnIdiomMain();
            try
            {
                // With IsGuangBoShow false, controllable rows are skipped, so the only row the
                // column can show is the uncontrollable one.
                login.IsGuangBoShow = false;
                model.StopGuangBo();
                model.PlayGuangBo();
                StartScene.Run(5.5f);
                Assert.Equal(uncontrolled.Content,
                    Singleton<UIModel>.Instance.GuangBoColumn.GetComponentInChildren<Text>().text);

                login.IsGuangBoShow = true;
                // An index past the end, e.g. Count 4 and index 9, must be wrapped back into
                // 1..Count by the next round.
                model.DefaultGuangBoInfoIndex = model.DefaultChannelGuangBoInfos.Count + 5;
                model.StopGuangBo();
                model.PlayGuangBo();
                StartScene.Run(5.5f);
                Assert.True(Singleton<UIModel>.Instance.GuangBoColumn.activeSelf);
                Assert.InRange(model.DefaultGuangBoInfoIndex, 1, model.DefaultChannelGuangBoInfos.Count);

                // With only controllable rows and no file, a round finds nothing to play and stops.
                model.DefaultChannelGuangBoInfos.Remove(uncontrolled);
                login.IsGuangBoShow = false;
                model.StopGuangBo();
                model.PlayGuangBo();
                // Running on a task with a 30 second wait turns a round that never stops into a
                // failed assertion rather than a hung test run.
                Assert.True(System.Threading.Tasks.Task.Run(() => StartScene.Run(5.5f)).Wait(TimeSpan.FromSeconds(30)));
                Assert.False(Singleton<UIModel>.Instance.GuangBoColumn.activeSelf);
            }
            finally
            {
                // The row list is shared, so the removed row goes back at its old index to keep
                // the order other tests see.
                if (!model.DefaultChannelGuangBoInfos.Contains(uncontrolled))
                    model.DefaultChannelGuangBoInfos.Insert(uncontrolledIndex, uncontrolled);
                login.IsGuangBoShow = true;
                model.StopGuangBo();
            }
        }

        [Fact]
        public void TopNoticeQueuesItsText()
        {
            // The notice queue is shared and may already hold items, so the count is compared with
            // its value before the dispatch.
            var queue = Singleton<GuangBoModel>.Instance._topNoticeObject;
            int before = queue.Count;
            Singleton<GuangBoSignalManager>.Instance.CommandSignalManager.TopNoticeSignal.Dispatch("停服维护");
            Assert.Equal(before + 1, queue.Count);
            Assert.Equal("停服维护", queue.Last()._content);
        }

        [Fact]
        public void WeChatLoginButtonAsksPhoneAndHandsReturnedCodeToRedCoinLogin()
        {
            Open(UIDefine.Name.Login);
            try
            {
                _commands.Run("click Login/WeiXinLogin");
                // Phone.Calls logs every call made to the native side; the button must send
                // callSdkMethod with weixinLogin.
                Assert.Contains(Phone.Calls, c => c.Method == "callSdkMethod" && (string)c.Args[0] == "weixinLogin");
                var sdk = Singleton<LoginModel>.Instance.SDKData;
                Assert.Equal("weixinLoginReturn", sdk.action);
                // The returned login code starts with the device id and is copied into
                // NewerRedCoinMessage for the red-coin login.
                Assert.StartsWith(Phone.DeviceId, sdk.code);
                Assert.Equal(sdk.code, com.bribevex.Common.NewerRedCoinMessage.Instance.code);
            }
            finally
            {
                CloseAll(UIDefine.Name.Login);
            }
        }

        [Fact]
        public void QuitGameCommandLogsOutOfPhone()
        {
            // Setting the flag to false first proves that the quit command is what sets it back to
            // true.
            ReloginCommand.IsCanUse = false;
            // Only calls made after this count are searched, so an earlier logout call cannot
            // satisfy the assertion.
            int calls = Phone.Calls.Count;
            Singleton<LoginSignalManager>.Instance.CommandSignalManager.LoginQuitGameSignal.Dispatch();
            Assert.True(ReloginCommand.IsCanUse);
            Assert.Contains(Phone.Calls.Skip(calls), c => c.Method == "callSdkMethod" && (string)c.Args[0] == "logout");
        }

        [Fact]
        public void PhoneCallbacksReachGameThroughAllSDKCallBack()
        {
            // The callback object is found by name and sent OnSDKCallBack with JSON, the same path
            // a native plugin message takes.
            var target = GameObject.Find("AllSDKCallBack");
            target.SendMessage("OnSDKCallBack", "{\"action\":\"appVersion\",\"result\":0,\"version\":\"1.2.3\",\"ip\":\"10.0.0.1\"}");
            Assert.Equal("1.2.3", Singleton<LoginModel>.Instance.SDKData.version);

            Open(UIDefine.Name.RealNameAuthentication);
            try
            {
                _commands.Run("type RealNameAuthentication/Panel/NameInputField 赵六");
                // Clicking the field asks the phone for a keyboard; the keyboard callback then
                // writes its text into that field.
                _commands.Run("click RealNameAuthentication/Panel/NameInputField");
                Assert.Contains(Phone.Calls, c => c.Method == "callSdkMethod" && (string)c.Args[0] == "keyboard");
                target.SendMessage("OnSDKCallBack", "{\"action\":\"keyboard\",\"result\":0,\"text\":\"赵小六\"}");
                Assert.Equal("赵小六", Commands.FindNode("RealNameAuthentication/Panel/NameInputField").GetComponent<InputField>().text);
            }
            finally
            {
                CloseAll(UIDefine.Name.RealNameAuthentication);
            }

            var tuoKe = new com.bribevex.ChannelSDK.TuoKeADManager();
            // loadVideo is called first, and the reward key with value loaded is expected to mark
            // the video ready.
            tuoKe.loadVideo();
            target.SendMessage("OnSDKCallBack", "{\"action\":\"TuoKeCallback\",\"result\":0,\"key\":\"reward\",\"value\":\"loaded\"}");
            Assert.True(tuoKe.isVideoReady());

            int gold = Singleton<com.bribevex.Context.Game.Idiom.IdiomModel>.Instance.Gold;
            // A tuiaReward callback adds its gold field to the player's gold, here 30.
            target.SendMessage("OnSDKCallBack", "{\"action\":\"tuiaReward\",\"result\":0,\"gold\":30}");
            Assert.Equal(gold + 30, Singleton<com.bribevex.Context.Game.Idiom.IdiomModel>.Instance.Gold);

            int calls = Phone.Calls.Count;
            // After a splash callback and half a second, a tdReport call for Full_Screen that
            // mentions BackApp must be sent.
            target.SendMessage("OnSDKCallBack", "{\"action\":\"splashAD\",\"result\":0}");
            StartScene.Run(0.5f);
            Assert.Contains(Phone.Calls.Skip(calls), c => c.ToString().Contains("tdReport, {\"id\":\"Full_Screen\"") && c.ToString().Contains("BackApp"));
        }

        [Fact]
        public void IosLoginAndLogoutCallbacksSetAccountAndSendRelogin()
        {
            // The iOS callback is a static method, so it is called directly rather than by a
            // message to a scene object.
            AllIOSSDKCallBack.OnSDKCallBack("{\"action\":\"login\",\"result\":0,\"userId\":\"ios-7\",\"platform\":\"quick\"}");
            Assert.Equal("ios-7", Singleton<LoginModel>.Instance.AccountId);
            Assert.Equal(com.bribevex.ChannelSDK.IOSPlatform.IOSQUICK, com.bribevex.ChannelSDK.AllIOSSDKManager.PlatformId);
            Assert.True(com.bribevex.ChannelSDK.AllIOSSDKManager.haveLogin);

            bool relogin = false;
            Action listen = () => relogin = true;
            var signals = Singleton<LoginSignalManager>.Instance.CommandSignalManager;
            signals.ReloginSignal.AddListener(listen);
            // A logout callback must raise ReloginSignal; the listener is removed right after so
            // it does not outlive this test.
            AllIOSSDKCallBack.OnSDKCallBack("{\"action\":\"logout\",\"result\":0}");
            signals.ReloginSignal.RemoveListener(listen);
            Assert.True(relogin);
        }
    }
}
