/*
 * Connects the main cash dispatch screen. Registering subscribes three round elements to
 * RefreshDeliverySignal and maps the Quit, Rank, Discribe and Record buttons to closing or opening
 * screens, each with a sound. OnRemove unsubscribes the same handlers and stops any countdown
 * coroutine the round elements still hold.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using System.Collections.Generic;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryMainUIMediator : RedPacketActivityBaseUIMediator
    {
        [Inject]
        public CashDeliveryMainUIView View { get; set; }


        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // Indices 0 to 2 are hard-coded, so RoundElements must hold at least three entries or
            // this throws.
            IdiomSignalManager.Instance.ViewSignalManager.RefreshDeliverySignal.AddListener(View.RoundElements[0].Refresh);
            IdiomSignalManager.Instance.ViewSignalManager.RefreshDeliverySignal.AddListener(View.RoundElements[1].Refresh);
            IdiomSignalManager.Instance.ViewSignalManager.RefreshDeliverySignal.AddListener(View.RoundElements[2].Refresh);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>
            {
                { View.Quit,()=>
                {
                    // Close plays the close sound, while the other three buttons play the button
                    // sound before opening their screen.
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Close);
                    UISignalManager.CloseUISignal.Dispatch(View.UIName);
                } },

                { View.Rank,()=>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                    {
                        UIName = UIDefine.Name.CashDeliveryRank
                    });
                } },
                { View.Discribe,()=>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                    {
                        UIName = UIDefine.Name.CashDeliveryRule
                    });
                } },
                { View.Record,()=>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                    {
                        UIName = UIDefine.Name.CashDeliveryRecord
                    });
                } },
            };
            base.OnRegister();
        }


        public override void OnRemove()
        {
            base.OnRemove();

            View.OnClickSignal.RemoveListener(OnClick);
            // Removal uses the same method-group targets as registration, so each handler added in
            // OnRegister is matched and removed.
            IdiomSignalManager.Instance.ViewSignalManager.RefreshDeliverySignal.RemoveListener(View.RoundElements[0].Refresh);
            IdiomSignalManager.Instance.ViewSignalManager.RefreshDeliverySignal.RemoveListener(View.RoundElements[1].Refresh);
            IdiomSignalManager.Instance.ViewSignalManager.RefreshDeliverySignal.RemoveListener(View.RoundElements[2].Refresh);
            ViewEventTriggerActions = null;

            // Countdown coroutines are stopped so they do not keep running after the screen is
            // removed.
            foreach (var item in View.RoundElements)
            {
                if(item.CountDownRoutine!=null)
                    ContextEntranceUtils.StaticStopCoroutine(item.CountDownRoutine);
            }
        }

    }
}
