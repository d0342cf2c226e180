/*
 * Shows the detail screen for one cash dispatch round. On show it reads the current round from
 * RedPacketActivityModel and fills the round label, the remaining draw count and the pool value.
 * It also loads a rank-row prefab pool asynchronously and starts a coroutine that re-evaluates the
 * pool value every second and rebuilds the top-ten list every five seconds. RefreshView, hooked to
 * RefreshDeliverySignal, redraws the same labels and switches between the running and ended
 * layouts by dispatchData.state. OnOpenClick uses up one draw and picks a win or fail from the
 * draw history; a win goes to GetRedPacket, and RecordRedDispatch stores the paid amount and
 * saves.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.RedPacket;
using com.bribevex.SDK.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryDetailUIView : RedPacketActivityBaseUIView
    {
        /// <summary>
        /// 关闭按钮
        /// </summary>
        [AutoUIInject("Close")]
        public EventTriggerListener Quit;

        /// <summary>
        /// 记录按钮
        /// </summary>
        [AutoUIInject("Record")]
        public EventTriggerListener Record;

        /// <summary>
        /// 介绍按钮
        /// </summary>
        [AutoUIInject("JieShao")]
        public EventTriggerListener JieShao;

        /// <summary>
        /// 场次信息
        /// </summary>
        [AutoUIInject("Panel/Time")]
        public	Text RoundInfo;

        /// <summary>
        /// 拆红包按钮
        /// </summary>
        [AutoUIInject("Panel/OpenBtn")]
        public EventTriggerListener OpenBtn;

        /// <summary>
        /// 本场次抢红包次数
        /// </summary>
        [AutoUIInject("Panel/Times/TimesValue")]
        public LinkImageText TimesValue;

        /// <summary>
        /// 红包金额显示
        /// </summary>
        [AutoUIInject("Panel/Money")]
        public GameObject Money;

        /// <summary>
        /// 红包金额
        /// </summary>
        [AutoUIInject("Panel/Money/Value")]
        public LinkImageText MoneyValue;

        /// <summary>
        /// 滚动区
        /// </summary>
        [AutoUIInject("Rank")]
        public ScrollRect RankScrollView;

        /// <summary>
        /// 滚动区内容
        /// </summary>
        [AutoUIInject("Rank/Viewport/Content")]
        public Transform ScrollContent;

        /// <summary>
        /// 排行榜图标
        /// </summary>
        [AutoUIInject("Rank/Icon")]
        public EventTriggerListener RankBtn;

        /// <summary>
        /// 寸土寸金
        /// </summary>
        [AutoUIInject("Panel/PoolRemainTxt/PoolRemainValue")]
        public LinkImageText PoolRemainValue;

        /// <summary>
        /// 寸土寸金文本
        /// </summary>
        [AutoUIInject("Panel/PoolRemainTxt")]

        public CurveContainer PoolRemainTxt;
        /// <summary>
        /// 已结束
        /// </summary>
        [AutoUIInject("Panel/EndTxt")]
        public GameObject EndTxt;

        /// <summary>
        /// 恭喜发财文本
        /// </summary>
        [AutoUIInject("Panel/CongratulationTxt")]
        public GameObject CongratulationTxt;

        /// <summary>
        /// Handle of the running RefreshDynamicElement loop. Every start point stops the previous
        /// handle first, so a second refresh loop is not stacked on top of the first.
        /// </summary>
        public Coroutine refreshcoroutine;

        /// <summary>
        /// Taken from the model in InitAfterShow. The recordDatas and userInfo fields of this
        /// object are mutated and then persisted through RedPacketActivityModel.SaveData.
        /// </summary>
        private RedDispatchData dispatchData;

        /// <summary>
        /// Captured once in InitAfterShow for the round at currentRound. RefreshView and
        /// OnOpenClick keep using this same entry even if currentRound changes while the view is
        /// open.
        /// </summary>
        private RedDispatchRoundData roundData;

        /// <summary>
        /// Replaced on every RefreshRankView call with the model's top-ten list.
        /// </summary>
        private List<RedDispatchRankData> rankDatas;

        /// <summary>
        /// Stays null until the prefab load callback succeeds; isAssetReady is the flag the rank
        /// code checks before touching it.
        /// </summary>
        private PrefabPool prefabPool;

        private bool isAssetReady = false;

        /// <summary>
        /// Holds one curve per round, picked by currentRound. Its output is a fraction that is
        /// multiplied by moneyPoolValue.
        /// </summary>
        private List<AnimationCurve> poolMoneyCurves;

        private RedDispatchConfig dispatchConfig;

        protected override void InitAfterShow()
        {
            dispatchData = RedPacketActivityModel.Instance.redDispatchData;
            // currentRound must be a valid index into roundDatas, or this lookup throws.
            roundData = dispatchData.roundDatas[dispatchData.currentRound];
            dispatchConfig = RedPacketActivityModel.Instance.config;
            poolMoneyCurves = dispatchConfig.curves;
            // The load is asynchronous, so the first rank build may be skipped because
            // isAssetReady is still false; the next build happens on the loop's five-second tick.
            CreatePrefabPool();
            TimesValue.text = string.Format("本轮抢红包次数：{0}", roundData.remainDrawTimes);
            var time = ManagerMediator.SystemTimeManager.GetTodaySpecificTimeSpan(roundData.startTime);
            var dateTime = ManagerMediator.SystemTimeManager.ConvertIntDateTime(ManagerMediator.SystemTimeManager.ServerTime);
            // The date comes from server time and the hour from the round's start time. The period
            // number is one-based, so currentRound 0 shows 第1期.
            RoundInfo.text = string.Format("{0}年{1}月{2}日 {3}点 第{4}期", dateTime.Year, dateTime.Month, dateTime.Day, time.Hours, dispatchData.currentRound + 1);

            // The raw pool total is shown here and is later replaced by the curve-scaled value
            // from RefreshPoolMoneyValue.
            PoolRemainValue.text = roundData.moneyPoolValue + "元";

            // The running layout is set unconditionally here. An ended round only switches to the
            // EndTxt layout through RefreshView or when the pool value reaches zero.
            GameObjectHelper.SetActiveSilent(CongratulationTxt, true);
            GameObjectHelper.SetActiveSilent(EndTxt, false);
            GameObjectHelper.SetActiveSilent(OpenBtn.gameObject, true);
            GameObjectHelper.SetActiveSilent(RoundInfo.gameObject, true);
            GameObjectHelper.SetActiveSilent(Money, true);
           

            if (refreshcoroutine != null)
            {
                ContextEntranceUtils.StaticStopCoroutine(refreshcoroutine);
            }
            refreshcoroutine = ContextEntranceUtils.StaticStartCoroutine(RefreshDynamicElement());
            RedPacketManager.Instance.CheckRedPacket();
            // After this subscription, every dispatch of RefreshDeliverySignal calls RefreshView
            // on this view.
            IdiomSignalManager.Instance.ViewSignalManager.RefreshDeliverySignal.AddListener(RefreshView);
            base.InitAfterShow();
        }

        /// <summary>
        /// 生成预制体池子
        /// </summary>
        private void CreatePrefabPool()
        {
            GameObject targetAsset = null;
            // If the load fails, prefabPool stays null and isAssetReady stays false, so
            // RefreshRankView returns early on every call.
            RInstancePrefabLoader.Load(PathUtils.CashDeliverySimpleRankElementView, true, null, (isOK, resultObject) =>
            {
                if (isOK)
                {
                    targetAsset = resultObject as GameObject;
                    prefabPool = ManagerMediator.PrefabPoolManager.NewPrefabPool(targetAsset);
                    isAssetReady = true;
                }
            });
        }

        /// <summary>
        /// 显示红包派送信息
        /// </summary>
        public void RefreshView()
        {
            // Only the Opening state counts as a running round; every other state shows the ended
            // layout.
            bool isRound = dispatchData.state == RedDispatchState.Opening;
            TimesValue.text = string.Format("本轮抢红包次数：{0}", roundData.remainDrawTimes);
            var time = ManagerMediator.SystemTimeManager.GetTodaySpecificTimeSpan(roundData.startTime);
            var dateTime = ManagerMediator.SystemTimeManager.ConvertIntDateTime(ManagerMediator.SystemTimeManager.ServerTime);
            RoundInfo.text = string.Format("{0}年{1}月{2}日 {3}点 第{4}期", dateTime.Year, dateTime.Month, dateTime.Day, time.Hours, dispatchData.currentRound + 1);

            PoolRemainValue.text = roundData.moneyPoolValue + "元";

            GameObjectHelper.SetActiveSilent(CongratulationTxt, isRound);
            GameObjectHelper.SetActiveSilent(EndTxt, !isRound);
            GameObjectHelper.SetActiveSilent(PoolRemainTxt.gameObject, isRound);
            GameObjectHelper.SetActiveSilent(OpenBtn.gameObject, isRound);
            GameObjectHelper.SetActiveSilent(RoundInfo.gameObject, isRound);
            GameObjectHelper.SetActiveSilent(Money, isRound);
            // A running round restarts the refresh loop. Otherwise the loop is stopped and the
            // rank is built once, so the last list stays on screen without further updates.
            if (isRound)
            {
                if (refreshcoroutine != null)
                {
                    ContextEntranceUtils.StaticStopCoroutine(refreshcoroutine);
                }
                refreshcoroutine = ContextEntranceUtils.StaticStartCoroutine(RefreshDynamicElement());

            }
            else
            {
                if (refreshcoroutine != null)
                {
                    ContextEntranceUtils.StaticStopCoroutine(refreshcoroutine);
                }
                RefreshRankView();
            }
            RedPacketManager.Instance.CheckRedPacket();
        }

        /// <summary>
        /// 点击打开按钮
        /// </summary>
        public void OnOpenClick()
        {
            // With no draws left, a rewarded video is offered, and its callback goes straight to
            // GetRedPacket. That path neither decrements the count nor adds to drawRecords.
            if (roundData.remainDrawTimes <= 0)
            {
                NewerRedCoinModel.Instance.ShowVideNormal(GetRedPacket, null, $"cashDelivery_{dispatchData.currentRound}_more", NewerRedCoinModel.VideoType.NORMAL);
                return;
            }
 
            // Draws are handled in pairs. An even count (the start of a pair) flips a coin, and an
            // odd count takes the opposite of the last result, so each pair holds one win and one
            // fail. For example, [] gives a random 1, then [1] is forced to 0, giving [1,0], and
            // the next draw is random again.
            if (roundData.drawRecords.Count % 2 == 0)
            {
                // Random.Range with int arguments excludes the max, so this returns 0 or 1.
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    roundData.drawRecords.Add(0);
                    UISignalManager.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                    {
                        UIName = UIDefine.Name.CashDeliveryFail
                    });
                }
                else
                {
                    roundData.drawRecords.Add(1);
                    GetRedPacket();
                }
            }
            else
            {
               
                if (roundData.drawRecords[roundData.drawRecords.Count - 1] == 1)
                {
                    roundData.drawRecords.Add(0);
                    UISignalManager.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                    {
                        UIName = UIDefine.Name.CashDeliveryFail
                    });
                }
                else
                {
                    roundData.drawRecords.Add(1);
                    GetRedPacket();
                }
            }
            // The count is decremented after either outcome, and the new value and drawRecords are
            // saved together.
            roundData.remainDrawTimes--;
            TimesValue.text = string.Format("本轮抢红包次数：{0}", roundData.remainDrawTimes);
            RedPacketActivityModel.Instance.SaveData();
        }

        /// <summary>
        /// 获得红包
        /// </summary>
        private void GetRedPacket()
        {
            //允许弹出红包
            if (RedPacketManager.Instance.isHaveRedCash)
            {
                // The flag is set and the listener added before opening, so RecordRedDispatch
                // receives the amount that the open reports through RedDispatchGetRedpacketSignal.
                IdiomModel.Instance.IsRedDispatch = true;
                IdiomSignalManager.Instance.ViewSignalManager.RedDispatchGetRedpacketSignal.AddListener(RecordRedDispatch);
                RedPacketManager.Instance.OpenRedPacket();
                //打开红包
            }
            else
            {
                // When no packet is ready, it re-checks and shows the queue screen, then re-tests
                // after the 15f delay. The drawRecords entry is already 1 even if this later ends
                // on the fail screen.
                RedPacketManager.Instance.CheckRedPacket();
                //展示红包排队界面
                UISignalManager.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                {
                    UIName = UIDefine.Name.CashDeliveryQueue
                });
                ManagerMediator.TaskQueueManager.DelayAction(delegate ()
                {
                    //关闭红包排队界面
                    UISignalManager.Instance.CloseUISignal.Dispatch(UIDefine.Name.CashDeliveryQueue);

                    if (RedPacketManager.Instance.isHaveRedCash)
                    {
                        IdiomModel.Instance.IsRedDispatch = true;
                        IdiomSignalManager.Instance.ViewSignalManager.RedDispatchGetRedpacketSignal.AddListener(RecordRedDispatch);
                        RedPacketManager.Instance.OpenRedPacket();
                        //直接打开红包
                    }
                    else
                    {
                        UISignalManager.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                        {
                            UIName = UIDefine.Name.CashDeliveryFail
                        });

                    }

                }, 15f);
            }

         
        }

        /// <summary>
        /// 记录派送红包
        /// </summary>
        private void RecordRedDispatch(float num)
        {
            // Server time is formatted as yyyy-MM-dd HH:mm:ss, and the amount gets two decimals,
            // so 1.5 is stored as "1.50".
            var t = ManagerMediator.SystemTimeManager.ConvertIntDateTime(ManagerMediator.SystemTimeManager.ServerTime);
            var time = t.ToString("yyyy-MM-dd HH:mm:ss");
            var value = num.ToString("f2");

            dispatchData.userInfo.totalDispatchTimes++;

            dispatchData.recordDatas.Add(new RedDispatchRecordData(time, value));
            // The new record is added before trimming. With 19 entries, the add makes 20, which
            // drops the oldest and leaves 19.
            if (dispatchData.recordDatas.Count >= 20)
                dispatchData.recordDatas.RemoveAt(0);

            dispatchData.userInfo.totalDispatchCashValue += num;

            // Totals for the recent round reset whenever the model's recent round id differs from
            // the stored one, and only then start accumulating again.
            if (dispatchData.userInfo.recentlyRoundStr != RedPacketActivityModel.Instance.GetRecentlyRoundID())
            {
                dispatchData.userInfo.recentlyRoundStr = RedPacketActivityModel.Instance.GetRecentlyRoundID();
                dispatchData.userInfo.recentlyRoundTotalDispatchCashValue = 0;
                dispatchData.userInfo.recentlyRoundTotalDispatchTimes = 0;
            }

            dispatchData.userInfo.recentlyRoundTotalDispatchCashValue += num;
            dispatchData.userInfo.recentlyRoundTotalDispatchTimes++;

            RedPacketActivityModel.Instance.SaveData();
            // The handler unsubscribes itself, so each registration made in GetRedPacket records
            // exactly one packet.
            IdiomSignalManager.Instance.ViewSignalManager.RedDispatchGetRedpacketSignal.RemoveListener(RecordRedDispatch);
        }
        /// <summary>
        /// 刷新动态数据
        /// </summary>
        private IEnumerator RefreshDynamicElement()
        {
            // These counters sum deltaTime. The pool value refreshes once more than 1 has passed
            // and the rank once more than 5 has passed. Both also run once before the loop starts.
            float updateProgress = 0f;
            float updateRank = 0f;

            RefreshRankView();
            RefreshPoolMoneyValue();
           
            // The loop never ends on its own; only StaticStopCoroutine on refreshcoroutine ends
            // it.
            while (true)
            {
                if (updateProgress > 1f)
                {
                    RefreshPoolMoneyValue();
                    updateProgress = 0;
                }

                if (updateRank > 5f)
                {
                    RefreshRankView();
                    updateRank = 0;
                }

                updateProgress += UnityEngine.Time.deltaTime;
                updateRank += UnityEngine.Time.deltaTime;
                yield return null;
            }
        }

        /// <summary>
        /// 更新寸土寸金值
        /// </summary>
        private void RefreshPoolMoneyValue()
        {
            // Progress is elapsed time over duration. For example, startTime 1000, sustainTime 600
            // and ServerTime 1300 give 0.5, and that curve value times moneyPoolValue is
            // displayed.
            float progress = (float)(ManagerMediator.SystemTimeManager.ServerTime - roundData.startTime) / roundData.sustainTime;
            float value = poolMoneyCurves[dispatchData.currentRound].Evaluate(progress) * roundData.moneyPoolValue;
            PoolRemainValue.text = value.ToString("f2") + "元";

            // At zero or below, the ended layout is shown, but the refresh loop keeps running.
            if (value <= 0f)
            {
                GameObjectHelper.SetActiveSilent(CongratulationTxt, false);
                GameObjectHelper.SetActiveSilent(EndTxt, true);
                GameObjectHelper.SetActiveSilent(OpenBtn.gameObject, false);
                GameObjectHelper.SetActiveSilent(RoundInfo.gameObject, false);
                GameObjectHelper.SetActiveSilent(Money, false);
                GameObjectHelper.SetActiveSilent(PoolRemainTxt.gameObject, false);
            }
            
        }

        /// <summary>
        /// 更新排名
        /// </summary>
        private void RefreshRankView()
        {
            if (!isAssetReady) return;

           
            
            rankDatas = RedPacketActivityModel.Instance.GetTopTenRankData();

            // Unity's Destroy takes effect at the end of the frame, so childCount and the indices
            // stay valid while this loop runs.
            for (int i = 0; i < ScrollContent.childCount; i++)
            {
                GameObject.Destroy(ScrollContent.GetChild(i).gameObject);
            }

            // Rows are spawned asynchronously. Each callback fills in its row's user id and its
            // cash formatted to two decimals with a + prefix.
            foreach (var rankData in rankDatas)
            {
                //这是一个显示框
                ContextEntranceUtils.StaticStartCoroutine(
                prefabPool.SpawnAsync(true, ScrollContent, delegate (GameObject go)
                {
                    go.transform.Find("DetailContent/UserIDTxt").GetComponent<LinkImageText>().text = "用户："+rankData.userID;
                    go.transform.Find("DetailContent/CashNumTxt").GetComponent<LinkImageText>().text = "+" + rankData.userCashNum.ToString("f2") + "元";
                }));


            }

        }
    }
}
