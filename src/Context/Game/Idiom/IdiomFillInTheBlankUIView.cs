/*
 * Drives the fill-in-the-blank idiom board: it builds the word cells and answer tiles for the
 * current level, tracks the selected cell, checks each horizontal and vertical idiom as it fills,
 * and runs the rewards and level-complete flow. Init builds the board from Model.CurrentIdiomData,
 * reusing or asynchronously loading element views, and then waits until enough views exist. Player
 * actions such as hints, unlocking, restart and debug level jumps change the board and then call
 * CheckIdiom, Refresh or Init. CheckIdiom uses RefreshIdiomState and SetSelected to colour cells,
 * move the selection, fly coin effects and update the combo bar. When SetSelected finds no next
 * cell, it advances the level and opens the success screen after a delay.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.Context.Game.RedPacketActivity;
using com.bribevex.ChannelSDK;
using com.bribevex.nativecode;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Tween = com.bribevex.SDK.Tween;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// Board view for one level; the element views in the two lists are created once and reused
    /// across levels, hidden when a level needs fewer.
    /// </summary>
    public class IdiomFillInTheBlankUIView : IdiomBaseUIView
    {
        #region 成语项配置
        [AutoUIInject("Quit")]
        public EventTriggerListener Quit;

        [AutoUIInject("Panel/ComboProgressBar")]
        public GameObject comboProgressBar;
        [AutoUIInject("Panel/ComboProgressBar/FillImageMask/FillImage")]
        public Tween comboProgressFillTween;
        float comboProgressDuration = 3;

        [AutoUIInject("Panel/ComboProgressBar/NumsText")]
        public Transform comboText;
        [AutoUIInject("Panel/ComboProgressBar/NumsText/BmpFontText")]
        public BmpFontText comboNum;
        Tweener comboTextTween;
        /// <summary>
        /// Number of idioms completed while the combo fill tween was still acting; it restarts at 1
        /// when the tween has stopped.
        /// </summary>
        int comboCounter = 0;
        /// <summary>
        /// Guards the OnStop subscription so the hide-bar listener is added only once, however many
        /// combos occur.
        /// </summary>
        bool comboStopListenerAdded = false;

        #endregion
        #region 右上角项配置
        [AutoUIInject("Panel")]
        public RectTransform Panel;
        [AutoUIInject("Panel/Reset")]
        public EventTriggerListener Reset;
        [AutoUIInject("Panel/Hint")]
        public EventTriggerListener Hint;
        [AutoUIInject("Panel/Deblocking")]
        public EventTriggerListener Deblocking;
        [AutoUIInject("Panel/Deblocking/Buy")]
        public EventTriggerListener DeblockingBuy;

        [AutoUIInject("Panel/RedPacketButtonElementView")]
        public RedPacketButtonElementView RedPacketButtonView;

        [AutoUIInject("Panel/Deblocking/Count/Value")]
        public Text DeblockingCount;
        [AutoUIInject("Panel/Hint/Count/Value")]
        public Text HintCount;
        [AutoUIInject("Panel/Hint/Buy")]
        public GameObject HintBuy;   
        [AutoUIInject("Panel/GotoLevel")]
        public EventTriggerListener GotoLevel;
        [AutoUIInject("Panel/LevelInputField")]
        public InputField LevelInputField;
        [AutoUIInject("Panel/Level")]
        public Text Level;
        #endregion
        #region 其他配置
        [AutoUIInject("Panel/FillInTheBlankParent/FillInTheBlank")]
        public RectTransform FillInTheBlank;
        [AutoUIInject("Panel/Answars")]
        public RectTransform Answars;
        [AutoUIInject("Panel/FillInTheBlankParent/FillInTheBlank/Selected")]
        public RectTransform Selected;
        [AutoUIInject("Panel/BeginnerGuidRectTransform/?", 1, 3)]
        public IdiomBeginnerGuidElementView[] IdiomBeginnerGuidViews;
        [AutoUIInject("Panel/YuanBao")]
        public RectTransform YuanBao;
        [AutoUIInject("Panel/YuanBao/Value")]
        public Text YuanBaoNums;
        [AutoUIInject("Panel/YuanBao/Spine")]
        public Spine.Unity.SkeletonGraphic YuanBaoSpine;
        [AutoUIInject("Panel/IdiomUITitleElementView")]
        public IdiomUITitleElementView IdiomUITitleView;
        #endregion
        #region 红包配置
        [AutoUIInject("Panel/RedPacket")]
        public GameObject RedPacket;
        [AutoUIInject("Panel/RedPacket/Button")]
        public EventTriggerListener RedPacketTiXian;
        [AutoUIInject("Panel/RedPacket/Value")]
        public Text RedPacketMoney;
        public Coroutine redDispatchCountDown;
        private int redTime = -1;
        #endregion

        /// <summary>
        /// Level data currently on the board. Init keeps the board as it is while this is non-null,
        /// so Restart, GotoLevelEvent and the success flow set it to null to force a rebuild.
        /// </summary>
        public IdiomData Data;
        /// <summary>
        /// Index into IdiomWordElementViews of the cell that receives the next answer; set only by
        /// SetSelected.
        /// </summary>
        public int SelectedIndex;
        /// <summary>
        /// 单前选择的成语
        /// </summary>
        public IdiomWordElementView SelectedIdiomWord
        {
            // Out-of-range indexes are logged and give null, so callers such as HintEvent and
            // DeblockingEvent need a valid SelectedIndex first.
            get
            {
                if (SelectedIndex < 0 || SelectedIndex >= IdiomWordElementViews.Count)
                {
                    LogManager.LogError("IdiomWordElementViews don`t index:", SelectedIndex);
                    return null;
                }
                return IdiomWordElementViews[SelectedIndex];
            }
        }
        /// <summary>
        /// Word-cell views, indexed the same way as Data.IdiomWords once Init has finished; may
        /// hold more entries than the level uses.
        /// </summary>
        public List<IdiomWordElementView> IdiomWordElementViews = new List<IdiomWordElementView>();
        /// <summary>
        /// Candidate answer tiles, one per entry of Data.Answers; extra entries stay inactive.
        /// </summary>
        public List<IdiomAnswerElementView> IdiomAnswerElementViews = new List<IdiomAnswerElementView>();
        /// <summary>
        /// Number of PlayYuanBao calls since the last full Init; each call is worth four coins, so
        /// LevelYuanBao becomes _count * 4 as coins land.
        /// </summary>
        private int _count;
        /// <summary>
        /// Set once the level-complete sequence starts, so later SetSelected calls do nothing until
        /// Init clears it.
        /// </summary>
        private bool _isSuccess;
        /// <summary>
        /// 初始化
        /// </summary>
        public IEnumerator Init()
        {
            // The red package timer is restarted on every call, even when the board is kept
            // because Data is already set.
            Model.RestartCheckRedPackageTime();
            _isSuccess = false;
            // Re-entry with existing Data only shows the selection frame again, leaving cells,
            // tiles and counters as they are.
            if (Data != null)
            {
                Selected.gameObject.SetActiveSilent(true);
                yield break;
            }
            Data = Model.CurrentIdiomData;
            if (Data == null) yield break;
            // Coin count for the new level starts at zero here; the coin label is shown only if
            // the model already holds level coins.
            _count = 0;
            YuanBaoNums.gameObject.SetActiveSilent(Model.LevelYuanBao > 0);
            Level.text = ManagerMediator.TextDict.GetString(TextDictType.LevelCount, Model.Level);
            FillInTheBlank.localScale = Data.Scale;
            FillInTheBlank.anchoredPosition = Data.Postion;
            for (int i = 0; i < Data.IdiomWords.Count; i++)
            {
                IdiomWord word = Data.IdiomWords[i];
                int i1 = i;
                // Views missing from the pool are loaded asynchronously. The callback appends the
                // view and then initialises it with the captured index i1 and word, so it does not
                // read the loop variable after the loop has moved on.
                if (i >= IdiomWordElementViews.Count)
                {
                    RInstancePrefabLoader.Load(PathUtils.IdiomWordElementViewResourcePath, true, FillInTheBlank.transform, (ok, go) =>
                    {
                        if (!ok)
                        {
                            return;
                        }
                        var elementView = ((GameObject)go).TouchAutoInjectUI<IdiomWordElementView>();
                        IdiomWordElementViews.Add(elementView);
                        Singleton<IdiomModel>.Instance.SetIdiomWordPosition(elementView.RectTransform, word.Index);
                        elementView.Init(this, i1, Data, word);
                    });
                }
                else
                {
                    Singleton<IdiomModel>.Instance.SetIdiomWordPosition(IdiomWordElementViews[i].RectTransform, word.Index);
                    IdiomWordElementViews[i].Init(this, i1, Data, word);
                    IdiomWordElementViews[i].gameObject.SetActiveSilent(true);
                }
            }
            // Pooled cells beyond this level's word count are hidden rather than destroyed.
            if (IdiomWordElementViews.Count > Data.IdiomWords.Count)
            {
                for (int i = Data.IdiomWords.Count; i < IdiomWordElementViews.Count; i++)
                {
                    IdiomWordElementViews[i].gameObject.SetActiveSilent(false);
                }
            }
            for (int i = 0; i < Data.Answers.Count; i++)
            {
                // Data.Answers holds indexes into Data.IdiomWords; each tile shows the word at
                // that index and is placed by its own position i1 in the answer area.
                IdiomWord word = Data.IdiomWords[Data.Answers[i]];
                int i1 = i;
                if (i >= IdiomAnswerElementViews.Count)
                {
                    RInstancePrefabLoader.Load(PathUtils.IdiomAnswerElementViewResourcePath, true, Answars.transform, (ok, go) =>
                    {
                        if (!ok)
                        {
                            return;
                        }
                        var elementView = ((GameObject)go).TouchAutoInjectUI<IdiomAnswerElementView>();
                        IdiomAnswerElementViews.Add(elementView);
                        elementView.Init(this, Data, word);
                        Singleton<IdiomModel>.Instance.SetIdiomWordPosition(elementView.RectTransform, i1, true);
                    });
                }
                else
                {
                    IdiomAnswerElementViews[i].Init(this, Data, word);
                    Singleton<IdiomModel>.Instance.SetIdiomWordPosition(IdiomAnswerElementViews[i].RectTransform, i1, true);
                    IdiomAnswerElementViews[i].gameObject.SetActiveSilent(true);
                }
            }
            LogManager.LogWarning("canShowBanner:" + IdiomSDKManager.canShowBanner.ToString() + ", canMaskWord:" + IdiomSDKManager.canMaskWord.ToString() + ", Count:" + Data.Answers.Count);
            // The banner loads here only when both SDK flags are set and there are at most 14
            // answers; InitAfterShow covers the case where canMaskWord is false.
            if (IdiomSDKManager.canShowBanner && IdiomSDKManager.canMaskWord && Data.Answers.Count <= 14)
            {
                LogManager.LogWarning("Banner 可以显示");
                LoadBanner();
            }
            if (IdiomAnswerElementViews.Count > Data.Answers.Count)
            {
                for (int i = Data.Answers.Count; i < IdiomAnswerElementViews.Count; i++)
                {
                    IdiomAnswerElementViews[i].gameObject.SetActiveSilent(false);
                }
            }
            //通过强制检查是否刷新了全部了答题候选区，
            //后续是否有空指针
            yield return new WaitUntil(() => IdiomWordElementViews.Count >= Data.IdiomWords.Count && IdiomAnswerElementViews.Count >= Data.Answers.Count);
            // Passing null asks the model for the next answer cell anywhere on the board, which
            // becomes the first selection.
            SetSelected(null);
            // The first-level guide is shown once per saved record. The flag is set and saved
            // before the guide can be shown again, and the guide is placed at the first answer
            // tile.
            if (Data.Level == 1 && !UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.BeginnerGuidFirstLevel)
            {
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.BeginnerGuidFirstLevel = true;
                SetBeginnerGuid(0, true, IdiomAnswerElementViews[0].transform.position);
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
            }
            // Called at the end of each full build, after the board is ready.
            Singleton<IdiomModel>.Instance.CheckRandomReward(transform, RandomRewardTransLocation.GameView);
        }
        /// <summary>
        /// 下一关
        /// </summary>
        public void NextLevel()
        {
            // The level text is refreshed and Init restarted only when the model's CurrentLevel
            // callback runs; Init still returns early if Data has not been cleared.
            Model.CurrentLevel(() =>
            {
                Level.text = ManagerMediator.TextDict.GetString(TextDictType.LevelCount, Model.Level);
                ContextEntranceUtils.StaticStartCoroutine(Init());
            });
        }
        /// <summary>
        /// gm 前往某个关卡
        /// </summary>
        public void GotoLevelEvent()
        {
            // Debug-only jump; the button and input field are visible only when IsDebug is true,
            // as set in InitAfterShow.
            if (string.IsNullOrEmpty(LevelInputField.text))
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请输入关卡等级！！！");
                return;
            }
            int value = StringUtils.ToInt(LevelInputField.text);
            // Values of zero or below are rejected with a prompt and leave the current level
            // unchanged.
            if (value <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(string.Format("请输入有效关卡，> 0"));
                return;
            }
            // The level is saved before the data loads; the callback clears Data so Init rebuilds
            // the whole board for the new level.
            Model.Level = value;
            Model.SaveData();
            Model.SetIdiomDataByLevel(Model.Level, () =>
             {
                 Level.text = ManagerMediator.TextDict.GetString(TextDictType.LevelCount, Model.Level);
                 Data = null;
                 ContextEntranceUtils.StaticStartCoroutine(Init());
             });
        }
        /// <summary>
        /// 重新开始
        /// </summary>
        public void Restart()
        {
            // The board is rebuilt only if the player confirms the message box; clearing Data
            // makes Init rebuild instead of taking its early return.
            Singleton<UISignalManager>.Instance.OpenMessageBoxSignal.Dispatch(new com.bribevex.Context.UI.OpenMessageBoxCommand.CommandParam(MessageBoxDictType.MessageBox3, () =>
            {
                Data = null;
                ContextEntranceUtils.StaticStartCoroutine(Init());
            }, content: ManagerMediator.TextDict.GetString(TextDictType.RestartCurrentLevel)));
        }
        /// <summary>
        /// 提示
        /// </summary>
        public void HintEvent()
        {
            // With no hints left, the buy UI opens with parameter 1 unless IsNextVersion is true,
            // which lets hints be used without a count.
            if (Model.HintCount <= 0 && !ConfigManager.AppInfoConfig.IsNextVersion())
            {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
                {
                    UIName = UIDefine.Name.IdiomBuy,
                    ShowParams = new object[] { 1 }
                });
                return;
            }
            // Hints are refused on a barrier cell unless that word ignores barriers;
            // DeblockingEvent is the path for those cells.
            if (Data.IsBarrier(SelectedIndex) && !SelectedIdiomWord.IdiomWord.IsIgnoreBarrier)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.IdiomDontUseHint));
                return;
            }
            ManagerMediator.AudioManager.PlayAudio(AudioId.Hint);
            bool isAnswer = false;
            // First choice: the first unused tile whose word matches the selected cell. It is
            // marked as hinted and answered, and the search stops there.
            for (int i = 0; i < IdiomAnswerElementViews.Count; i++)
            {
                if (!IdiomAnswerElementViews[i].IdiomWord.IsUsed && IdiomAnswerElementViews[i].IdiomWord.Word.Equals(SelectedIdiomWord.IdiomWord.Word))
                {
                    IdiomAnswerElementViews[i].IdiomWord.Hint();
                    IdiomAnswerElementViews[i].SetAnswer(true);
                    isAnswer = true;
                    break;
                }
            }
            // Fallback when every matching tile is already used: find an unfinished cell holding a
            // tile with the wanted word, take that tile back with CancelSign(false), and place it
            // in the selected cell.
            if (!isAnswer)
            {
                IdiomAnswerElementView answerView = null;
                for (int i = 0; i < IdiomWordElementViews.Count; i++)
                {
                    if (!IdiomWordElementViews[i].IdiomWord.IsDone && IdiomWordElementViews[i].IdiomWord.IsSignWord && IdiomWordElementViews[i].IdiomWord.SignWord.Equals(SelectedIdiomWord.IdiomWord.Word)
                        && IdiomWordElementViews[i].IdiomAnswerView != null)
                    {
                        answerView = IdiomWordElementViews[i].IdiomAnswerView;
                        IdiomWordElementViews[i].CancelSign(false);
                        break;
                    }
                }
                if (answerView != null)
                {
                    answerView.IdiomWord.Hint();
                    SelectedIdiomWord.SetAnswer(answerView, true);
                }
                // CheckIdiom runs in this branch even if no tile was found, so the selection and
                // idiom states are re-evaluated either way.
                CheckIdiom(SelectedIndex);
            }
            // The item is taken and the counters refreshed after either branch; under the
            // NewRedCoin strategy the use is also reported.
            Model.AddItem(5, -1);
            if (Model.redPacketStrategy == RedPacketStrategy.NewRedCoin) NewerRedCoinMessage.Instance.SendUseBomb();
            Refresh();
        }
        /// <summary>
        /// 说明
        /// </summary>
        public void ExplainEvent()
        {
        }
        /// <summary>
        /// 解锁
        /// </summary>
        public void DeblockingEvent()
        {
            // Unlocking needs a stored count or IsNextVersion; without either, the buy UI opens
            // with parameter 2.
            if (Model.DeblockingCount > 0 || ConfigManager.AppInfoConfig.IsNextVersion())
            {
                // Only a barrier cell without IsIgnoreBarrier can be unlocked; any other cell
                // shows a prompt and consumes nothing.
                if (!Data.IsBarrier(SelectedIndex) || SelectedIdiomWord.IdiomWord.IsIgnoreBarrier)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.DontDeblockingCell));
                    return;
                }
                // The count is spent and the UI refreshed before the barrier is cleared;
                // CheckIdiom then re-evaluates the idioms through this cell.
                Model.AddItem(3, -1);
                if (Model.redPacketStrategy == RedPacketStrategy.NewRedCoin) NewerRedCoinMessage.Instance.SendUseBomb();
                Refresh();
                SelectedIdiomWord.ClearBarrier();
                CheckIdiom(SelectedIndex);
                ManagerMediator.AudioManager.PlayAudio(AudioId.Hint);
                return;
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
            {
                UIName = UIDefine.Name.IdiomBuy,
                ShowParams = new object[] { 2 }
            });
        }
        /// <summary>
        /// 更新标题特效
        /// </summary>
        public void RefreshTitle()
        {
            // Passes this view's ToString() result to the title element.
            IdiomUITitleView.Refresh(ToString());
        }
        public void HongBaoPaiSongEvent()
        {
            // The server time is synced before reading the dispatch state. Waiting and Ended both
            // open the main screen, Opening opens the detail screen, and any other state opens
            // nothing.
            SystemTimeManager.SyncServerTime(delegate
            {
                switch (Singleton<RedPacketActivityModel>.Instance.redDispatchData.state)
                {
                    case RedDispatchState.Waiting:
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
                        {
                            UIName = UIDefine.Name.CashDeliveryMain
                        });
                        break;
                    case RedDispatchState.Opening:
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
                        {
                            UIName = UIDefine.Name.CashDeliveryDetail
                        });
                        break;
                    case RedDispatchState.Ended:
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
                        {
                            UIName = UIDefine.Name.CashDeliveryMain
                        });
                        break;
                }
            });

        }
        protected override void OnHide()
        {
            // Pairs with RestartCheckRedPackageTime in Init, so the red package check runs only
            // while the view is shown.
            Singleton<IdiomModel>.Instance.StopCheckRedPackage();
        }
        public void SetRedPacketMoney(float money)
        {
            // The amount is formatted through the text dictionary's Yuan entry.
            RedPacketMoney.text = ManagerMediator.TextDict.GetString(TextDictType.Yuan, money);
        }
        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
            // In the next-version mode, every count badge and buy button is hidden and nothing
            // else is updated.
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
                DeblockingBuy.gameObject.SetActiveSilent(false);
                DeblockingCount.transform.parent.gameObject.SetActiveSilent(false);
                HintCount.transform.parent.gameObject.SetActiveSilent(false);
                HintBuy.gameObject.SetActiveSilent(false);
                return;
            }
            // Each item shows either its count badge or its buy button, never both. For example,
            // with zero unlocks left, only DeblockingBuy is visible.
            var dOwn = Model.DeblockingCount > 0;
            DeblockingBuy.gameObject.SetActiveSilent(!dOwn);
            DeblockingCount.transform.parent.gameObject.SetActiveSilent(dOwn);
            if (dOwn) DeblockingCount.SetText(Model.DeblockingCount.ToString());
            var hOwn = Model.HintCount > 0 || ConfigManager.AppInfoConfig.IsNextVersion();
            HintCount.transform.parent.gameObject.SetActiveSilent(hOwn);
            HintBuy.gameObject.SetActiveSilent(!hOwn);
            if (hOwn) HintCount.SetText(Model.HintCount.ToString());
        }
        /// <summary>
        /// 设置提示框状态
        /// </summary>
        /// <param name="index">设置的下标</param>
        /// <param name="isShow">是否显示</param>
        /// <param name="postion">显示的位置</param>
        public void SetBeginnerGuid(int index, bool isShow = false, Vector2 postion = default)
        {
            // Only the guide at index, when isShow is true, is shown; every other guide is hidden.
            // InitAfterShow passes -1 to hide all of them, and only index 0 gets true as Show's
            // second argument.
            Model.IsOpenBeginner = isShow;
            for (int i = 0; i < IdiomBeginnerGuidViews.Length; i++)
            {
                if (i == index && isShow)
                {
                    IdiomBeginnerGuidViews[i].Show(postion, index == 0);
                }
                else
                {
                    IdiomBeginnerGuidViews[i].Hide();
                }
            }
        }
        /// <summary>
        /// 设置选中框
        /// </summary>
        /// <param name="indexs">成语的索引</param>
        public void SetSelected(List<int> indexs)
        {
            // The model picks the next cell, preferring the given idiom's cells when indexs is
            // non-null; -1 means no cell is left to fill.
            if (_isSuccess) return;
            int index = Model.GetNextAnswerIndex(indexs);
            if (index == -1)
            {
                //如果选中框为空则表示当前关卡已经完成
                //播放过关特效，然后打开过关弹框
                Model.StopCheckRedPackage();
                // Once _isSuccess is set, this branch cannot run again for the same level.
                _isSuccess = true;
                string groupName = ManagerMediator.GuidGenerator.GenerateGUID(ObjectType.GroupId).ToString();
                List<List<int>> indexsList = Model.GetSortIndexsLeftUpToRightDown();
                // After 0.2 s, the cell groups are lit in order from top-left to bottom-right, one
                // group per loop step with a 0.03 step value, for indexsList.Count steps.
                ManagerMediator.TaskQueueManager.DelayAction(() =>
                {
                    int i = 0;
                    ManagerMediator.TaskQueueManager.LoopAction(() =>
                    {
                        for (int j = 0; j < indexsList[i].Count; j++)
                        {
                            IdiomWordElementViews[indexsList[i][j]].SetWord(IdiomWordState.Answer);
                        }
                        i++;
                    }, () =>
                    {
                        return 0.03f;
                    }, true, groupName, indexsList.Count);
                }, 0.2f);
                // The model moves to the next level right away, while the success screen opens
                // only later in endAction.
                Model.CurrentLevelIsUsedReadyRedPacket = false;
                Model.CurrentLevelRedPacketCount = 0;
                Model.Level += 1;
                AllSDKManager.DataReport("level", Model.Level.ToString());
                if (Model.redPacketStrategy == RedPacketStrategy.NewRedCoin) NewerRedCoinMessage.Instance.SendLevelUp();
                Model.CurrentLevel();
                ManagerMediator.TaskQueueManager.DelayAction(() =>
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.PassLevel);
                }, 0.1f);
                Model.LastLevelIsPass = true;
                Selected.gameObject.SetActiveSilent(false);
                // Raycasts stay blocked from here until endAction opens the success screen, so the
                // board cannot be touched during the reveal.
                Singleton<UIModel>.Instance.UIBlockRaycastShow = true;
                System.Action endAction = delegate
                {
                    Singleton<UIModel>.Instance.IsShowWaitServerResponse = true;
                    // The success screen receives Data before it is cleared to null, so the order
                    // of these two steps matters; the null also makes the next Init rebuild.
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam()
                    {
                        UIName = UIDefine.Name.IdiomFillInTheBlankSuccess,
                        ShowParams = new object[] { Data, true }

                    });
                    Data = null;
                    Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
                };
                // After 2.5 s, if red cash is available, the red packet handler runs and endAction
                // is deferred to its close callback; otherwise endAction runs at once.
                ManagerMediator.TaskQueueManager.DelayAction(() =>
                {
                    if (!Model.IsNotShowRed() && RedPacketManager.Instance != null && RedPacketManager.Instance.isHaveRedCash)
                    {
                        RedPacketManager.Instance.GetADHandler(true);
                        RedPacketManager.Instance.CloseRedEnvelopeAction = endAction;
                    }
                    else
                    {
                        endAction.Invoke();
                    }
                }, 2.5f);
                return;
            }
            // A cell that is still unfilled is highlighted as the new target.
            SelectedIndex = index;
            SelectedIdiomWord.SetSelected();
        }
        /// <summary>
        /// 验证这个成语是否成功
        /// </summary>
        /// <param name="index">成语索引</param>
        public bool CheckIdiom(int index)
        {
            // Each list holds the cells of the idiom through index in one direction, or is null if
            // no such idiom exists. Defaults of true make a missing direction count as done and
            // right, so it never blocks the other direction.
            List<int> indexs_h = Model.GetIdiomIndexs(index, true);
            List<int> indexs_v = Model.GetIdiomIndexs(index, false);
            bool isDone_h = true, isRight_h = true, isDone_v = true, isRight_v = true;
            if (indexs_h != null)
            {
                IdiomState state = RefreshIdiomState(indexs_h, true);
                isDone_h = state.IsDone;
                isRight_h = state.IsRight;
            }
            if (indexs_v != null)
            {
                IdiomState state = RefreshIdiomState(indexs_v, false);
                isDone_v = state.IsDone;
                isRight_v = state.IsRight;
            }
            // A completed but wrong idiom in either direction returns false without moving the
            // selection, so the player stays on the error.
            if ((indexs_h != null && isDone_h && !isRight_h) || (indexs_v != null && isDone_v && !isRight_v))
            {
                return false;
            }
            // Selection prefers the horizontal idiom while it is unfinished or right, then the
            // vertical one, and otherwise falls back to the next cell anywhere.
            if (indexs_h != null && (!isDone_h || isRight_h))
            {
                SetSelected(indexs_h);
            }
            else if (indexs_v != null && (!isDone_v || isRight_v))
            {
                SetSelected(indexs_v);
            }
            else
            {
                SetSelected(null);
            }
            // Rewards one coin flight and one combo per right direction. For example, filling the
            // crossing cell of two right idioms gives totalYuanbao 2: two PlayYuanBao calls, two
            // SetCombo calls and TotalRightIdiomCount raised by 2.
            if ((indexs_v != null && isRight_v) || (indexs_h != null && isRight_h))
            {
                int totalYuanbao = 0;
                bool constIsRight_v = indexs_v != null && isRight_v;
                bool constIsRight_h = indexs_h != null && isRight_h;
                totalYuanbao += constIsRight_v ? 1 : 0;
                totalYuanbao += constIsRight_h ? 1 : 0;
                Model.TotalRightIdiomCount += totalYuanbao;
                if (constIsRight_v)
                {
                    // The coins start from the cell at entry 3 of the idiom's list, which
                    // RefreshIdiomState sorts in place once the idiom is done.
                    PlayYuanBao(IdiomWordElementViews[indexs_v[3]].transform);
                }
                if (constIsRight_h)
                {
                    PlayYuanBao(IdiomWordElementViews[indexs_h[3]].transform);
                }
                for (var i = totalYuanbao; i != 0; i--)
                {
                    SetCombo();
                }
                // Called only when at least one idiom became right; the method then returns true.
                Model.CheckRedPackage();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 刷新成语状态
        /// </summary>
        /// <param name="indexs">成语对应索引列表</param>
        /// <param name="isHorizontal">是否是横向成语</param>
        public IdiomState RefreshIdiomState(List<int> indexs, bool isHorizontal, bool isClearBarrier = false)
        {
            // The model decides whether the idiom is fully filled (IsDone) and correct (IsRight).
            IdiomState idiomState = Model.GetIdiomState(indexs);
            if (idiomState.IsRight)
            {
                // A right idiom clears the barriers of cells the model links to it in the opposite
                // direction, and each cleared cell is checked again. This can recurse through
                // CheckIdiom and complete further idioms.
                List<int> clearBarrierIndexs = Model.GetClearBarrierIndexs(indexs, !isHorizontal);
                for (var i = 0; i < clearBarrierIndexs.Count; i++)
                {
                    IdiomWordElementViews[clearBarrierIndexs[i]].ClearBarrier();
                    CheckIdiom(clearBarrierIndexs[i]);
                }
            }
            // A finished idiom marks each cell: Done() when right; when wrong, answer cells turn
            // to the Error state with the error sound.
            if (idiomState.IsDone)
            {
                for (int i = 0; i < indexs.Count; i++)
                {
                    if (idiomState.IsRight || Data.IsAnswer(indexs[i]))
                    {
                        if (idiomState.IsRight)
                        {
                            IdiomWordElementViews[indexs[i]].IdiomWord.Done();
                        }
                        else if (Data.IsAnswer(indexs[i]))
                        {
                            ManagerMediator.AudioManager.PlayAudio(AudioId.Error);
                            IdiomWordElementViews[indexs[i]].SetWord(IdiomWordState.Error);
                        }
                        else
                        {
                            IdiomWordElementViews[indexs[i]].SetWord(IdiomWordState.Exist);
                        }
                    }
                }
                string groupName = ManagerMediator.GuidGenerator.GenerateGUID(ObjectType.GroupId).ToString();
                int index = 0;
                // Sorting changes the caller's list in place, so CheckIdiom's later SetSelected
                // call and its entry-3 read see the cells in ascending index order.
                indexs.Sort();
                if (idiomState.IsRight)
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Right);
                    // Right idioms light their cells one by one in sorted order, using a 0.08 step
                    // value and running for indexs.Count steps.
                    ManagerMediator.TaskQueueManager.LoopAction(() =>
                    {
                        if (idiomState.IsRight || Data.IsAnswer(indexs[index]))
                        {
                            IdiomWordState state;
                            if (idiomState.IsRight)
                            {
                                state = IdiomWordState.Answer;
                            }
                            else if (Data.IsAnswer(indexs[index]))
                            {
                                state = IdiomWordState.Error;
                                ManagerMediator.AudioManager.PlayAudio(AudioId.Error);
                            }
                            else
                            {
                                state = IdiomWordState.Exist;
                            }
                            IdiomWordElementViews[indexs[index]].SetWord(state);
                        }
                        index++;
                    }, () =>
                    {
                        return 0.08f;
                    }, true, groupName, indexs.Count);
                }
            }
            // CheckIdiom uses IsDone and IsRight from this state to choose the selection and
            // rewards.
            return idiomState;
        }
        /// <summary>
        /// Each call counts as one rewarded idiom and launches four coins under the shared group
        /// name "PlayYuanBao", with a 0.2 step value; i gives each coin its index from 0 to 3.
        /// </summary>
        public void PlayYuanBao(Transform world)
        {
            int i = 0;
            string groupName = "PlayYuanBao";
            _count++;
            ManagerMediator.TaskQueueManager.LoopAction(() =>
            {
                CreatrYuanBao(world, i);
                i++;
            }, () =>
            {
                return 0.2f;
            }, true, groupName, 4);
        }
        /// <summary>
        /// Seconds for each coin's flight and spin; the grow step in CreatrYuanBao starts at 0.8 s
        /// and lasts 0.2 s, so it ends together with them.
        /// </summary>
        private const float duration = 1;
        /// <summary>
        /// Coins load asynchronously under Panel, start at the source cell's position converted
        /// into Panel space plus (37, -37), and use sort order 10 - index, from 10 for the first
        /// coin down to 7 for the last.
        /// </summary>
        private void CreatrYuanBao(Transform world, int index)
        {
            RInstancePrefabLoader.Load(PathUtils.IdiomYuanBaoEffectResourcePath, true, Panel, (isOk, obj) =>
            {
                if (isOk)
                {
                    GameObject yuanbao = (GameObject)obj;
                    yuanbao.transform.localPosition = Panel.InverseTransformPoint(world.position) + new Vector3(37, -37, 0);
                    yuanbao.transform.localScale = new Vector3(0.28f, 0.28f, 0.28f);
                    yuanbao.SetActiveSilent(true);
                    yuanbao.transform.GetComponent<SetOrderInLayerComponent>().SetOrderInLayer(true, 10 - index);
                    Vector3[] path = new Vector3[3];
                    path[0] = yuanbao.transform.localPosition;
                    path[2] = YuanBao.localPosition;
                    // The middle control point is 100 units left of and 150 above the start, so
                    // the Catmull-Rom path arcs up before reaching the YuanBao counter.
                    path[1] = new Vector3(path[0].x - 100, path[0].y + 150, 0);// 新建曲线轨迹
                    yuanbao.transform.DOLocalPath(path, duration, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(() =>
                    {
                        // Each landed coin sets LevelYuanBao to _count * 4 rather than adding to
                        // it. For example, after a second rewarded idiom in a level, every coin of
                        // that flight sets the value to 8.
                        yuanbao.Destroy();
                        YuanBaoNums.gameObject.SetActiveSilent(true);
                        Model.LevelYuanBao = _count * 4;
                        // The last coin (index 3) turns the spine object off before it is turned
                        // back on and re-initialised below.
                        if (index == 3)
                        {
                            YuanBaoSpine.gameObject.SetActiveSilent(false);
                        }
                        YuanBaoNums.text = Model.LevelYuanBao.ToString();
                        YuanBaoSpine.gameObject.SetActiveSilent(true);
                        YuanBaoSpine.Initialize(true);
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Gold);
                    })
                    .SetEase(Ease.InCubic);//修改动画曲线
                    yuanbao.transform.DORotate(new Vector3(0, 0, -360), duration, RotateMode.FastBeyond360).SetEase(Ease.InCubic); //旋转动画
                    ManagerMediator.TaskQueueManager.DelayAction(() =>
                    {
                        yuanbao.transform.DOScale(new Vector3(0.45f, 0.45f, 0.45f), 0.2f);
                    }, 0.8f);
                }
            });
        }
        /// <summary>
        /// Waits 3 s, then calls showBannerAdRect if readyBannerAd returns false.
        /// </summary>
        IEnumerator DelayCall()
        {
            yield return new WaitForSeconds(3f);
            if (!IdiomSDKManager.readyBannerAd())
            {
                IdiomSDKManager.showBannerAdRect();
            }
        }
        override protected void InitAfterShow()
        {
            // Runs on every show: it resets the red packet UI, item counters, selection frame and
            // guides, then rebuilds the board once the model's CurrentLevel callback runs.
            base.InitAfterShow();
            RedPacketButtonView.Init();
            if (RedPacketManager.Instance != null)
            {
                SetRedPacketMoney(RedPacketManager.Instance.playerMoney);
            }
            YuanBaoSpine.gameObject.SetActiveSilent(false);
            Refresh();
            RedPacketButtonView.Refresh(new RedPacketButtonParameter
            {
                IsCanPlayRedPacketAnimation = false,
                IsRefreshButton = true
            });
            Selected.gameObject.SetActiveSilent(false);
            SetBeginnerGuid(-1, false, Vector2.zero);
            Model.CurrentLevel(() =>
            {
                ContextEntranceUtils.StaticStartCoroutine(Init());
            });
            // The debug level jump controls are visible only when IsDebug is true.
            GotoLevel.gameObject.SetActiveSilent(NativeCodeGlobalInterface.IsDebug());
            LevelInputField.gameObject.SetActiveSilent(NativeCodeGlobalInterface.IsDebug());
            LogManager.LogWarning("canMaskWord:" + IdiomSDKManager.canMaskWord.ToString());
            // When canMaskWord is false, the banner loads on show; otherwise the check in Init
            // decides.
            if (!IdiomSDKManager.canMaskWord)
            {
                LogManager.LogWarning("Banner 可以显示");
                LoadBanner();
            }
            RefreshTitle();
            // The red packet panel is hidden whenever IsNotShowRed is true.
            RedPacket.SetActiveSilent(!Model.IsNotShowRed());
        }
        /// <summary>
        /// 加载Banner
        /// </summary>
        private void LoadBanner()
        {
            // No banner is requested in the next-version mode.
            if (ConfigManager.AppInfoConfig.IsNextVersion()) return;
            IdiomSDKManager.loadBannerAd();
        }
        public void SetCombo()
        {
            // The combo count grows only while the previous fill tween is still acting; otherwise
            // this completion starts a new combo at 1.
            if (comboProgressFillTween.TweenData.IsActing)
            {
                comboCounter++;
            }
            else
            {
                comboCounter = 1;
            }
            comboProgressBar.SetActiveSilent(true);

            // The running fill is stopped and the image's x position is reset to 0 before the
            // tween restarts, so each completion refills the full bar; the bar is hidden again by
            // the OnStop listener.
            comboProgressFillTween.KillActing();
            comboProgressFillTween.transform.localPosition = new Vector3(0, comboProgressFillTween.transform.localPosition.y, comboProgressFillTween.transform.localPosition.z);
            comboProgressFillTween.PerformActing();
            if (!comboStopListenerAdded)
            {
                comboStopListenerAdded = true;
                comboProgressFillTween.OnStop.AddListener(() =>
                {
                    comboProgressBar.SetActiveSilent(false);
                });
            }
            HandleComboEffect();
        }
        private void HandleComboEffect()
        {
            // A pop still playing is killed and the scale is reset to 1, so the new pop always
            // starts from normal size.
            if (comboTextTween != null && comboTextTween.IsPlaying())
            {
                comboTextTween.Kill();
                comboText.localScale = Vector3.one;
            }
            comboNum.bmpText = comboCounter.ToString();
            // Scales the text to 2 over 0.5 s, then back to 1 over 0.5 s. The field is reassigned
            // to the shrink tween so the next combo can kill whichever step is running.
            comboTextTween = comboText.DOScale(2f, 0.5f).OnComplete(() =>
            {
                comboTextTween = comboText.DOScale(1f, 0.5f);
            });
        }
    }
}
