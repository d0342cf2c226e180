/*
 * Shows the result screen after a fill-in-the-blank level is won and moves the player on to the
 * next level. On open it reads the level's idiom data, fills the idiom list, level title and
 * unlock preview, credits and animates a coin reward, then shows a one-time promotion popup once
 * the coins land or the reward is closed. The next-level button spends one stamina point, may
 * first run a store review or interstitial ad, and always finishes in showAdEnd, which closes this
 * view and signals the game view to start the next level. A native ad shown on open is cleared in
 * OnHide.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using static com.bribevex.Context.UI.OpenUICommand;
using Spine.Unity;
using com.bribevex.ChannelSDK;
using Spine;
using DG.Tweening;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// 填空游戏的成功界面
    /// </summary>
    public class IdiomFillInTheBlankSuccessUIView : IdiomBaseUIView
    {
        private readonly static TextDictType[] _yangChengTextDictTypes = new TextDictType[] {
            TextDictType.XiuWei, TextDictType.XianJing, TextDictType.XunXian
        };
        private readonly static TextDictType[] _textDictTypes = new TextDictType[] {
            TextDictType.NoEnoughTiShengXiuWei, TextDictType.NoEnoughTiShengJingJie, TextDictType.NoEnoughXunXian
        };
        /// <summary>
        /// Indexed by the int value of a role template's Type, so its order must follow that enum
        /// and Type must cast to 0, 1 or 2.
        /// </summary>
        private readonly static SpriteId[] _tipSpriteIds = new SpriteId[] { SpriteId.Image_JieSuan_TiShi_JinSheng,
        SpriteId.Image_JieSuan_TiShi_TiSheng, SpriteId.Image_JieSuan_TiShi_XianYou};
        [AutoUIInject("Home")]
        public EventTriggerListener Home;
        [AutoUIInject("NextLevel")]
        public EventTriggerListener NextLevel;
        [AutoUIInject("NextLevel/Icon")]
        public Transform NextLevelIcon;
        [AutoUIInject("IdiomsScrollView")]
        public IdiomScrollView IdiomView;
        [AutoUIInject("Title/Level")]
        public Text Level;
        [AutoUIInject("Tip")]
        public Image Tip;
        [AutoUIInject("IdiomUITitleElementView")]
        public IdiomUITitleElementView IdiomUITitleView;
        [AutoUIInject("OpenPreviewView")]
        public GameObject OpenPreviewView;
        [AutoUIInject("OpenPreviewView/Slider")]
        public Slider Slider;
        [AutoUIInject("OpenPreviewView/Hint")]
        public Text Hint;
        [AutoUIInject("OpenPreviewView/NextLevel?", 1, 2)]
        public OpenPreviewLevelElementView[] OpenPreviewLevelViews;
        [AutoUIInject("Mask")]
        public GameObject Mask;
        [AutoUIInject("IdiomExplainMask")]
        public GameObject IdiomExplainMask;


        [AutoUIInject("PromotePopup")]
        public GameObject PromotePopup;
        [AutoUIInject("PromotePopup/IconPlayer")]
        public GameObject PromotePopupPlayer;
        [AutoUIInject("PromotePopup/IconPlayer/Player")]
        public SkeletonGraphic PromotePopupPlayerSpine;
        [AutoUIInject("PromotePopup/IconHome")]
        public Image PromotePopupIconHome;
        [AutoUIInject("PromotePopup/IconTankeCard")]
        public Image PromotePopupIconTankeCard;
        [AutoUIInject("PromotePopup/Sure")]
        public EventTriggerListener PromotePopupSure;
        [AutoUIInject("PromotePopup/Cancel")]
        public EventTriggerListener PromotePopupCancel;
        [AutoUIInject("PromotePopup/Hint")]
        public Text PromotePopupHint;



        [AutoUIInject("IdiomExplain")]
        public IdiomExplainElementView IdiomExplainView;
        [AutoUIInject("Reward/Panel")]
        public GameObject RewardYuanBao;
        [AutoUIInject("Reward")]
        public Transform RewardPanel;
        [AutoUIInject("Reward/Panel/Icon")]
        public Transform RewardYuanBaoIcon;
        [AutoUIInject("RewardMask")]
        public EventTriggerListener CloseRewardYuanBao;
        [AutoUIInject("Reward/Panel/Value")]
        public Text RewardYuanBaoNums;
        [AutoUIInject("Reward/Panel/Spine")]
        public SkeletonGraphic RewardSpine;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            ManagerMediator.AudioManager.PlayAudio(AudioId.PassLevelFirwords);

            // Paired with Model.CleanNative in OnHide.
            Model.ShowNative(300);

            IdiomData idiomData;
            // On a fresh open the data comes from the show parameters and is stored in the
            // state-keep slot; on a back-navigation reopen only that stored copy is available.
            if (!IsBackOpen)
            {
                idiomData = ShowParams.GetParam<IdiomData>(0);

                StateKeepParam.SetParam<IdiomData>(0, idiomData);
            }
            else
            {
                idiomData = StateKeepParam.GetParam<IdiomData>(0);
            }
            Refresh();
            IdiomExplainView.RectTransform.gameObject.SetActiveSilent(false);
            PromotePopup.SetActiveSilent(false);
            Mask.SetActiveSilent(false);
            IdiomExplainMask.SetActiveSilent(false);
            IdiomView.Init(this, idiomData, 0);
            IdiomSDKManager.removeBannerAd();
            // The reward panel and its close mask are hidden here, and ShowRewardYuanBao turns
            // both back on two lines later.
            RewardPanel.gameObject.SetActiveSilent(false);
            CloseRewardYuanBao.gameObject.SetActiveSilent(false);
            ShowRewardYuanBao(idiomData.Idioms.Count);
            RefreshOpenPreviewView();
            // Model.Level - 1 is the level just finished, the same value RefreshOpenPreviewView
            // counts progress from.
            Level.text = ManagerMediator.TextDict.GetString(TextDictType.LevelCount, Model.Level - 1);

            Tip.gameObject.SetActiveSilent(false);
        }
        public void Refresh()
        {
            IdiomUITitleView.Refresh(ToString());
        }
        /// <summary>
        /// Tip stays visible whenever a promotion template exists, but the popup only opens for a
        /// template newer than the saved PromotePopupId, so each template is announced once across
        /// sessions.
        /// </summary>
        public void RefreshTip()
        {
            TableTemplateRole templateRole = Model.GetYangChengTemplate();
            Tip.gameObject.SetActiveSilent(templateRole != null);
            if (templateRole != null)
            {
                if (templateRole.TemplateId > Model.PromotePopupId)
                {
                    // Saved before the popup is shown so reopening the screen does not repeat it.
                    Model.PromotePopupId = templateRole.TemplateId;
                    Model.SaveData();
                    Tip.SetSprite(_tipSpriteIds[(int)templateRole.Type], false);
                    PromotePopup.SetActiveSilent(true);
                    Mask.SetActiveSilent(true);
                    // Exactly one of the three icons is active, chosen by the template's type.
                    PromotePopupPlayer.SetActiveSilent(templateRole.Type == IdiomYangChengType.PLAYER);
                    PromotePopupIconHome.gameObject.SetActiveSilent(templateRole.Type == IdiomYangChengType.HOME);
                    PromotePopupIconTankeCard.gameObject.SetActiveSilent(templateRole.Type == IdiomYangChengType.TANKE_CARD);
                    switch (templateRole.Type)
                    {
                        case IdiomYangChengType.PLAYER:
                            Model.SetYangChengSpine(PromotePopupPlayerSpine, templateRole.Level);
                            PromotePopupHint.SetText(ManagerMediator.TextDict.GetString(TextDictType.BackHomeCanTiShengXiuWei));
                            break;
                        case IdiomYangChengType.HOME:
                            Model.SetYangChengIcon(PromotePopupIconHome, "Home", "Home", templateRole.Level);
                            PromotePopupHint.SetText(ManagerMediator.TextDict.GetString(TextDictType.BackHomeCanTiShengJingJie));
                            break;
                        // This type has no icon or spine to set up, only the hint text.
                        case IdiomYangChengType.TANKE_CARD:
                            PromotePopupHint.SetText(ManagerMediator.TextDict.GetString(TextDictType.BackHomeCanXunXian));
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Shows progress toward the next unlock: the left slot holds that unlock and the right
        /// slot the one after it, or only the right slot is used when no row follows.
        /// </summary>
        public void RefreshOpenPreviewView()
        {
            var tableRow = Model.GetNextLevelTemplateRole(Model.Level - 1);
            OpenPreviewView.SetActiveSilent(tableRow != null);
            if (tableRow != null)
            {
                // -1 marks that no role template row exists after this one.
                var preId = ManagerMediator.DataManager.IsTableContainsRow<TableTemplateRole>(tableRow.TemplateId + 1) ? tableRow.TemplateId + 1 : -1;

                float slidValue = 0;

                // Levels still to clear, shown in the hint; e.g. FinishLevel 10 after finishing
                // level 6 gives 4.
                var differenceLevel = tableRow.FinishLevel - (Model.Level - 1);
                //目前自己的等级就是第一个
                if (preId == -1)
                {
                    OpenPreviewLevelViews[0].Init(-1);
                    OpenPreviewLevelViews[1].Init(tableRow.TemplateId);
                    // With only one target, the bar fills up to 90 percent of its width; e.g. 5 of
                    // 10 levels gives 0.5 * 0.9 = 0.45.
                    slidValue = MathUtils.SafeDivideFloat(Model.Level - 1, tableRow.FinishLevel) * 0.9f;
                }
                else
                {
                    var preRow = ManagerMediator.DataManager.GetTableData<TableTemplateRole>(tableRow.TemplateId + 1);

                    OpenPreviewLevelViews[0].Init(tableRow.TemplateId);
                    OpenPreviewLevelViews[1].Init(preRow.TemplateId);
                    // With two targets, the first sits partway along the bar, so the value is
                    // scaled by 0.6 and kept between 0.1 and 0.55; e.g. 5 of 10 gives 0.3, and 0
                    // of 10 is raised to 0.1.
                    slidValue = Mathf.Clamp((float)(Model.Level - 1) / tableRow.FinishLevel * 0.6f, 0.1f, 0.55f);
                }

                Hint.SetText(ManagerMediator.TextDict.GetString(_textDictTypes[(int)tableRow.Type], differenceLevel));
                Slider.value = slidValue;
            }
        }
        private void ShowTuiA()
        {
            if (Model.Level > 10)
            {
                //是审核服就展示
                if (ConfigManager.AppInfoConfig.GetAppIsTurn())
                {
                    IdiomSDKManager.showInterstitialAd(showAdEnd);
                }
            }
        }
        /// <summary>
        /// Without stamina, the stamina UI is opened and the level does not advance; every other
        /// path ends in showAdEnd, either directly or as the interstitial ad's callback.
        /// </summary>
        public void NextLevelEvent()
        {
            if (Model.TiLi <= 0)
            {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.IdiomGetTiLi });
            }
            else
            {
                //如果是新版本的话，不请求
                if (ConfigManager.AppInfoConfig.IsNextVersion())
                {
                    showAdEnd();
                    return;
                }
                else
                {
                    //1.是否是ios评价关卡，且允许ios评价 就评价
                    if (Model.Level == 11
                        && !ConfigManager.AppInfoConfig.IsNextVersion())
                    {
                        //是否允许评价
                        if (ConfigManager.AppInfoConfig.GetAppIsIOSScore())
                        {
                            AllSDKManager.RequestStoreReview();
                            showAdEnd();
                            return;
                        }
                    }
                    //2.是否是原生调试模式-有本地存档，有本地存档的直接通过
                    if (nativecode.NativeCodeGlobalInterface.IsDebug())
                    {
                        showAdEnd();
                        return;
                    }

                    // When no ad is ready the player is not held up: the level advances at once
                    // and another ad load is started for a later attempt.
                    if (IdiomSDKManager.readyInterstitialAd())
                    {
                        IdiomSDKManager.showInterstitialAd(showAdEnd);
                    }
                    else
                    {
                        Debug.Log("====没有全屏视频广告====");
                        showAdEnd();

                        IdiomSDKManager.loadInterstitialAd(null);
                    }
                }

                // Reached only on the interstitial branch; the early returns above skip it.
                RewardYuanBaoIcon.gameObject.SetActiveSilent(true);
            }
        }
        /// <summary>
        /// Raycasts stay blocked for the 1.1 s delay so the stamina effect can fly from the title's
        /// stamina icon to the next-level icon without further taps.
        /// </summary>
        private void showAdEnd()
        {
            Singleton<UIModel>.Instance.UIBlockRaycastShow = true;

            // Spends the one stamina point that NextLevelEvent checked for.
            Model.SetTiLi(-1);
            ManagerMediator.UIDynamicEffectManager.Open(UIDynamicEffectName.ConsumeTiLi).Play((viewGameObject) =>
            {
            }, null, IdiomUITitleView.TiLiIcon, NextLevelIcon);

            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                SignalManager.ViewSignalManager.IdiomMainUIRefreshSignal.Dispatch();
                //游戏回到开始状态
                SignalManager.ViewSignalManager.IdiomFillInTheBlankNextLevelSignal.Dispatch();

                if (ConfigManager.AppInfoConfig.IsNextVersion())
                {
                    return;
                }

                // Brings back the banner that InitAfterShow removed.
                if (IdiomSDKManager.canShowBanner && !IdiomSDKManager.canMaskWord)
                {
                    IdiomSDKManager.loadBannerAd();
                }
            }, 1.1f);
        }
        protected override void OnHide()
        {
            base.OnHide();

            Model.CleanNative();
            LogManager.LogInfo("cleanNative called");
            // Stops the coin loop started in PlayYuanBao, which uses the same group name.
            ManagerMediator.TaskQueueManager.StopGroup("PlayYuanBao");
        }
        public void GetWordReward()
        {
            Model.IdiomActivity.IsGetWord = true;

            var tableDianWord = Model.IdiomActivity.GetIdiomDianWordId();

            int index = -1;
            if (tableDianWord != null)
            {
                // Unity's integer Random.Range excludes the upper bound, so the index is always a
                // valid position in Idiom.
                index = UnityEngine.Random.Range(0, tableDianWord.Idiom.Length);
                Model.IdiomActivity.SetIdiomDianGuDictionary(tableDianWord, index);
            }

            // The last parameter is null when there is no word entry, because index then stays at
            // -1.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
            {
                UIName = UIDefine.Name.IdiomGetSomethingSuccess,
                ShowParams = new object[] { 7, 1f, -1, index == -1 ? null : tableDianWord.Idiom[index].ToString() }
            });
        }
        /// <summary>
        /// count is the number of idioms in the finished level.
        /// </summary>
        void ShowRewardYuanBao(int count)
        {
            // Credits item 1 with the amount held in LevelYuanBao on entry, before the field is
            // overwritten below.
            Model.AddItem(1, Model.LevelYuanBao);
            CloseRewardYuanBao.gameObject.SetActiveSilent(true);
            RewardPanel.gameObject.SetActiveSilent(true);
            RewardYuanBao.SetActiveSilent(true);
            RewardSpine.gameObject.SetActiveSilent(false);
            // The shown amount is 4 per idiom, e.g. 3 idioms gives 12, and the field is cleared
            // again right after the text is built.
            Model.LevelYuanBao = 4 * count;
            TableTemplateItem itemTemplate = ManagerMediator.DataManager.GetTableData<TableTemplateItem>(1);
            RewardYuanBaoNums.text = ManagerMediator.TextDict.GetString(TextDictType.HuoDe, Model.LevelYuanBao) + itemTemplate.Name;
            Model.LevelYuanBao = 0;
            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                PlayYuanBao();
            }, 0.5f);
        }

        /// <summary>
        /// Does the same clean-up and tip refresh as the handler attached to the last coin's spine
        /// animation, for a player who closes the reward early.
        /// </summary>
        public void CloseRewardYuanBaoEvent()
        {
            CloseRewardYuanBao.gameObject.SetActiveSilent(false);
            RewardYuanBao.SetActiveSilent(false);
            RefreshTip();
        }

        public void PlayYuanBao()
        {
            const string GroupName = "PlayYuanBao";

            int index = 0;
            // index counts calls from 0; CreatrYuanBao treats index 1 and index 3 specially, so a
            // coin with index 3 is needed for the panel to close on its own.
            ManagerMediator.TaskQueueManager.LoopAction(() =>
            {
                CreatrYuanBao(index++);
            }, () =>
            {
                return 0.2f;
            }, true, GroupName, 4);
        }

        /// <summary>
        /// Loads one coin effect under the reward panel and flies it from just below the static
        /// coin icon to the reward spine.
        /// </summary>
        private void CreatrYuanBao(int index)
        {
            RInstancePrefabLoader.Load(PathUtils.IdiomYuanBaoEffectResourcePath, true, RewardPanel, (isOk, obj) =>
            {
                if (isOk)
                {
                    var yuanbao = (GameObject)obj;
                    yuanbao.transform.localPosition = RewardYuanBaoIcon.localPosition - new Vector3(0, 110, 0);
                    // Sort order drops by one for each later coin: 10 for index 0 down to 7 for
                    // index 3.
                    yuanbao.transform.GetComponent<SetOrderInLayerComponent>().SetOrderInLayer(true, 10 - index);

                    yuanbao.transform.localScale = Vector3.one;
                    yuanbao.SetActiveSilent(true);

                    // The 0.8 s path ends just as the spin and shrink below end, since those start
                    // after 0.1 s and run for 0.7 s.
                    var tweener = yuanbao.transform.DOLocalPath(new Vector3[] { yuanbao.transform.localPosition, RewardSpine.transform.localPosition }, 0.8f, PathType.CatmullRom).OnComplete(() =>
                    {
                        GameObjectHelper.Destroy(yuanbao);
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Gold);
                        RewardSpine.gameObject.SetActiveSilent(true);
                        RewardSpine.Initialize(true);
                        //动画播放完毕才层叠
                        if (index == 3)
                        {
                            RewardSpine.AnimationState.Complete += (TrackEntry entry) =>
                            {
                                RewardPanel.gameObject.SetActiveSilent(false);
                                CloseRewardYuanBao.gameObject.SetActiveSilent(false);
                                RewardYuanBao.SetActiveSilent(false);
                                RefreshTip();
                            };
                        }

                    }).SetEase(Ease.InCubic);

                    ManagerMediator.TaskQueueManager.DelayAction(() =>
                    {
                        yuanbao.transform.DORotate(new Vector3(0, 0, -360f),0.7f, RotateMode.FastBeyond360).SetEase(Ease.InCubic);
                        yuanbao.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.7f);
                    }, 0.1f);

                    // The static icon is hidden once the second coin has been created.
                    if (index == 1)
                    {
                        RewardYuanBaoIcon.gameObject.SetActiveSilent(false);
                    }
                }
            }, false);
        }

        /// <summary>
        /// 显示开通的章节的预览
        /// </summary>
        public class OpenPreviewLevelElementView : UIElementView
        {
            private readonly static SpriteId[] _spriteIds = new SpriteId[] { SpriteId.Image_JieSuan_RenShengJi,
            SpriteId.Image_JieSuan_FangShengJi, SpriteId.Image_JieSuan_XunXian};

            [AutoUIInject("Icon")]
            public Image Icon;
            [AutoUIInject("Level")]
            public Text Level;

            public OpenPreviewLevelElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
            {
            }

            /// <summary>
            /// Passing -1, or an id with no table row, hides this slot.
            /// </summary>
            public void Init(int id)
            {
                if (id == -1)
                {
                    RectTransform.gameObject.SetActiveSilent(false);
                }
                else
                {
                    var tableRow = ManagerMediator.DataManager.GetTableData<TableTemplateRole>(id);

                    RectTransform.gameObject.SetActiveSilent(tableRow != null);

                    if (tableRow != null)
                    {
                        Level.SetText(ManagerMediator.TextDict.GetString(TextDictType.LevelCount, tableRow.FinishLevel));

                        // Sprite chosen by the int value of the row's Type, so that value must be
                        // 0, 1 or 2.
                        Icon.SetSprite(_spriteIds[(int)tableRow.Type], false);
                    }
                }
            }
        }
    }
}
