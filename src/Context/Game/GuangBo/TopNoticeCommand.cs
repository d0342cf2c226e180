/*
 * Shows queued top notices one at a time. Each execution adds its Content to the model's shared
 * queue and restarts the display. The front notice is shown, slid down and dequeued, and a
 * countdown keyed "TopNoticeCommand" slides it back up when it ends. After that the panel is
 * either hidden or, 0.2 seconds later, the next notice is shown. Each execution removes the
 * running countdown first, so a new notice cuts the current one short.
 */
using System;
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.SDK;

namespace com.bribevex.Context.Game.GuangBo
{
    public class TopNoticeCommand : GuangBoBaseCommand
    {
        [Inject] public string Content { get; set; }

        /// <summary>
        /// Display seconds: 5 when only one notice is queued at that moment, otherwise 2.
        /// </summary>
        public int time = 0;
        private Tween tween;
        
        public override void Execute()
        {
            TopNoticeObject _topNoticeObject = new TopNoticeObject();
            _topNoticeObject._content = Content;
            Model._topNoticeObject.Enqueue(_topNoticeObject);
            refTopNoticeInfo(Model._topNoticeObject.Count);
        }

        public void refTopNoticeInfo(int count)
        {
            if (null != UIModel.TopNotice)
            {
                // Removing the countdown under this fixed key first keeps a single countdown
                // active across all executions.
                Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("TopNoticeCommand");
                tween = UIModel.TopNotice.GetComponentInChildren<Tween>();
                if (tween == null)
                {
                    LogManager.LogError("tween == null");
                    return;
                }
                // The front notice is shown and then dequeued below, so the queue only ever holds
                // notices still waiting.
                TopNoticeObject _topNoticeObject = Model._topNoticeObject.Peek();
                if (_topNoticeObject == null)
                {
                    return;
                }
                UIModel.TopNotice.InitUiInfo(_topNoticeObject._content);
                GameObjectHelper.SetActiveSilent(UIModel.TopNotice.gameObject, true);
                tween.KillActing();
                tween.TweenData.Time = 0.2f;
                // Slides in from y 150 to y 10 over 0.2 seconds; the end of the countdown plays
                // the reverse.
                tween.TweenData.From = new Vector4(0, 150, 0, 0);
                tween.TweenData.To = new Vector4(0, 10, 0, 0);
                tween.PerformActing();
                // Example: with three notices queued, the first two get 2 seconds each; the last,
                // seen when count is 1, gets 5.
                time = count == 1 ? 5:2;
                count--;
                Model._topNoticeObject.Dequeue();
                Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc(
                    "TopNoticeCommand", time, pTime =>
                    {
                        if (pTime <= 0)
                        {
                            tween.KillActing();
                            tween.TweenData.Time = 0.2f;
                            tween.TweenData.From = new Vector4(0, 10, 0, 0);
                            tween.TweenData.To = new Vector4(0, 150, 0, 0);
                            tween.PerformActing();
                            // With nothing waiting, the panel is hidden right away, at the same
                            // moment the slide-out starts.
                            if (Model._topNoticeObject.Count <= 0)
                            {
                                Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("TopNoticeCommand");
                                GameObjectHelper.SetActiveSilent(UIModel.TopNotice.gameObject, false);
                            }
                            else
                            {
                                // The 0.2-second delay matches the slide-out time before the next
                                // notice slides in.
                                ManagerMediator.TaskQueueManager.DelayAction(
                                    () =>
                                    {
                                        refTopNoticeInfo(Model._topNoticeObject.Count);
                                    },
                                    0.2f);
                            }
                        }
                    });
            }
        }
    }
}
