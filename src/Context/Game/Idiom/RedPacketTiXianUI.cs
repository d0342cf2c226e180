/*
 * Withdrawal panel: the view shows the player's money and four selectable amounts, and the
 * mediator turns button presses into RedPacketManager requests. Each SelectMoney listener calls
 * SelectMoneyEvent with its index, and SetMoney is subscribed to IdiomMoenyRefreshSignal so
 * balance updates reach the text. On show, the view selects the first amount, refreshes the
 * balance and loads a banner ad, which OnHide removes. Each amount element shows its highlight and
 * value through RedPacketTiXianMoney.Refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class RedPacketTiXianUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public RedPacketTiXianUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // The same listener is removed in OnRemove, so subscriptions stay paired with
            // registration.
            SignalManager.ViewSignalManager.IdiomMoenyRefreshSignal.AddListener(View.SetMoney);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Quit , () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                    UISignalManager.CloseUISignal.Dispatch(View.UIName);
                }},
                { View.TiXianJiLu , () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    SDK.RedPacket.RedPacketManager.Instance.RequestCashRecord(true);
                }},

                { View.TiXianBtn , () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    // Passes the amount currently selected, which is 150 until another choice is
                    // made.
                    SDK.RedPacket.RedPacketManager.Instance.OpenCashTips(View.SelectMoneyNum);
                }},
            };
            // The int given to the action is used by SelectMoneyEvent as an index into the view's
            // amount table.
            ArrayViewEventTriggerActions = new Dictionary<EventTriggerListener[], Action<int>>
            {
                { View.SelectMoney , index =>
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    View.SelectMoneyEvent(index);
                } },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            SignalManager.ViewSignalManager.IdiomMoenyRefreshSignal.RemoveListener(View.SetMoney);
            ViewEventTriggerActions = null;
            ArrayViewEventTriggerActions = null;
        }
    }
    public class RedPacketTiXianUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/Back")]
        public EventTriggerListener Quit;
        [AutoUIInject("Panel/TiXianPanel/Moneys/Money?", 0, 4)]
        public EventTriggerListener[] SelectMoney;
        [AutoUIInject("Panel/TiXianPanel/Moneys/Money?", 0, 4)] 
        public RedPacketTiXianMoney[] Moneys;

        [AutoUIInject("Panel/TiXianPanel/TiXianBtn")]
        public EventTriggerListener TiXianBtn;
        [AutoUIInject("Panel/CurMoney/TiXian")]
        public EventTriggerListener TiXianJiLu;

        [AutoUIInject("Panel/CurMoney/Money")]
        public Text Money;

        /// <summary>
        /// The amount passed to OpenCashTips; it starts at 150, the first entry of _moneys, and is
        /// reset to that value on each show by SelectMoneyEvent(0).
        /// </summary>
        public int SelectMoneyNum = 150;
        /// <summary>
        /// The amounts for the four choices; SelectMoneyEvent reads _moneys[index] and _moneys[i]
        /// for each element of Moneys, so indexes must stay between 0 and 3 and Moneys must have no
        /// more than four elements.
        /// </summary>
        int[] _moneys = new int[4] {150, 200, 300, 500};
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            SelectMoneyEvent(0);
            Model.CleanNative();
            SetMoney(SDK.RedPacket.RedPacketManager.Instance.playerMoney);
            ChannelSDK.IdiomSDKManager.loadBannerAd();
        }

        public void SetMoney(float money)
        {
            // Formats the balance with the CurMoney text entry; SetMoney is called on show and on
            // each refresh signal.
            Money.text =
                ManagerMediator.TextDict.GetString(TextDictType.CurMoney, money);
        }

        /// <summary> 选择提现个数 </summary>
        public void SelectMoneyEvent(int index)                                                                                                                          
        {
            // Example: index 2 sets SelectMoneyNum to 300 and refreshes every element,
            // highlighting only Moneys[2].
            SelectMoneyNum = _moneys[index];
            for (int i = 0; i < Moneys.Length; i++)
            {
                Moneys[i].Refresh(i == index,_moneys[i]);
            }
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Pairs with the loadBannerAd call in InitAfterShow.
            ChannelSDK.IdiomSDKManager.removeBannerAd();
        }
    }

    public class RedPacketTiXianMoney : UIElementView
    {
        [AutoUIInject("Select")] 
        public GameObject Select;
        
        [AutoUIInject("TiXianJinE")]
        public Text TiXianJinE;

        public RedPacketTiXianMoney(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        /// <summary>
        /// Shows or hides the Select marker and prints the amount with the Yuan text entry; the
        /// view passes its int amounts, which become float here.
        /// </summary>
        public void Refresh(bool isSelect, float money)
        {
            GameObjectHelper.SetActiveSilent(Select, isSelect);
            TiXianJinE.text =
                ManagerMediator.TextDict.GetString(TextDictType.Yuan, money);
            // The selected amount is drawn in white and the others in orange.
            TiXianJinE.color = isSelect ? StringUtils.ColorWhite:StringUtils.ColorOrange;
        }
    }
}
