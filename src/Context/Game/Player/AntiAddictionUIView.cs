/*
 * Dialog shown while play is limited. On show it writes the end time into the tip text, then
 * starts a countdown that closes the dialog once the remaining time reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Player
{
    public class AntiAddictionUIView : PlayerBaseUIView
    {
        [AutoUIInject("Panel/Sure")] public EventTriggerListener Sure;
        [AutoUIInject("Panel/Tip")] public Text Tip;
        /// <summary>
        /// A new GUID for each view instance, so this view can remove its own timer without
        /// touching other timers held by CountDownTimeManager.
        /// </summary>
        private string _timeKey = System.Guid.NewGuid().ToString();

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            string endTimeStr = SystemTimeManager.GetTimeYearMonthDayHourMinuteSecondFormat(AntiAddictionManager.Instance.EndTime);
            LanguageManager.SetText(Tip, ManagerMediator.TextDict.GetString(TextDictType.AntiAddictionTip, endTimeStr));
            CountDownTimeManager.Instance.AddEveryDelegateToTimeCalc(_timeKey,
                AntiAddictionManager.Instance.RemainEndTime, (t) =>
            {
                // The callback receives the remaining time; while t is above zero it does nothing,
                // and at zero or below it removes its own timer and closes the dialog.
                if (t > 0)
                {
                    return;
                }

                CountDownTimeManager.Instance.RemoveFromTimeCalc(_timeKey);
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            });
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Stops the countdown when the dialog is hidden before time runs out, so the callback
            // no longer runs for a hidden view.
            CountDownTimeManager.Instance.RemoveFromTimeCalc(_timeKey);
        }
    }
}
