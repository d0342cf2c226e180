/*
 * Drives the main idiom-game screen. On show it sets up the red-packet, turntable, delivery-icon
 * and player/build widgets, which are injected by path, and on hide it removes the timer, listener
 * and task groups it started. RefreshPlayer picks the next upgrade template, fills the tip texts,
 * plays level-up effects and swaps the background sprites and particle material for the home
 * level. The turntable runs StartTurntableEvent, then a rewarded video or debug shortcut, then
 * Reward and StartLottery, which spins the pointer. The pointer callback set in TurntableEvent
 * grants the item and re-enables the button, using _money and _total stored by StartLottery.
 */
using UnityEngine;
using System;
using com.bribevex.SDK;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using Spine.Unity;
using System.Collections;
using com.bribevex.SDK.RedPacket;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using static com.bribevex.Context.UI.UIDefine;
using com.bribevex.Context.Game.RedPacketActivity;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.nativecode;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomMainUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/GoToAnswer")]
        public EventTriggerListener GoToAnswer;
        [AutoUIInject("Panel/GoToAnswer/Icon")]
        public Transform GoToAnswerTiLiIcon;

        [AutoUIInject("Panel/Promote")]
        public EventTriggerListener Promote;
        [AutoUIInject("Panel/Promote/Text")]
        public Text PromoteText;

        [AutoUIInject("Panel/NoEnoughTip")]
        public Text NoEnoughTip;

        [AutoUIInject("Panel/SoundEffect")]
        public EventTriggerListener SoundEffect;
        [AutoUIInject("Panel/SoundEffect/Close")] 
        public GameObject SoundEffectClose;

        [AutoUIInject("Panel/IdiomUITitleElementView")]
        public IdiomUITitleElementView IdiomUITitleView;

        /// <summary>
        /// BuildIcon and ClickBuild bind to the same "Build" node: one supplies the sprite set by
        /// Model.SetYangChengIcon, the other the click listener.
        /// </summary>
        [AutoUIInject("Build")]
        public Image BuildIcon;
        [AutoUIInject("Build/Name/Value")]
        public Text BuildName;
        [AutoUIInject("Build")]
        public EventTriggerListener ClickBuild;

        [AutoUIInject("Panel/RedPacketRemind")]
        public GameObject RedPacketRemind;

        /// <summary>
        /// Player is hidden for half a second during a ROLE level-up so the new spine and name
        /// appear under the effect.
        /// </summary>
        [AutoUIInject("Panel/Player")]
        public GameObject Player;
        [AutoUIInject("Panel/Player/Player")]
        public EventTriggerListener ClickPlayer;
        [AutoUIInject("Panel/Player/Player/Di1")]
        public Image PlayerDi1;
        [AutoUIInject("Panel/Player/Player/Di2")]
        public Image PlayerDi2;
        [AutoUIInject("Panel/Player/Player/Player")]
        public SkeletonGraphic PlayerSpine;
        [AutoUIInject("Panel/Player/Player/Name/Value")]
        public Text PlayerName;

        [AutoUIInject("XianYou/ScrollView")]
        public IdiomXianYouScrollView ScrollView;

        [AutoUIInject("Panel/StartBeginnerGuid")]
        public GameObject StartBeginnerGuid;


        [AutoUIInject("Bg/Bg1")]
        public Image Bg1;
        [AutoUIInject("Bg/Bg2")]
        public Image Bg2;

        [AutoUIInject("BuildShengJiEffect")]
        public GameObject BuildShengJiEffect;
        [AutoUIInject("BuildShengJiEffect/Effect")]
        public SkeletonGraphic BuildShengJiEffectSpine;

        [AutoUIInject("Panel/PlayerShengJiEffect")]
        public GameObject PlayerShengJiEffect;
        [AutoUIInject("Panel/PlayerShengJiEffect/vfx_shengji")]
        public GameObject PlayerShengJiEffectGo;

        [AutoUIInject("Panel/Player/Guang")]
        public GameObject PlayerGuang;
        /// <summary>
        /// SetGuang turns these children on one by one as RoleLevel rises past 21.
        /// </summary>
        [AutoUIInject("Panel/Player/Guang/?", 1, 6)]
        public GameObject[] PlayerGuangs;

        [AutoUIInject("Ps")]
        public ParticleSystem Ps;

        [AutoUIInject("Panel/Line")]
        public GameObject PrivateService;

        [AutoUIInject("Panel/Line/Service")]
        public EventTriggerListener Service;

        [AutoUIInject("Panel/Line/Private")]
        public EventTriggerListener Private;

        [AutoUIInject("Panel/DianJiangTai")]
        public EventTriggerListener DianJiangTai;

        [AutoUIInject("Panel/DianJiangTai/RedPoint")]
        public GameObject DianJiangTaiRedPoint;

        [AutoUIInject("Panel/TuJian")]
        public EventTriggerListener TuJian;

        [AutoUIInject("Panel/HongBaoPaiSongIcon")]
        public EventTriggerListener HongBaoPaiSong;
        [AutoUIInject("Panel/HongBaoPaiSongIcon/Open/RedPoint")]
        public GameObject HongBaoPaiSongRedPoint;
        [AutoUIInject("Panel/HongBaoPaiSongIcon/Open")]
        public GameObject Open;
        [AutoUIInject("Panel/HongBaoPaiSongIcon/UnOpen")]
        public GameObject UnOpen;
        [AutoUIInject("Panel/HongBaoPaiSongIcon/UnOpen/CountDown")]
        public LinkImageText CountDownTxt;

        [AutoUIInject("Panel/RedPacketButtonElementView")]
        public RedPacketButtonElementView RedPacketButtonView;

        [AutoUIInject("Panel/NewerRedCoinElementView")]
        public NewerRedCoinElementView NewerRedCoinView;

        [AutoUIInject("Panel/Turntable ")]
        public EventTriggerListener Turntable;

        [AutoUIInject("Panel/TurntableView")]
        public IdiomTurntableElementView IdiomTurntableView;

        /// <summary>
        /// Pointer runs the spin; TurntableEvent gives it the result callback, and StartLottery
        /// starts each turn.
        /// </summary>
        [AutoUIInject("Panel/TurntableView/Pointer")]
        public ZhuanPanControl Pointer;
        [AutoUIInject("Panel/TurntableView/StartTurn")]
        public EventTriggerListener StartTurn;
        /// <summary>
        /// Same node as StartTurn; RefreshTruntableState swaps its sprite and raycastTarget to
        /// enable or block clicks.
        /// </summary>
        [AutoUIInject("Panel/TurntableView/StartTurn")]
        public Image StartTurnIcon;
        [AutoUIInject("Panel/TurntableView/StartTurn/Free")]
        public GameObject Free;
        [AutoUIInject("Panel/TurntableView/StartTurn/Video")]
        public GameObject Video;
        [AutoUIInject("Panel/TurntableView/CloseTurntable")]
        public EventTriggerListener CloseTurntable;

        [AutoUIInject("Panel/TurntableView/TurntableRemainTimes")]
        public Text TurntableRemainTimes;
        /// <summary>
        /// The parent of this text is the badge shown on the main-screen turntable entry;
        /// UpdateTurntableRemainTimes hides it when no turns are left.
        /// </summary>
        [AutoUIInject("Panel/Turntable /RedDot/TimesRemainText")]
        public LinkImageText TurntableRemainTimesInMainView;


        [AutoUIInject("Panel/RedPacket")]
        public GameObject RedPacket;

        [AutoUIInject("Panel/RedPacket/Button")]
        public EventTriggerListener RedPacketTiXian;

        [AutoUIInject("Panel/RedPacket/Value")]
        public Text RedPacketMoney;

        [AutoUIInject("Panel/PassRedPacket")]
        public EventTriggerListener PassRedPacket;

        [AutoUIInject("Panel/PassRedPacketView")]
        public GameObject PassRedPacketView;
        [AutoUIInject("Panel/PassRedPacketView/GetRedPacket")]
        public EventTriggerListener GetRedPacket;
        [AutoUIInject("Panel/PassRedPacketView/GoToAnswer")]
        public EventTriggerListener PassRedPacketGoToSnswer;

        /// <summary>
        /// Upgrade template chosen by the last RefreshPlayer call; it can be null when neither a
        /// current nor a next template exists.
        /// </summary>
        public TableTemplateRole Role;
        /// <summary>
        /// Set once the 15-unit remind countdown reaches zero; RefreshRedPacketRemind shows the
        /// remind only while it is true. InitAfterShow and OnHide reset it.
        /// </summary>
        public bool _isShowRedPacketRemind = false;
        /// <summary>
        /// Red-packet amount and new balance stored by StartLottery, so the spin callback can show
        /// them when the pointer stops on a red-packet slot.
        /// </summary>
        float _money = 0;
        float _total = 0;
        /// <summary>
        /// Handle of the running delivery countdown; RefreshDeliverIconState stops it before
        /// starting another, so only one updates CountDownTxt.
        /// </summary>
        public Coroutine redDispatchCountDown;
        public RedDispatchConfig dispatchConfig;
        /// <summary>
        /// Calling TurntableEvent(false) first registers the pointer's result callback and hides
        /// the turntable panel before any spin can start. The RedPacketManager null check means the
        /// money label is only filled when that manager exists. RefreshPlayer(null) sets icons,
        /// names and backgrounds without level-up effects. The delivery-signal listener added here
        /// is removed in OnHide.
        /// </summary>
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            ContextEntranceUtils.CanShellDestory = true;
            _isShowRedPacketRemind = false;
            dispatchConfig = Singleton <RedPacketActivityModel>.Instance.config;

            TurntableEvent(false);
            RedPacketInit();
            Refresh();
            if (RedPacketManager.Instance != null)
                SetRedPacketMoney(RedPacketManager.Instance.playerMoney);

            RedPacketButtonView.Refresh(new RedPacketButtonParameter { IsCanPlayRedPacketAnimation = false, IsRefreshButton = true });
            // The newer-red-coin widget is shown and initialised only under the NewRedCoin
            // strategy; other strategies leave it hidden.
            GameObjectHelper.SetActiveSilent(NewerRedCoinView.Transform.gameObject, Model.redPacketStrategy == RedPacketStrategy.NewRedCoin);
            if (Model.redPacketStrategy == RedPacketStrategy.NewRedCoin)
                NewerRedCoinView.InitNewerRedCoin();


            GameObjectHelper.SetActiveSilent(RedPacketRemind, false);

            // The turntable entry is hidden whenever the app config reports IsNextVersion.
            GameObjectHelper.SetActiveSilent(Turntable.gameObject, !ConfigManager.AppInfoConfig.IsNextVersion());
            IdiomTurntableView.Init();

            // The close marker is shown when sound effects are off, so it mirrors the saved
            // setting.
            GameObjectHelper.SetActiveSilent(SoundEffectClose, !ManagerMediator.GameRecord.System.IsSoundEffectOn);
            // The beginner-guide prompt stays visible until the role has completed its first
            // answer.
            GameObjectHelper.SetActiveSilent(StartBeginnerGuid, !UnitySDKManager.Instance.GameRecord.Role.BeginnerGuidFirstAnswer);

            GameObjectHelper.SetActiveSilent(BuildShengJiEffect, false);
            GameObjectHelper.SetActiveSilent(PlayerShengJiEffect, false);

            RefreshPlayer(null);
            SetPrivateAgreement();

            // The pass-red-packet entry, the red-packet panel and the delivery icon all follow the
            // same Model.IsNotShowRed check.
            GameObjectHelper.SetActiveSilent(PassRedPacket.gameObject, !Model.IsNotShowRed());
            UpdateTurntableRemainTimes(Model.RemainTimesTurntable);
            ChannelSDK.AllSDKManager.InitSDK();
            ChannelSDK.IdiomSDKManager.removeBannerAd();
            ScrollView.Init();

            PlayXianYouSayAction();

            // Starts the 15-unit timer whose zero tick sets _isShowRedPacketRemind and refreshes
            // the remind.
            OpenRedPacketRemindCountDown();

            GameObjectHelper.SetActiveSilent(RedPacket, !Model.IsNotShowRed());
            SignalManager.ViewSignalManager.RefreshDeliverySignal.AddListener(this.RefreshDeliverIconState);

            Singleton<RedPacketActivityModel>.Instance.UpdateCurrentState();
            GameObjectHelper.SetActiveSilent(HongBaoPaiSong.gameObject, !Model.IsNotShowRed());
            RefreshDianJiangRedPointState();
        }

        /// <summary>
        /// Calls IdiomSDKManager.IsAllNotHave once per rendered frame while this component is
        /// active.
        /// </summary>
        void Update() {
            
            ChannelSDK.IdiomSDKManager.IsAllNotHave();
        }

        /// <summary>
        /// Maps the delivery activity state to the icon. Waiting shows the closed icon with a live
        /// countdown, Opening shows the open icon with its red point, and Ended shows the closed
        /// icon with no countdown or red point. Any other state leaves the icon unchanged. This
        /// runs on each RefreshDeliverySignal.
        /// </summary>
        public void RefreshDeliverIconState() {
            RedDispatchState state = Singleton <RedPacketActivityModel>.Instance.redDispatchData.state;
            switch (state)
            {
                case RedDispatchState.Waiting:
                    GameObjectHelper.SetActiveSilent(Open, false);
                    GameObjectHelper.SetActiveSilent(UnOpen, true);
                    GameObjectHelper.SetActiveSilent(CountDownTxt.gameObject, true);
                    // Stopping the previous coroutine keeps repeated Waiting refreshes from
                    // running two countdowns that write to the same text.
                    if (redDispatchCountDown != null) {
                        StopCoroutine(redDispatchCountDown);
                    }
                    float totalTime = Singleton<RedPacketActivityModel>.Instance.GetRemainTimeBeforeOpen(Singleton<RedPacketActivityModel>.Instance.redDispatchData.currentRound);
                    redDispatchCountDown = StartCoroutine(CountDown(totalTime));
                    break;
                case RedDispatchState.Opening:
                    GameObjectHelper.SetActiveSilent(Open, true);
                    GameObjectHelper.SetActiveSilent(UnOpen, false);
                    GameObjectHelper.SetActiveSilent(CountDownTxt.gameObject, false);
                    HongBaoPaiSongRedPoint.SetActive(true);
                    break;
                case RedDispatchState.Ended:
                    GameObjectHelper.SetActiveSilent(Open, false);
                    GameObjectHelper.SetActiveSilent(UnOpen, true);
                    GameObjectHelper.SetActiveSilent(CountDownTxt.gameObject, false);
                    HongBaoPaiSongRedPoint.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// totalTime arrives in thousandths and is divided by 1000 to count down in seconds, using
        /// Time.deltaTime. timer starts at 1, so the first text update happens on the second frame
        /// and then about once per second. Each update reads the remaining time again from the
        /// model rather than from the local countdown. When the local counter reaches zero the
        /// coroutine ends and stops changing the text.
        /// </summary>
        IEnumerator CountDown(float totalTime) {
            totalTime = totalTime / 1000f;
            float timer = 1;
            while (totalTime > 0)
            {
                if (timer > 1)
                {
                    string timeString = SystemTimeManager.GetTimeString((long)Singleton<RedPacketActivityModel>.Instance.GetRemainTimeBeforeOpen(Singleton<RedPacketActivityModel>.Instance.redDispatchData.currentRound));
                    CountDownTxt.text = timeString;
                    timer = 0;
                }
                timer += Time.deltaTime;
                totalTime -= Time.deltaTime;
                yield return null;
            }
        }

        /// <summary>
        /// Syncs server time before reading the dispatch state, so the state reflects the synced
        /// clock. Waiting and Ended both open CashDeliveryMain, while Opening opens
        /// CashDeliveryDetail.
        /// </summary>
        public void HongBaoPaiSongEvent() {
            SystemTimeManager.SyncServerTime(() => {
                RedDispatchState state = Singleton<RedPacketActivityModel>.Instance.redDispatchData.state;
                switch (state)
                {
                    case RedDispatchState.Waiting:
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam { UIName = Name.CashDeliveryMain });
                        break;
                    case RedDispatchState.Opening:
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam { UIName = Name.CashDeliveryDetail });
                        break;
                    case RedDispatchState.Ended:
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam { UIName = Name.CashDeliveryMain });
                        break;
                    default:
                        break;
                }
            });

        }

        /// <summary>
        /// The red point is shown only while at least one DianJiangTai attempt remains.
        /// </summary>
        public void RefreshDianJiangRedPointState() {
            DianJiangTaiRedPoint.SetActive(Model.RemainTimesDianJiangTai > 0);
        }

        public void RefreshHeroCardInfo() {
            LogManager.LogError("RefreshHeroCardInfo!");
            ScrollView.Init();
        }

        /// <summary>
        /// The PrivateService line is shown only when Model.IsYYB is true. In that case, if the
        /// role has not yet agreed, the PrivateAgreement UI opens right away.
        /// </summary>
        void SetPrivateAgreement()
        {
            bool isYYB = Model.IsYYB();
            GameObjectHelper.SetActiveSilent(PrivateService, isYYB);
            if (isYYB && !ManagerMediator.GameRecord.Role.HaveAgreement)
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam { UIName = Name.PrivateAgreement });
        }

        /// <summary>
        /// Undoes what InitAfterShow started: the remind timer key, the delivery listener and the
        /// "XianYouSay" task group. It also stops the group named from UIName plus "PlayYunAction".
        /// </summary>
        protected override void OnHide()
        {
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("RedPacketRemindCountDown");
            SignalManager.ViewSignalManager.RefreshDeliverySignal.RemoveListener(this.RefreshDeliverIconState);
            ManagerMediator.TaskQueueManager.StopGroup("XianYouSay");
            ManagerMediator.TaskQueueManager.StopGroup(StringUtils.LinkText(UIName.ToString(), "PlayYunAction"));

            _isShowRedPacketRemind = false;
        }

        public void Refresh()
        {
            IdiomUITitleView.Refresh(this.ToString());
        }

        /// <summary>
        /// Formats the amount through the Yuan text template; InitAfterShow calls this with
        /// RedPacketManager.playerMoney.
        /// </summary>
        public void SetRedPacketMoney(float money)
        {
            RedPacketMoney.text = ManagerMediator.TextDict.GetString(TextDictType.Yuan, money);
        }

        public void PassRedPacketEvent(bool isShow = true)
        {
            GameObjectHelper.SetActiveSilent(PassRedPacketView, isShow);
            Debug.Log("hhe");
        }
        /// <summary>
        /// Runs on every enable, not only the first, asking the model to check for a random reward
        /// placed at the MainView location.
        /// </summary>
        private void OnEnable()
        {
            Singleton<IdiomModel>.Instance.CheckRandomReward(transform, RandomRewardTransLocation.MainView);
        }

        /// <summary>
        /// role is the template just upgraded, or null for a plain refresh with no effects. The tip
        /// and Promote state come from the model's current template, not from role.
        /// </summary>
        public void RefreshPlayer(TableTemplateRole role)
        {
            
            // A non-null current template means an upgrade is available now, so Promote is shown.
            // Otherwise NoEnoughTip is shown for the next template.
            TableTemplateRole template = Model.GetYangChengTemplate();

            GameObjectHelper.SetActiveSilent(Promote.gameObject, template != null);
            GameObjectHelper.SetActiveSilent(NoEnoughTip.gameObject, template == null);
            if (template == null)
            {
                template = Model.GetNextYangChengTemplate();
                // With neither a current nor a next template, both Promote and the tip end up
                // hidden, and Role becomes null.
                if (template == null)
                {
                    GameObjectHelper.SetActiveSilent(NoEnoughTip.gameObject, false);
                }
            }

            Role = template;

            if (template != null)
            {
                if (NoEnoughTip.gameObject.activeSelf)
                {
                    // The level gap counts the current level. For example, FinishLevel 10 at Level
                    // 7 gives 10 - 7 + 1 = 4. The tip text is chosen by ROLE, HOME, or any other
                    // type.
                    NoEnoughTip.text = ManagerMediator.TextDict.GetString(
                        template.Type == IdiomYangChengType.ROLE ? TextDictType.IdiomRoleTip :
                        template.Type == IdiomYangChengType.HOME ? TextDictType.IdiomHomeTip : TextDictType.IdiomRoomTip,
                        template.FinishLevel - Model.Level + 1);
                }

                if (Promote.gameObject.activeSelf)
                {
                    PromoteText.text = ManagerMediator.TextDict.GetString(
                        template.Type == IdiomYangChengType.ROLE ? TextDictType.IdiomRoleTip2 :
                        template.Type == IdiomYangChengType.HOME ? TextDictType.IdiomHomeTip2 : TextDictType.IdiomRoomTip2);
                }
            }

            if (role != null)
            {
                // A HOME upgrade plays the build effect, and the icon and name switch only when
                // the delayed action runs 2.2 seconds later, once the effect is hidden.
                if (IdiomYangChengType.HOME == role.Type)
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Build);

                    GameObjectHelper.SetActiveSilent(BuildShengJiEffect, true);
                    BuildShengJiEffectSpine.Initialize(true);

                    ManagerMediator.TaskQueueManager.DelayAction(
                        () =>
                        {
                            GameObjectHelper.SetActiveSilent(BuildShengJiEffect, false);
                            
                            Model.SetYangChengIcon(BuildIcon, "Home", "Home", Model.HomeLevel);
                            BuildName.text = TableTemplateRole.HomeLevelTemplates[Model.HomeLevel].Name;
                        }, 2.2f);

                }
                else if (role.Type == IdiomYangChengType.ROLE)
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.LevelUp);

                    GameObjectHelper.SetActiveSilent(PlayerShengJiEffect, true);
                    GameObjectHelper.SetActiveSilent(PlayerShengJiEffectGo, true);

                    GameObjectHelper.SetActiveSilent(Player.gameObject, false);
                    
                    Model.SetYangChengSpine(PlayerSpine, Model.RoleLevel);
                    PlayerName.text = TableTemplateRole.RoleLevelTemplates[Model.RoleLevel].Name;
                    
                    ManagerMediator.TaskQueueManager.DelayAction(
                        () =>
                        {
                            GameObjectHelper.SetActiveSilent(Player.gameObject, true);
                            ManagerMediator.TaskQueueManager.DelayAction(
                                () =>
                                {
                                    GameObjectHelper.SetActiveSilent(PlayerShengJiEffectGo, false);
                                    GameObjectHelper.SetActiveSilent(PlayerShengJiEffect, false);
                                }, 0.5f);
                        }, 0.5f);
                }
            }
            else
            {
                Model.SetYangChengIcon(BuildIcon, "Home", "Home", Model.HomeLevel);
                Model.SetYangChengSpine(PlayerSpine, Model.RoleLevel);
                BuildName.text = TableTemplateRole.HomeLevelTemplates[Model.HomeLevel].Name;
                PlayerName.text = TableTemplateRole.RoleLevelTemplates[Model.RoleLevel].Name;
            }

            // Sorting by Level happens in place on the list held by RoleTemplates, so later reads
            // of that list, such as the IndexOf in ChangeChangjing, see it in level order.
            var templates = TableTemplateRole.RoleTemplates[IdiomYangChengType.HOME];
            templates.Sort((TableTemplateRole a, TableTemplateRole b) => { return a.Level.CompareTo(b.Level); });
            // HomeLevel is treated as 1-based and clamped. Levels 0 and 1 both use index 0, and
            // level 3 uses index 2.
            var tabletemplate = templates[Mathf.Max(0, Model.HomeLevel - 1)];

            // The two background sprites share the template's ChangJingBg name with "1" and "2"
            // appended.
            RSpriteLoader.SetSprite(Bg1, tabletemplate.ChangJingBg + "1");
            RSpriteLoader.SetSprite(Bg2, tabletemplate.ChangJingBg + "2");


            // The particle object stays hidden until its material loads. If loading fails, a
            // warning is logged and the object remains hidden.
            GameObjectHelper.SetActiveSilent(Ps.gameObject, false);
            RMaterialLoader.Load((PathUtils.CombinePath("EffectsUI/Materials", tabletemplate.PsIcon)), (bool isOk, Material obj) =>
            {
                if (!isOk)
                {
                    LogManager.LogWarning("load main ps error");
                    return;
                }
                Ps.GetComponent<Renderer>().material = obj;
                GameObjectHelper.SetActiveSilent(Ps.gameObject, true);
            }, false);
        }

        /// <summary>
        /// Shows PlayerGuang from RoleLevel 21 upward. Child i is active when (RoleLevel - 21) / 2
        /// &gt;= i using integer division, so RoleLevel 25 gives 2 and turns on children 0 to 2.
        /// </summary>
        void SetGuang() {
            GameObjectHelper.SetActiveSilent(PlayerGuang, Model.RoleLevel >= 21);
            if (Model.RoleLevel < 21) { return; }

            for (int i = 0; i < PlayerGuangs.Length; i++) {
                GameObjectHelper.SetActiveSilent(PlayerGuangs[i], (Model.RoleLevel - 21) / 2 >= i);
            }
        }

        /// <summary>
        /// For a HOME upgrade, compares the new template's ChangJingBg with the template before it
        /// in the HOME list. If they differ, the curtain transition runs and calls RefreshPlayer
        /// itself; otherwise RefreshPlayer runs directly. A null role does nothing.
        /// </summary>
        public void ChangeChangjing(TableTemplateRole role)
        {
            if (role != null) {
                if (role.Type == IdiomYangChengType.HOME)
                {
                    var templates = TableTemplateRole.RoleTemplates[role.Type];
                    var curIndex = templates.IndexOf(role);
                    // The index is clamped at zero, so the first template, or one IndexOf does not
                    // find (-1), is compared with element 0.
                    var beforeTemplate = templates[Mathf.Max(0, curIndex - 1)];

                    if (role.ChangJingBg != beforeTemplate.ChangJingBg)
                    {
                        ChangeChangjingEffect(role);
                        return;
                    }
                }

                RefreshPlayer(role);
            }
        }

        /// <summary>
        /// Plays the curtain sound, then runs a task queue named after this view. The first task
        /// opens the IdiomYunMove effect, the second refreshes the player and background while the
        /// effect covers the screen, and the completion callback destroys the effect.
        /// </summary>
        void ChangeChangjingEffect(TableTemplateRole role)
        {
			ManagerMediator.AudioManager.PlayAudio(AudioId.CurtainOpen);

            ManagerMediator.TaskQueueManager.Create(this.ToString()).AddTaskQueue(
                () =>
                {
                    ManagerMediator.UIDynamicEffectManager.Open(UIDynamicEffectName.IdiomYunMove).Play((a) => { });
                }, 0.6f).AddTaskQueue(
                () =>
                {
                    RefreshPlayer(role);
                }, 1.4f).Start(() =>
                {
                    ManagerMediator.UIDynamicEffectManager.Destroy(UIDynamicEffectName.IdiomYunMove);
                });
        }

        /// <summary>
        /// Stopping the group first keeps repeated calls from stacking loops. After a random 3 to 6
        /// seconds, a loop tagged "XianYouSay" refreshes the scroll view, drawing a new 8 to 10
        /// second interval from the delegate.
        /// </summary>
        void PlayXianYouSayAction() {
            ManagerMediator.TaskQueueManager.StopGroup("XianYouSay");

            ManagerMediator.TaskQueueManager.DelayAction(
                () =>
                {
                    ManagerMediator.TaskQueueManager.LoopAction(
                        () =>
                        {
                            ScrollView.RefreshXianYou();
                        }, () => { return UnityEngine.Random.Range(8f, 10f); }, false, "XianYouSay");
                }, UnityEngine.Random.Range(3f,6f), "XianYouSay"
                );
        }

        /// <summary>
        /// Registers a timer under the key "RedPacketRemindCountDown", the same key OnHide removes.
        /// The callback reacts only once the reported time is zero or below.
        /// </summary>
        public void OpenRedPacketRemindCountDown()
        {
            Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("RedPacketRemindCountDown", 15, (int pTime) =>
            {
                if (pTime <= 0)
                {
                    _isShowRedPacketRemind = true;
                    RefreshRedPacketRemind();
                }
            });
        }

        /// <summary>
        /// Only NewRedCoin and RedPacket150Yuan change the remind: the first needs video red coins
        /// left, the second needs the button view's GetAD parent to be active. Both also need
        /// _isShowRedPacketRemind, and other strategies leave the remind as it is.
        /// </summary>
        public void RefreshRedPacketRemind()
        {
            switch (Model.redPacketStrategy)
            {
                case RedPacketStrategy.NewRedCoin:
                    GameObjectHelper.SetActiveSilent(RedPacketRemind, _isShowRedPacketRemind && Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum() > 0);
                    break;
                case RedPacketStrategy.RedPacket150Yuan:
                    GameObjectHelper.SetActiveSilent(RedPacketRemind, _isShowRedPacketRemind && RedPacketButtonView.GetAD.transform.parent.gameObject.activeSelf);
                    break;
            }
        }

        public void OpenPrivateUrl()
        {
            Application.OpenURL("https://cdn.gamesite.example/notice/private.html");
        }

        public void OpenServiceUrl()
        {
            Application.OpenURL("https://cdn.gamesite.example/notice/service.html");
        }
        /// <summary>
        /// Refreshes the button first so the RedPacket150Yuan branch of RefreshRedPacketRemind
        /// reads the updated GetAD visibility.
        /// </summary>
        public void RefreshRedPacket(RedPacketButtonParameter parameter)
        {
            RedPacketButtonView.Refresh(parameter);
            RefreshRedPacketRemind();
        }

        public void RedPacketInit()
        {
            RedPacketButtonView.Init();
        }

        /// <summary>
        /// Ignored while the pointer is spinning, so the callback and panel are not reset mid-turn.
        /// The callback gets the stopped slot index and reads table row index + 1. ItemId 2 or 10
        /// pays the stored red-packet money; other items open the success UI with id and count.
        /// Either way the start button is re-enabled.
        /// </summary>
        public void TurntableEvent(bool isShow)
        {
            if (Pointer.Spinning)
            {
                return;
            }

            Pointer.Init((int index) =>
            {
                TableTemplateZhuanPan zhuanPan = ManagerMediator.DataManager.GetTableData<TableTemplateZhuanPan>(index + 1);
                if (zhuanPan == null)
                {
                    return;
                }

                if (zhuanPan.ItemId == 2 || zhuanPan.ItemId == 10)
                {
                    RedPacketManager.Instance.SetPlayerMoney(_total);
                    RedPacketManager.Instance.ShowHaveOpen(_money);

                }else
                {
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam { UIName = Name.IdiomGetSomethingSuccess, ShowParams = new object[] { zhuanPan.ItemId, zhuanPan.Count } });
                }
                
                RefreshTruntableState(true);
            });




            // The red-packet check runs only when the panel is being opened.
            if (isShow)
                RedPacketManager.Instance.CheckRedPacket();
            RefreshTruntableState(true);
            GameObjectHelper.SetActiveSilent(IdiomTurntableView.RectTransform.gameObject, isShow);
        }

        /// <summary>
        /// The start button is usable only when isCanClick is true and turns remain, and the sprite
        /// and raycastTarget follow that same test. The label nests the remaining count and the
        /// daily maximum, such as 3 and 10, inside the RemainTimes text.
        /// </summary>
        void RefreshTruntableState(bool isCanClick)
        {
            RSpriteLoader.SetSprite(StartTurnIcon, isCanClick && Model.RemainTimesTurntable > 0 ? SpriteId.ZhuanPan_3 : SpriteId.ZhuanPan_4);
            StartTurnIcon.raycastTarget = isCanClick && Model.RemainTimesTurntable > 0;
            LanguageManager.SetText(TurntableRemainTimes, ManagerMediator.TextDict.GetString(TextDictType.RemainTimes,
                    ManagerMediator.TextDict.GetString(TextDictType.Percent, Model.RemainTimesTurntable, ManagerMediator.ConfigManager.IdiomConstantsConfig.MaxTimesTurntableEveryDay)));
        }

        /// <summary>
        /// moeny == 0 lets the model choose the slot. A non-zero amount is stored for the spin
        /// callback, and every third spin by TurntableTimes triggers CheckRedPacket. An amount of
        /// 0.5 or more lands on slot 3; smaller amounts land on slot 0 or 6 with even odds. The
        /// fixed value 3 and the table row count go to Pointer.StartTurn.
        /// </summary>
        public void StartLottery(float moeny = 0, float total = 0)
        {
            var reward = 3;
            int luckNumber = 0;
            if (moeny == 0)
            {
                luckNumber = Model.GetTurntableIndex();
            }
            else
            {                
                if (Model.TurntableTimes % 3 == 0)
                    RedPacketManager.Instance.CheckRedPacket();
                _money = moeny;
                _total = total;
                if (moeny >= 0.5f)
                {
                    luckNumber = 3;
                }
                else
                {
                    luckNumber = UnityEngine.Random.Range(0f, 1f) < 0.5f ? 0 : 6;
                }
            }

            var itemCount = ManagerMediator.DataManager.GetTableRowCount<TableTemplateZhuanPan>();
            Pointer.StartTurn(reward, luckNumber, itemCount);
            RefreshTruntableState(false);//不能连点
        }

        /// <summary>
        /// Uses up one turn, saves, and updates the badge before choosing the path. When the new
        /// TurntableTimes is a multiple of three, such as going from 2 to 3, and RedPacketManager
        /// reports red cash, it opens a red packet and marks the model as waiting for the server.
        /// Otherwise it spins at once with StartLottery(0).
        /// </summary>
        void Reward()
        {
            Model.RemainTimesTurntable--;
            Model.TurntableTimes++;
            Model.SaveData();
            UpdateTurntableRemainTimes(Model.RemainTimesTurntable);
            if (Model.TurntableTimes % 3 == 0 && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash)
            {
                Singleton<UIModel>.Instance.IsShowWaitServerResponse = true;
                Model.IsTurnGetRed = true;
                RedPacketManager.Instance.OpenRedPacket();
            }
            else
            {
                StartLottery(0);
            }
        }

        /// <summary>
        /// The entry badge is hidden when the count is exactly zero.
        /// </summary>
        void UpdateTurntableRemainTimes(int remainTimes)
        {
            TurntableRemainTimesInMainView.text = remainTimes.ToString();
            GameObjectHelper.SetActiveSilent(TurntableRemainTimesInMainView.transform.parent.gameObject, remainTimes != 0);
        }
        /// <summary>
        /// In debug builds the video is skipped and the reward applies at once. If no video is
        /// ready, it asks for a reload and does not spin, so the player must tap again.
        /// </summary>
        public void StartTurntableEvent()
        {
            if (NativeCodeGlobalInterface.IsDebug())
            {
                Reward();
                return;
            }
            if (ChannelSDK.IdiomSDKManager.isVideoReady(true))
            {
                ChannelSDK.IdiomSDKManager.showVideo(showVideoSuccess, showVideoFail);
            }
            else
            {
                ChannelSDK.IdiomSDKManager.reloadVideo();
            }
        }

        /// <summary>
        /// The reward applies only after a successful video, following the report call.
        /// </summary>
        void showVideoSuccess()
        {
            //记录视频点击后放奖励的广告次数，上报tracklog,更新广告次数
            ChannelSDK.AllSDKManager.RewardReport("rewardSuccess", "zhuanpan");
            Reward();
        }

        void showVideoFail()
        {
        }

    }



}
