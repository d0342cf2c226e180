/*
 * Base class for one UI screen: it shows and hides the screen, re-sorts pop-up canvases, runs the
 * tween groups and manages an optional 3D actor drawn into a RawImage. StartView is marked as a
 * post-construct hook; it builds the tween groups, sets the started flag and runs the
 * InitAfterShow and AfterInitAfterShow hooks. After that flag is set, each Show runs those hooks
 * again. Show and Hide both work on the shared UIModel singleton: its active-view list, cached
 * canvases, 3D cameras and view cache. Auto-close and delayed hiding are both queued under the
 * same "<UIName>DelayClose" task group, so starting either one cancels whatever the other had
 * pending. Hide puts the view in UIModel's cache at once, and DestroyUI later releases its loaders
 * and destroys its canvas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Game;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class UIView : UIViewBase, IAutoInjectUI
    {
        /// <summary>
        /// Canvas this view is parented under. The Canvas setter reparents the view, and DestroyUI
        /// destroys this canvas's GameObject, which also destroys the view as its child.
        /// </summary>
        private Canvas _canvas;

        /// <summary>
        /// Filled the first time Show plays tweens and reused after that. The search includes
        /// inactive children, so tweens that are disabled when first found stay in the cached set.
        /// </summary>
        [NonSerialized]
        private UIShowTween[] _uiShowTweens;

        /// <summary>
        /// Filled lazily by Hide. Only the first entry's TotalTime sets how long the delayed
        /// deactivation waits.
        /// </summary>
        [NonSerialized]
        private UIHideTween[] _uiHideTweens;

        /// <summary>
        /// 特效分组
        /// 默认使用
        /// </summary>
        [NonSerialized]
        public List<UIActorGroupList> UIActorGroups;

        /// <summary>
        /// Set by StartView. Show runs the init hooks only once this is true.
        /// </summary>
        private bool _isViewStartedEver;


        /// <summary>
        /// UI做滑动退出的，需要让action停下来
        /// </summary>
        protected IActorController ActorController;

        /// <summary>
        /// Its UIResourceLoader is released in DestroyUI, and the whole state is stored in the
        /// cache entry that RecycleUIView creates.
        /// </summary>
        public UILoadState UILoadState { get; set; }

        /// <summary>
        /// Supplies CacheType, ExtraCacheTime, AutoHideTime and the open Type that Show, Hide,
        /// RecycleUIView and RefreshSortingLayerType read.
        /// </summary>
        public UIConfig.UIData UIData { get; set; }

        public UIDefine.Name UIName { get; set; }

        public bool IsActive { get; set; }

        private com.bribevex.SDK.RInstancePrefabLoader _currencyTiaoLoader;

        public SortingLayerType SortingLayerType { get; set; }

        public Transform Transform => transform;

        public Canvas Canvas
        {
            get { return _canvas; }
            set
            {
                _canvas = value;
                // Dereferences the value, so assigning null throws before the view can be
                // reparented.
                transform.SetParentSilent(_canvas.transform);
            }
        }

        public bool IsBlocksRaycasts
        {
            // The CanvasGroup's blocksRaycasts flag decides whether this view takes pointer input.
            // Hide clears it first, so clicks are ignored while the hide tween plays.
            get { return gameObject.TouchComponent<CanvasGroup>().blocksRaycasts; }
            set { gameObject.TouchComponent<CanvasGroup>().blocksRaycasts = value; }
        }

        public bool IsVisible
        {
            // Write-only. It changes only alpha, so a view set invisible stays active and still
            // blocks raycasts unless IsBlocksRaycasts is cleared too.
            set { gameObject.TouchComponent<CanvasGroup>().alpha = value ? 1f : 0f; }
        }

        private RectTransform _rectTransform;

        /// <summary>
        /// Fetched once and cached on first access.
        /// </summary>
        public RectTransform RectTransform => _rectTransform ?? (_rectTransform = GetComponent<RectTransform>());

        /// <summary>
        /// 在ShowUI之前会自动更新
        /// </summary>
        public ShowParam ShowParams { get; private set; }

        //是否是从回退打开的界面
        public bool IsBackOpen { get; private set; }

        /// <summary>
        /// Returns false only for the listed screens and true for every other name.
        /// </summary>
        public static bool CanBackOpenTo(UIDefine.Name uiName)
        {
            switch (uiName)
            {
                case UIDefine.Name.IdiomFillInTheBlankSuccess:
                case UIDefine.Name.IdiomGetTiShi:
                //广告、奖励UI不可回退，简单过掉界面。。。
                case UIDefine.Name.RewardPlayAdvert:
                case UIDefine.Name.RewardBox:
                case UIDefine.Name.RewardInvite:
                case UIDefine.Name.RewardLookAdvert:
                case UIDefine.Name.RewardElimContinue:
                case UIDefine.Name.RewardElimFormCheckin:
                case UIDefine.Name.RewardElimFormInvite:
                    return false;
            }

            return true;
        }

        public ShowParam StateKeepParam
        {
            // Looked up in UIModel by UIName on each read, so it reflects whatever UIModel holds
            // at that moment.
            get { return Singleton<UIModel>.Instance.GetStateKeepParam(UIName); }
        }

        public IUIDynamicEffectController BeginnerGuideView { get; set; }

        /// <summary>
        /// Fired from OnClick with the clicked object's EventTriggerListener.
        /// </summary>
        public readonly ClickSignal OnClickSignal = new ClickSignal();

        /// <summary>
        /// InitAfterShow clears it and subscribes UpdateView, and Hide clears it again, so
        /// UpdateView is subscribed once per showing.
        /// </summary>
        public readonly TickSignal OnTickSignal = new TickSignal();

        /// <summary>
        /// 获取进入一场游的RawImage组件
        /// </summary>
        /// <returns></returns>
        protected virtual RawImage GetActorShow()
        {
            // The base returns null, so InitUIActor and HideActor skip RawImage work and
            // ShowUI3DActorAsync stops early. The error is logged only when an actor controller
            // exists that is not a SceneTankActorController, which shows a subclass needs to
            // override this.
            if (ActorController != null && !(ActorController is SceneTankActorController))
            {
                LogManager.LogError("需要重写RawImage GetActorShow()");
            }

            return null;
        }

        /// <summary>
        /// 如果界面有3D，获取光照资源路径
        /// </summary>
        /// <returns></returns>
        public virtual string GetLightPath()
        {
            return PathUtils.UI3DLightResourcePath;
        }

        /// <summary>
        /// 获取RawImage的texture
        /// </summary>
        /// <value></value>
        public RenderTexture UI3DRenderTexture
        {
            get
            {
                // Looked up by UIName on each read. It returns null once RemoveUI3DActorCamera has
                // dropped the camera, and that null texture is then assigned to the RawImage.
                var camera = Singleton<UIModel>.Instance.GetUI3DActorCamera(UIName);
                return null != camera ? camera.targetTexture : null;
            }
        }

        /// <summary>
        /// In the code shown, this only decides whether Show writes one extra timing log.
        /// </summary>
        protected virtual bool IsShowCurrencyItems => true;

        [PostConstruct]
        public virtual void StartView()
        {
            //重新打开应该移除这个动画，否则会导致奖励界面直接出现奖励
            RefreshUIActorGroup();
            // Set before the hooks run, so even if InitAfterShow throws here, later Show calls
            // still run the hooks again.
            _isViewStartedEver = true;
            // Exceptions from subclass hooks are logged and swallowed, so a failing view still
            // counts as started.
            try
            {
                Singleton<LogManager>.Instance.StartWatch(LogManager.StopWatchType.UI);
                InitAfterShow();
                AfterInitAfterShow();
                Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "InitAfterShow:" + UIName);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }

        public void DestroyUI()
        {
            // Clears the cache time that each Show added.
            UIData.ExtraCacheTime = 0;
            AbstractResourceLoader.Release(ref _currencyTiaoLoader);
            AbstractResourceLoader.Release(ref UILoadState.UIResourceLoader);

            // Destroying the canvas takes this view with it, because the Canvas setter and
            // RefreshSortingLayerType parent the view under it.
            if (null != _canvas)
            {
                _canvas.gameObject.DestroyImmediate();
                _canvas = null;
            }
        }

        ///回收UIView
        public void RecycleUIView()
        {
            // The loading screen is never put into the cache.
            if (UIDefine.Name.SceneLoading == UIName)
            {
                return;
            }

            // Dictionary.Add throws on a duplicate key, so a view already in the cache is logged
            // and skipped.
            if (Singleton<UIModel>.Instance.CachedUIViewDict.ContainsKey(UIName))
            {
                LogManager.LogError("不能回收已经缓存的UI", UIName);
                return;
            }

            // The CacheType value counts as seconds. With a hypothetical CacheType worth 60,
            // ExtraCacheTime 30 and a current run time of 100, the entry expires at 190.
            UIModel.CachedUIView cachedUIView = new UIModel.CachedUIView
            {
                UILoadState = UILoadState,
                DestroyTimeInSeconds = ManagerMediator.SystemTimeManager.GetCurrentRunTimeBySeconds() +
                                       (int)UIData.CacheType + UIData.ExtraCacheTime
            };
            Singleton<UIModel>.Instance.CachedUIViewDict.Add(UIName, cachedUIView);

            // Cache0 views are also queued once for the next expiry check; the Contains test keeps
            // the name from being added twice.
            if (UIData.CacheType == UIConfig.CacheType.Cache0)
            {
                if (!Singleton<UIModel>.Instance.NextCheckDestroyedCachedUIViews.Contains(UIName))
                {
                    Singleton<UIModel>.Instance.NextCheckDestroyedCachedUIViews.Add(UIName);
                }
            }
        }

        /// <summary>
        /// For pop-ups, moves this view onto the sorting layer directly above the nearest earlier
        /// active view with a valid layer. For example, if that view is on layer 5 and this one is
        /// on 3, a copy of UIModel's canvas for layer 6 is created and this view moves into it.
        /// </summary>
        private void RefreshSortingLayerType()
        {
            //先用最简单的逻辑，弹窗的sortingLayer实现自动重排
            SortingLayerType oldSortingLayerType =
                Canvas.sortingLayerName.ToEnum(TypeUtils.GetEnumInvalid<SortingLayerType>());
            SortingLayerType newSortingLayerType = oldSortingLayerType;
            if (UIDefine.OpenType.PopUp != UIData.Type)
            {
                return;
            }

            // Only layers 0 through 19 take part in re-sorting.
            if ((int)oldSortingLayerType < 0 || (int)oldSortingLayerType >= 20)
            {
                return;
            }

            // With one or no active views, there is nothing to stack above.
            if (Singleton<UIModel>.Instance.ActiveUIViews.Count <= 1)
            {
                return;
            }

            // Starts at Count - 2, skipping the last entry in the active list, and walks down to
            // the nearest usable view.
            for (int i = Singleton<UIModel>.Instance.ActiveUIViews.Count - 2; i >= 0; i--)
            {
                UILoadState tempState = Singleton<UIModel>.Instance.ActiveUIViews[i];
                if (null == tempState || null == tempState.UIView || null == tempState.UIView.Canvas)
                {
                    continue;
                }

                SortingLayerType tempSortingLayerType =
                    tempState.UIView.Canvas.sortingLayerName.ToEnum(TypeUtils.GetEnumInvalid<SortingLayerType>());
                // Both the found layer and the layer after it must be defined enum members, so
                // adding 1 always lands on a real layer.
                if (tempSortingLayerType.IsEnumDefined() &&
                    ((tempSortingLayerType + 1).IsEnumDefined()) &&
                    (int)tempSortingLayerType >= 0 && (int)tempSortingLayerType < 20)
                {
                    newSortingLayerType = tempSortingLayerType + 1;
                    break;
                }
            }

            // Nothing moves, so only the auto sorting component is reset on the current canvas.
            if (oldSortingLayerType == newSortingLayerType)
            {
                //如果不用修改，则让UI自己打包
                gameObject.TouchComponent<AutoSetSortingLayerComponent>().AutoReset();
                return;
            }

            Canvas cacheCanvas = Singleton<UIModel>.Instance.GetCanvas(newSortingLayerType);
            if (null == cacheCanvas)
            {
                LogManager.LogError("找不到UI对应的Canvas");
                return;
            }

            // Copies the cached canvas under the old canvas's parent, so the new canvas sits at
            // the same level of the hierarchy.
            GameObject canvasGameObject = cacheCanvas.gameObject.Instantiate(Canvas.transform.parent);
            if (null == canvasGameObject)
            {
                LogManager.LogError(UIName, "无法得到Canvas:", newSortingLayerType);
                return;
            }

            // The view must leave the old canvas before that canvas is destroyed; otherwise it
            // would be destroyed along with it.
            transform.SetParentSilent(canvasGameObject.transform);
            Canvas.gameObject.Destroy();
            Canvas = canvasGameObject.GetComponent<Canvas>();
            gameObject.TouchComponent<AutoSetSortingLayerComponent>().AutoReset();
        }

        //支持Canvas上的Canvas相对位置排序
        public void Show(bool isPlayTween = true, object[] showParams = null, bool isBackOpen = false)
        {
            Singleton<LogManager>.Instance.StartWatch(LogManager.StopWatchType.UI);
            // Re-sorting happens before activation, so the view first appears on its final layer.
            RefreshSortingLayerType();
            Canvas.gameObject.SetActiveSilent(true);
            transform.gameObject.SetActiveSilent(true);
            IsBlocksRaycasts = true;
            IsActive = true;
            // Replaced on every Show; a null argument gives an empty parameter list.
            ShowParams = new ShowParam(showParams);
            IsBackOpen = isBackOpen;
            if (_isViewStartedEver)
            {
                try
                {
                    InitAfterShow();
                    Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI,
                        "UIView InitAfterShow " + UIName);
                    AfterInitAfterShow();
                    Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "UIView AfterInitAfterShow:" + UIName);
                    if (IsShowCurrencyItems)
                    {
                        Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "UIView ShowCurrencyItems " + UIName);
                    }
                }
                catch (Exception e)
                {
                    LogManager.LogException(e);
                }
            }

            if (isPlayTween)
            {
                // OnStop is cleared so that callbacks left over from an earlier showing do not
                // fire again.
                _uiShowTweens = _uiShowTweens ?? transform.GetComponentsInChildren<UIShowTween>(true);
                if (null != _uiShowTweens)
                {
                    foreach (UIShowTween uiShowTween in _uiShowTweens)
                    {
                        uiShowTween.OnStop = null;
                        uiShowTween.PerformActing();
                    }
                }
            }

            // Cancels any pending auto-close, and also a pending deactivation from a Hide in
            // progress, because Hide uses the same group name. Reopening during a hide tween
            // therefore keeps the canvas active.
            ManagerMediator.TaskQueueManager.StopGroup(StringUtils.LinkText(UIName.ToString(), "DelayClose"));
            // A positive AutoHideTime schedules a close signal for this screen after that many
            // seconds.
            if (UIData.AutoHideTime > 0f)
            {
                ManagerMediator.TaskQueueManager.DelayAction(
                    () => { Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName); },
                    UIData.AutoHideTime, StringUtils.LinkText(UIName.ToString(), "DelayClose"));
            }

            InitUIActor();
            Singleton<LogManager>.Instance.PrintWatch(LogManager.StopWatchType.UI, "show" + UIName);
            Singleton<GuangBoModel>.Instance.PlayGuangBo();

            //打开一次UI界面下，延长界面的缓存时长
            UIData.ExtraCacheTime += 30;

            //UIOpenManager中的表示界面计时
            Singleton<UIModel>.Instance.OpenUIStartTime = -1;
            Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
        }

        protected virtual void InitAfterShow()
        {
            // Removing all listeners before adding one keeps UpdateView from being subscribed more
            // than once across repeated shows. Overrides should call the base to keep ticking.
            OnTickSignal.RemoveAllListeners();
            OnTickSignal.AddListener(UpdateView);
        }

        protected virtual void AfterInitAfterShow()
        {
        }

        protected virtual void UpdateView(float deltaTimeInSecond)
        {
        }

        /// <summary>
        /// IsActive goes false and the view enters the cache at once, while the canvas is
        /// deactivated only after the hide delay.
        /// </summary>
        public void Hide(bool isPlayTween = true, UnityAction completeAction = null)
        {
            OnTickSignal.RemoveAllListeners();

            OnHide();
            StopPerformUIActorGroup();
            IsBlocksRaycasts = false;

            //播放动画后延迟隐藏UI
            _uiHideTweens = _uiHideTweens ?? transform.GetComponentsInChildren<UIHideTween>(true);
            // Cancels a pending auto-close or an earlier delayed hide, so only this hide's
            // deactivation remains.
            ManagerMediator.TaskQueueManager.StopGroup(StringUtils.LinkText(UIName.ToString(), "DelayClose"));
            // The first callback plays every hide tween in reverse. The second deactivates the
            // canvas, runs completeAction and marks the view inactive. The delay is the first
            // tween's TotalTime, clamped to 0, or 0 when tweening is off or there are no tweens.
            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                if (!isPlayTween || null == _uiHideTweens || _uiHideTweens.Length == 0)
                {
                    return;
                }

                for (int i = 0; i < _uiHideTweens.Length; i++)
                {
                    _uiHideTweens[i].PerformReverseActing();
                }
            }, () =>
            {
                Canvas.gameObject.SetActiveSilent(false);
                completeAction?.Invoke();
                //所用Tween完成后，先设置为非激活状态
                IsActive = false;
            }, isPlayTween && null != _uiHideTweens && _uiHideTweens.Length > 0
                ? Math.Max(0, _uiHideTweens[0].TotalTime)
                : 0, StringUtils.LinkText(UIName.ToString(), "DelayClose"));

            //使用中标识
            IsActive = false;
            //回收UIView
            RecycleUIView();
        }

        /// <summary>
        /// Destroys the actor, drops the 3D camera and destroys the guide view if it is active. The
        /// guide reference is cleared in every case.
        /// </summary>
        protected virtual void OnHide()
        {
            HideActor();
            Singleton<UIModel>.Instance.RemoveUI3DActorCamera(UIName);
            if (null != BeginnerGuideView && BeginnerGuideView.Active)
            {
                ManagerMediator.UIDynamicEffectManager.Destroy(BeginnerGuideView);
            }

            BeginnerGuideView = null;
        }

        /// <summary>
        /// 刷新UI动效
        /// </summary>
        /// <param name="newGroup"></param>
        public void RefreshUIActorGroup(TweenGroup newGroup = null)
        {
            if (null == UIActorGroups)
            {
                UIActorGroups = new List<UIActorGroupList>();
                for (int i = 0; i < 3; i++)
                {
                    UIActorGroups.Add(null);
                }
            }

            //清除旧的
            foreach (var uiActorGroup in UIActorGroups)
            {
                uiActorGroup?.Clear();
            }

            //添加新的
            if (null != newGroup)
            {
                // An out-of-range type is logged, and the slots stay cleared.
                if ((int)newGroup.UiActorGroupType < 0 || (int)newGroup.UiActorGroupType >= UIActorGroups.Count)
                {
                    LogManager.LogError("The ui dynamic effect type is ", newGroup.UiActorGroupType,
                        ", gameObject is ", newGroup.name);
                    return;
                }

                if (null == UIActorGroups[(int)newGroup.UiActorGroupType])
                {
                    UIActorGroups[(int)newGroup.UiActorGroupType] = new UIActorGroupList();
                }

                UIActorGroups[(int)newGroup.UiActorGroupType].UIActorGroups.Add(newGroup);
            }
            else
            {
                //清空
                foreach (var uiActorGroup in UIActorGroups)
                {
                    uiActorGroup?.Clear();
                }

                //刷新
                TweenGroup[] transArray = this.GetComponentsInChildren<TweenGroup>(true);
                if (null == transArray)
                {
                    return;
                }

                foreach (var uiDynamicEffect in transArray)
                {
                    if (null == uiDynamicEffect)
                    {
                        continue;
                    }

                    // A child with an out-of-range type is logged and skipped; the rest are still
                    // collected.
                    if ((int)uiDynamicEffect.UiActorGroupType < 0 ||
                        (int)uiDynamicEffect.UiActorGroupType >= UIActorGroups.Count)
                    {
                        LogManager.LogError("The ui dynamic effect type is ", uiDynamicEffect.UiActorGroupType,
                            ", gameObject is ", uiDynamicEffect.name);
                        continue;
                    }

                    if (null == UIActorGroups[(int)uiDynamicEffect.UiActorGroupType])
                    {
                        UIActorGroups[(int)uiDynamicEffect.UiActorGroupType] = new UIActorGroupList();
                    }

                    UIActorGroups[(int)uiDynamicEffect.UiActorGroupType].UIActorGroups.Add(uiDynamicEffect);
                }
            }
        }

        /// <summary>
        /// Plays only the enabled groups in the chosen slot, forwards or in reverse. A missing slot
        /// or list does nothing.
        /// </summary>
        public void PerformUIActorGroup(UIActorGroupType uiActorGroupType = UIActorGroupType.Default,
            bool isReverse = false)
        {
            if (null == UIActorGroups || (int)uiActorGroupType < 0
                                      || (int)uiActorGroupType >= UIActorGroups.Count ||
                                      null == UIActorGroups[(int)uiActorGroupType] ||
                                      null == UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                return;
            }

            foreach (var uiDynamicEffect in UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                if (null != uiDynamicEffect && uiDynamicEffect.enabled)
                {
                    uiDynamicEffect.Play(isReverse);
                }
            }
        }

        /// <summary>
        /// Hide calls this only for the Default slot; groups in other slots keep playing.
        /// </summary>
        public void StopPerformUIActorGroup(UIActorGroupType uiActorGroupType = UIActorGroupType.Default)
        {
            if (null == UIActorGroups || (int)uiActorGroupType < 0
                                      || (int)uiActorGroupType >= UIActorGroups.Count ||
                                      null == UIActorGroups[(int)uiActorGroupType] ||
                                      null == UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                return;
            }

            foreach (var uiDynamicEffect in UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                if (null != uiDynamicEffect && uiDynamicEffect.enabled)
                {
                    uiDynamicEffect.StopPlay();
                }
            }
        }

        /// <summary>
        /// Returns the longest TimeInSeconds in the slot; disabled groups count too, unlike in
        /// Perform and Stop. With groups of 0.3 and 0.5 seconds it returns 0.5, and an empty or
        /// missing slot gives 0.
        /// </summary>
        public float GetUIActorGroupTime(UIActorGroupType uiActorGroupType = UIActorGroupType.Default)
        {
            if (null == UIActorGroups || (int)uiActorGroupType < 0
                                      || (int)uiActorGroupType >= UIActorGroups.Count ||
                                      null == UIActorGroups[(int)uiActorGroupType] ||
                                      null == UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                return 0f;
            }

            float time = 0f;
            foreach (var uiDynamicEffect in UIActorGroups[(int)uiActorGroupType].UIActorGroups)
            {
                if (null != uiDynamicEffect)
                {
                    //连续动画组一起算，需使用最大值补偿
                    time = Math.Max(time, uiDynamicEffect.TimeInSeconds);
                }
            }

            return time;
        }

        public void OnClick(GameObject go, PointerEventData eventData)
        {
            OnClickSignal.Dispatch(go.GetComponent<EventTriggerListener>());
        }

        /// <summary>
        /// 界面是否需要显示顶部货币条
        /// </summary>
        /// <returns></returns>
        protected virtual bool NeedShowCurrencyTiaoInUIView()
        {
            return true;
        }

#region UIActor

        /// <summary>
        /// 刷新渲染图，并显示UI
        /// </summary>
        public void InitUIActor()
        {
            // Binds the 3D camera's target texture to the RawImage, doing nothing when the view
            // has no RawImage.
            RawImage rawImage = GetActorShow();
            if (null == rawImage)
            {
                return;
            }

            rawImage.gameObject.SetActiveSilent(true);
            rawImage.texture = UI3DRenderTexture;
        }

        /// <summary>
        /// 隐去UI，隐藏actor各项表现
        /// </summary>
        public void HideActor()
        {
            // The actor is destroyed even when there is no RawImage; the texture and camera
            // cleanup runs only when one exists.
            if (null != ActorController)
            {
                ManagerMediator.ActorObjectManager.DestroyObjectImmediately(ActorController);
                ActorController = null;
            }

            RawImage rawImage = GetActorShow();
            if (null == rawImage)
            {
                return;
            }

            //去掉参考相机资源
            rawImage.texture = null;
            rawImage.gameObject.SetActiveSilent(false);
            Singleton<UIModel>.Instance.RemoveUI3DActorCamera(UIName);
        }

        /// <summary>
        /// Coroutine that replaces any earlier actor and builds one from modelId using this view's
        /// 3D camera. It waits for asynchronous instantiation before binding the texture, so the
        /// image is shown only once the actor exists.
        /// </summary>
        public IEnumerator ShowUI3DActorAsync(Transform transformData, int modelId)
        {
            if (null != ActorController)
            {
                ManagerMediator.ActorObjectManager.DestroyObjectImmediately(ActorController);
                ActorController = null;
            }

            var rawImage = GetActorShow();
            if (null == rawImage)
            {
                LogManager.LogError("没有找到RawImage");
                yield break;
            }

            //设置相机资源
            var camera = Singleton<UIModel>.Instance.GetUI3DActorCamera(UIName);
            var templateData = new TransformHelper.TransformData(transformData);
            ActorController = ManagerMediator.ActorObjectManager.CreateUI3DActor(modelId, camera, templateData);
            // Runs at high priority from the UI model prefab pool; the RawImage stays unchanged
            // until this finishes.
            yield return ActorController.InstantiateAsync(true, ManagerMediator.UIModelPreloadedPrefabPoolManager,
                PrefabPoolManager.PrefabPriority.High);
            rawImage.texture = UI3DRenderTexture;
            rawImage.gameObject.SetActiveSilent(true);
        }

        /// <summary>
        /// Same sequence as the model-id overload, but the actor is built from a prefab resource
        /// path.
        /// </summary>
        public IEnumerator ShowUI3DActorAsync(Transform transformData, string prefabResourcePath)
        {
            if (null != ActorController)
            {
                ManagerMediator.ActorObjectManager.DestroyObjectImmediately(ActorController);
                ActorController = null;
            }

            var rawImage = GetActorShow();
            if (null == rawImage)
            {
                LogManager.LogError("没有找到RawImage");
                yield break;
            }

            //设置相机资源
            var camera = Singleton<UIModel>.Instance.GetUI3DActorCamera(UIName);
            var templateData = new TransformHelper.TransformData(transformData);
            ActorController = ManagerMediator.ActorObjectManager.CreateUI3DActor(prefabResourcePath, camera, templateData);
            yield return ActorController.InstantiateAsync(true, ManagerMediator.UIModelPreloadedPrefabPoolManager,
                PrefabPoolManager.PrefabPriority.High);
            rawImage.texture = UI3DRenderTexture;
            rawImage.gameObject.SetActiveSilent(true);
        }

        /// <summary>
        /// One slot of tween groups; Clear empties the list but leaves the slot itself in place.
        /// </summary>
        [Serializable]
        public class UIActorGroupList
        {
            public List<TweenGroup> UIActorGroups = new List<TweenGroup>();

            public void Clear()
            {
                UIActorGroups.Clear();
            }
        }

#endregion

        /// <summary>
        /// Positional wrapper around the objects passed to Show; an empty list stands in for a null
        /// array.
        /// </summary>
        public class ShowParam
        {
            private readonly List<object> _params;


            public ShowParam(object[] param = null)
            {
                if (null == param)
                {
                    _params = new List<object>();
                    return;
                }

                _params = param.ToList();
            }

            public bool IsTargetType<T>(int index)
            {
                // The index must be within the stored count, because the list indexer throws
                // otherwise.
                return (_params[index] is T);
            }

            public T GetParam<T>(int index, T defaultValue)
            {
                // An out-of-range index returns defaultValue. An in-range entry is cast directly,
                // so a wrong type throws InvalidCastException and does not fall back to the
                // default.
                if (index >= 0 && index < _params.Count)
                {
                    return (T)_params[index];
                }

                return defaultValue;
            }

            public T GetParam<T>(int index)
            {
                return GetParam(index, default(T));
            }

            /// <summary>
            /// 取第一个类型为T的参数
            /// </summary>
            public T GetParam<T>()
            {
                // Null entries never match, because the type test is false for null.
                foreach (object param in _params)
                {
                    if (param is T)
                    {
                        return (T)param;
                    }
                }

                return default(T);
            }

            public void SetParam<T>(int index, T value)
            {
                // Negative indexes are ignored without error.
                if (index < 0)
                {
                    return;
                }

                if (index < _params.Count)
                {
                    _params[index] = value;
                    return;
                }

                // Past the end, the list is grown to index + 1 entries through Resize, using a
                // factory that returns value.
                _params.Resize(index + 1, () => value);
            }
        }
    }
}
