/*
 * Draws one round's entry in the dispatch timetable. Init stores the round index, draws the entry
 * and wires the add-times button, which plays a rewarded video when no round is Opening and ad
 * uses remain. A successful video trades one ad use for one draw, saves the model and redraws.
 * Refresh works out this entry's own state from its round and the model's current round and state.
 * It then shows the opening hour, counts and pool value, plus a countdown, an in-progress label or
 * an ended label.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class TimeElementView : UIElementView
    {
        [AutoUIInject("Time")]
        public Text OpenTime;
        [AutoUIInject("State")]
        public Text State;
        [AutoUIInject("Money/Value")]
        public Text moneyPoolValue;
        [AutoUIInject("Times")]
        public GameObject TimesGo;
        [AutoUIInject("Times/Value")]
        public Text RemainDrawTimes;
        [AutoUIInject("Times/Add")]
        public EventTriggerListener TimesAdd;
        [AutoUIInject("Times/Add/Num")]
        public LinkImageText TimesAddValue;
        [AutoUIInject("OpenTime/")]
        public GameObject OpenTimeGo;

        [AutoUIInject("OpenTime/Value")]
        public Text CountDownTime;

        /// <summary>
        /// Each Refresh in the Waiting state replaces this, stopping the old one first so only one
        /// countdown runs per entry.
        /// </summary>
        public Coroutine CountDownRoutine;

        private RedDispatchRoundData roundData;
        private int round;
        private RedDispatchState currentState;

        /// <summary>
        /// Read once when the entry is constructed; later reads go through this reference.
        /// </summary>
        private RedDispatchData dispatchData = Singleton<RedPacketActivityModel>.Instance.redDispatchData;

        public TimeElementView(Transform elementViewTransform, SDK.UI.EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {

        }

        public void Init(int round)
        {
            this.round = round;
            Refresh();
            // Assigned rather than added, so calling Init again replaces the handler.
            TimesAdd.OnClickDelegate = (go, eventData) =>
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                // Checks the global dispatch state, not this entry's state, so an Opening round
                // blocks ads on every entry.
                if (dispatchData.state == RedDispatchState.Opening)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("当前有活动正在开启，不能通过视频增加次数");
                    return;
                }            
                // Only an exact zero blocks the video.
                if(roundData.remainAdTimes == 0)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("本轮抢红包次数已达上限");
                    return;

                }
                // The tag carries the round index. The fail callback does nothing, so a failed
                // video leaves the counts unchanged.
                Singleton<NewerRedCoinModel>.Instance.ShowVideNormal(ShowVideoSuccess, ShowVideoFail, "cashDelivery_"+round, NewerRedCoinModel.VideoType.NORMAL);
            };
        }

        private void SetState()
        {
            // Under a global Waiting state, rounds before the current one are Ended and the rest
            // Waiting. Under Opening, the current round is Opening, earlier rounds Ended and later
            // rounds Waiting. Ended or any other state maps to Ended. For example, with
            // currentRound 2 and Opening, rounds 0 and 1 are Ended, 2 is Opening and 3 is Waiting.
            switch (dispatchData.state)
            {
                case RedDispatchState.Waiting:
                    if (round < dispatchData.currentRound)
                    {
                        currentState = RedDispatchState.Ended;
                    }
                    else
                    {
                        currentState = RedDispatchState.Waiting;
                    }
                    break;
                case RedDispatchState.Opening:
                    if(dispatchData.currentRound == round)
                    {
                        currentState = RedDispatchState.Opening;
                    }
                    else if(dispatchData.currentRound > round)
                    {
                        currentState = RedDispatchState.Ended;
                    }
                    else
                    {
                        currentState = RedDispatchState.Waiting;
                    }
                    break;
                case RedDispatchState.Ended:
                    currentState = RedDispatchState.Ended;
                    break;
                default:
                    currentState = RedDispatchState.Ended;
                    break;
            }
        }
        
        public void Refresh()
        {
            // Re-read on each refresh so the button handler sees the current data; round must be a
            // valid index into roundDatas.
            roundData = dispatchData.roundDatas[round];
            SetState();
            TimeSpan time = ManagerMediator.SystemTimeManager.GetTodaySpecificTimeSpan(roundData.startTime);
            OpenTime.text = string.Format("{0}点开启", time.Hours);
            RemainDrawTimes.text = string.Format("本轮抢红包次数：{0}", roundData.remainDrawTimes);
            // Remaining ad uses are shown against a fixed 2.
            TimesAddValue.text = string.Format("({0}/{1})", roundData.remainAdTimes, 2);
            // The cast to long drops any fraction before formatting.
            moneyPoolValue.text = string.Format("现金{0}元", StringUtils.ShowMillionUnits((long)roundData.moneyPoolValue, isShowDecimal:false));
            switch (currentState)
            {
                case RedDispatchState.Waiting:
                    GameObjectHelper.SetActiveSilent(TimesAdd.gameObject, true);
                    State.text = "即将开始";
                    // Divided by 1000 to get seconds, so 90000 gives a 90-second countdown.
                    float remainTime = Singleton<RedPacketActivityModel>.Instance.GetRemainTimeBeforeOpen(round);
                    if (CountDownRoutine != null)
                    {
                        ContextEntranceUtils.StaticStopCoroutine(CountDownRoutine);
                    }
                    CountDownRoutine = ContextEntranceUtils.StaticStartCoroutine(CountDown(remainTime / 1000));
                    break;
                case RedDispatchState.Opening:
                    GameObjectHelper.SetActiveSilent(TimesAdd.gameObject, true);
                    CountDownTime.text = "热抢中";
                    State.text = "热抢中";
                    break;
                case RedDispatchState.Ended:
                    GameObjectHelper.SetActiveSilent(TimesAdd.gameObject, false);
                    State.text = "已结束";
                    break;
                default:
                    GameObjectHelper.SetActiveSilent(TimesAdd.gameObject, false);
                    State.text = "已结束";
                    break;
            }
            
        }

        IEnumerator CountDown(float totalTime)
        {
            // Starting at 1 with a strict > 1 test delays the first text update to the second
            // frame. After that the reset to 0 makes it update about once a second.
            float perSecond = 1f;
            while (totalTime > 0)
            {
                if(perSecond > 1.0f)
                {
                    // The text comes from the model's remaining time on each tick; totalTime only
                    // decides when the loop stops.
                    string remainTimeString = SystemTimeManager.GetTimeString((long)Singleton<RedPacketActivityModel>.Instance.GetRemainTimeBeforeOpen(round));
                    if (currentState == RedDispatchState.Opening)
                    {
                        CountDownTime.text = "热抢中";
                    }
                    else if (currentState == RedDispatchState.Waiting)
                    {
                        CountDownTime.text = "距开抢还有：" + remainTimeString;
                    }
                    else if (currentState == RedDispatchState.Ended)
                    {
                        CountDownTime.text = "已结束";
                    }
                    perSecond = 0;
                }
                perSecond += Time.deltaTime;
                totalTime = totalTime - Time.deltaTime;
                yield return null;
            }
        }

        /// <summary>
        /// Moves one ad use into one extra draw, saves, then redraws the counts and button.
        /// </summary>
        public void ShowVideoSuccess()
        {
            roundData.remainAdTimes -= 1;
            roundData.remainDrawTimes += 1;
            Singleton<RedPacketActivityModel>.Instance.SaveData();
            Refresh();
        }

        public void ShowVideoFail()
        {

        }
    }
}
