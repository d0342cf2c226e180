/*
 * Drives the cash-withdrawal screen, which has two tabs over one shared Model. Tab 1 works from
 * the red-pack coin balance, shown as yuan after dividing by 10000. Tab 2 works from the LingHua
 * money balance. Showing the screen picks a tab, and each tab switch sets Model.curSelectIndex and
 * then calls RefreshCashList to redraw the tier elements and the requirement text. CashBtnEvent
 * checks the chosen tier against the active tab's table row, then stores the tab in Model and
 * sends a withdrawal request for Model.curChargeID. Hiding the screen resets that tab value and
 * restores the isShowRedCoinView flag.
 */
using System;
using com.bribevex.Common;
using com.bribevex.Common.Log;
using com.bribevex.Common.Network.S2C;
using com.bribevex.Context.UI;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.UI.API;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;
using Debug = UnityEngine.Debug;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class TiXianUIView : NewerRedCoinBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")] public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/CashBtn")] public EventTriggerListener CashBtn;
        [AutoUIInject("Bg/BottomCon/DesBtn")] public EventTriggerListener DesBtn;
        [AutoUIInject("Bg/TopCon/RedCoin/RecordBtn")] public EventTriggerListener RecordBtn;
        [AutoUIInject("Bg/TopCon/RedCoin/Num")] public LinkImageText RedCoinNum;
        [AutoUIInject("Bg/CenterCon/Cash?", 1, 7)] public CashElement[] CashList;
        [AutoUIInject("Bg/TopCon/Text")] public LinkImageText MoneyText;
        [AutoUIInject("Bg/TopCon/Tab1Btn")] public EventTriggerListener Tab1Btn;
        [AutoUIInject("Bg/TopCon/Tab2Btn")] public EventTriggerListener Tab2Btn;
        [AutoUIInject("Bg/TopCon/Tab1Btn")] public Image Tab1BtnIcon;
        [AutoUIInject("Bg/TopCon/Tab2Btn")] public Image Tab2BtnIcon;
        [AutoUIInject("Bg/TopCon/LingHua/RefreshBtn")] public EventTriggerListener RefreshBtn;
        [AutoUIInject("Bg/TopCon/RedCoin")] public GameObject RedCoinObj;
        [AutoUIInject("Bg/TopCon/LingHua")] public GameObject LingHuaObj;
        [AutoUIInject("Bg/TopCon/LingHua/Num")] public LinkImageText LingHuaNum;
        [AutoUIInject("Bg/TopCon/LingHua/GetMoneyBtn")] public EventTriggerListener GetMoneyBtn;
        [AutoUIInject("Bg/BottomCon")] public GameObject BottomCon;
        [AutoUIInject("Bg/TopCon/Tab1Btn/Select")] public GameObject Select1;
        [AutoUIInject("Bg/TopCon/Tab2Btn/Select")] public GameObject Select2;
        [AutoUIInject("Bg/BottomCon/Con1")] public LinkImageText Con1Text;
        [AutoUIInject("Bg/BottomCon/Con1/Con2")] public LinkImageText Con2Text;
        [AutoUIInject("Bg/BottomCon/Con3")] public LinkImageText Con3Text;
        [AutoUIInject("Bg/TopCon/RedCoin/AboutMoney")] public LinkImageText AboutMoney;
        [AutoUIInject("Bg/TopCon")] public Transform TopCon;
        [AutoUIInject("Bg/CenterCon")] public Transform CenterCon;
        [AutoUIInject("Bg/BottomCon")] public Transform BottomTra;
        [AutoUIInject("Bg/TopCon/Tab1Btn/Text1")] public GameObject Tab1Text1;
        [AutoUIInject("Bg/TopCon/Tab1Btn/Text2")] public GameObject Tab1Text2;
        [AutoUIInject("Bg/TopCon/Tab2Btn/Text1")] public GameObject Tab2Text1;
        [AutoUIInject("Bg/TopCon/Tab2Btn/Text2")] public GameObject Tab2Text2;
        [AutoUIInject("Bg/MoneyNotEnough")] public GameObject MoneyNotEnough;
        [AutoUIInject("Bg/MoneyNotEnough/Bg")] public Transform MoneyNotEnoughBg;
        [AutoUIInject("Bg/MoneyNotEnough/Bg/Con")] public LinkImageText MoneyNotEnoughCon;
        [AutoUIInject("Bg/MoneyNotEnough/Bg/MoneyBtn")] public EventTriggerListener MoneyBtn;
        [AutoUIInject("Bg/BottomCon/VideoBtn")] public EventTriggerListener VideoBtn;
        /// <summary>
        /// Starts at 0, so the first Tab1BtnEvent or Tab2BtnEvent never returns early. After that,
        /// 1 or 2 marks the active tab, and RefreshCashList and CashBtnEvent branch on it.
        /// </summary>
        private int tabType = 0;
        protected override void InitAfterShow ()
		{
			base.InitAfterShow ();
            // Cleared while this screen is up. OnHide sets it back to true.
            Model.isShowRedCoinView = false;
            Init();
        }

        private void Init()
        {
            if (ConfigManager.AppInfoConfig.GetIsShowLingHua()) { 
                GameObjectHelper.SetActiveSilent(Tab1Btn.gameObject,true);
                GameObjectHelper.SetActiveSilent(Tab2Btn.gameObject, true);
                // Tab 2 opens first only when the LingHua balance is above 0.3. For example, 0.5
                // opens tab 2, while exactly 0.3 opens tab 1.
                if (Model.LingHuaMoney > 0.3f)
                {
                    Tab2BtnEvent();
                }
                else {
                    Tab1BtnEvent();
                }
            } else {
                // With LingHua switched off, both tab buttons are hidden and the screen is fixed
                // on tab 1.
                GameObjectHelper.SetActiveSilent(Tab1Btn.gameObject, false);
                GameObjectHelper.SetActiveSilent(Tab2Btn.gameObject, false);
                Tab1BtnEvent();
            }
        }

        /// <summary>
        /// Bigger and Smaller start each other from OnComplete. Once Tab2BtnEvent calls Smaller,
        /// GetMoneyBtn keeps pulsing between scale 0.9 and 1, half a second each way.
        /// </summary>
        private void Bigger() {
            RectTransform rtf = GetMoneyBtn.transform as RectTransform;
            rtf.DOScale(new Vector3(1f,1f,1f), 0.5f).OnComplete(()=> {
                Smaller();
            });
        }

        private void Smaller() {
            RectTransform rtf = GetMoneyBtn.transform as RectTransform;
            rtf.DOScale(new Vector3(0.9f, 0.9f, 1), 0.5f).OnComplete(() => {
                Bigger();
            });
        }

        //描述按钮
        public void DesBtnEvent() {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam() { UIName = UIDefine.Name.TiXianDes });
        }

        //提现记录
        public void RecordBtnEvent() {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Only sends the request. The view opens nothing itself here.
            NewerRedCoinMessage.Instance.SendGetRedCoinRecord();
        }

        //第1个分页按钮
        public void Tab1BtnEvent() {
            // Clicking the tab that is already active does nothing, so no work is repeated.
            if (tabType == 1) return;
            tabType = 1;
            //已经选择到的加1 就是当前选择到的index
            Model.curSelectIndex = GetSelectIndex();
            GameObjectHelper.SetActiveSilent(Select1,true);
            GameObjectHelper.SetActiveSilent(Select2, false);
            GameObjectHelper.SetActiveSilent(Tab1Text1, false);
            GameObjectHelper.SetActiveSilent(Tab1Text2, true);
            GameObjectHelper.SetActiveSilent(Tab2Text1, true);
            GameObjectHelper.SetActiveSilent(Tab2Text2, false);
            // The coin count is shown raw, and its yuan value is coin / 10000 with two decimals.
            // For example, 12345 coins shows ≈1.23元.
            RedCoinNum.text = Model.playerInfo.longData.redPackCoin.ToString();
            AboutMoney.text = string.Format("≈{0}元",(Model.playerInfo.longData.redPackCoin / 10000f).ToString("f2"));
            GameObjectHelper.SetActiveSilent(RedCoinObj,true);
            GameObjectHelper.SetActiveSilent(LingHuaObj, false);
            GameObjectHelper.SetActiveSilent(BottomCon, true);
            RefreshCashList();
        }
        //第2个分页按钮
        public void Tab2BtnEvent() {
            if (tabType==2) return;
            tabType = 2;
            // Tab 2 always starts at tier 1, no matter what the player has already withdrawn.
            Model.curSelectIndex = 1;
            RefreshLingHuaMoney();
            GameObjectHelper.SetActiveSilent(Select1, false);
            GameObjectHelper.SetActiveSilent(Select2, true);
            GameObjectHelper.SetActiveSilent(Tab1Text1, true);
            GameObjectHelper.SetActiveSilent(Tab1Text2, false);
            GameObjectHelper.SetActiveSilent(Tab2Text1, false);
            GameObjectHelper.SetActiveSilent(Tab2Text2, true);
            GameObjectHelper.SetActiveSilent(RedCoinObj, false);
            GameObjectHelper.SetActiveSilent(LingHuaObj, true);
            // The requirement lines and the video button sit in BottomCon, so they are only
            // visible on tab 1.
            GameObjectHelper.SetActiveSilent(BottomCon, false);
            RefreshCashList();
            Smaller();
        }

        /// <summary>
        /// Finds whether paymentList holds 26 and whether it holds 27, then counts the entries that
        /// equal some TableTemplateListRedCoin row's chargeID. It returns that count + 1. The count
        /// is capped at 8 when 26 is present without 27, at 6 when 26 is absent, and not capped
        /// when both are present. For example, with 26 absent and 9 matches the result is min(9, 6)
        /// + 1 = 7.
        /// </summary>
        private int GetSelectIndex() {
            int count = 0;
            bool find = false;
            bool find2 = false;
            for (int i=0;i< Model.playerInfo.intListData.paymentList.Count;i++) {
                if (Model.playerInfo.intListData.paymentList[i] == 26) {
                    find = true;
                    break;
                }
            }
            for (int i = 0; i < Model.playerInfo.intListData.paymentList.Count; i++) {
                if (Model.playerInfo.intListData.paymentList[i] == 27)
                {
                    find2 = true;
                    break;
                }
            }
            if (find) {
                if (find2) {
                    for (int i = 0; i < Model.playerInfo.intListData.paymentList.Count; i++)
                    {
                        ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateListRedCoin>(
                            delegate (TableTemplateListRedCoin tableRow)
                            {
                                // The return only leaves the callback for this table row, so the
                                // foreach still visits the other rows and each matching row adds
                                // one.
                                if (Model.playerInfo.intListData.paymentList[i] == tableRow.chargeID)
                                {
                                    count++;
                                    return;
                                }
                            });
                    }
                    return count + 1;
                }
                else {
                    int temp = 0;
                    for (int i = 0; i < Model.playerInfo.intListData.paymentList.Count; i++)
                    {
                        ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateListRedCoin>(
                            delegate (TableTemplateListRedCoin tableRow)
                            {
                                if (Model.playerInfo.intListData.paymentList[i] == tableRow.chargeID)
                                {
                                    temp++;
                                    return;
                                }
                            });
                    }
                    count = Mathf.Min(temp, 8);
                    return count + 1;
                }
            }
            else {
                int temp = 0;
                for (int i = 0; i < Model.playerInfo.intListData.paymentList.Count; i++)
                {
                    ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateListRedCoin>(
                        delegate (TableTemplateListRedCoin tableRow)
                        {
                            if (Model.playerInfo.intListData.paymentList[i] == tableRow.chargeID)
                            {
                                temp++;
                                return;
                            }
                        });
                }
                count = Mathf.Min(temp, 6);
                return count + 1;
            }
        }

        /// <summary>
        /// Does the same data work as Tab1BtnEvent but leaves the tab visuals alone, so tab 1 can
        /// be redrawn after the balance or payment list changes.
        /// </summary>
        public void RefreshTab1Con() {
            //已经选择到的加1 就是当前选择到的index
            Model.curSelectIndex = GetSelectIndex();
            RedCoinNum.text = Model.playerInfo.longData.redPackCoin.ToString();
            AboutMoney.text = string.Format("≈{0}元", (Model.playerInfo.longData.redPackCoin / 10000f).ToString("f2"));
            RefreshCashList();
        }

        public void RefreshLingHuaMoney() {
            // The amount is printed with plain ToString, not the fixed two decimals tab 1 uses.
            LingHuaNum.text = string.Format("{0}元",Model.LingHuaMoney.ToString());
        }

        //刷新提现档次
        public void RefreshCashList() {
            if (tabType == 1)
            {
                for (int i = 0; i < CashList.Length; i++)
                {
                    // On tab 1 the last cash element is hidden. The others get their 1-based
                    // position and the tab type.
                    if (i == CashList.Length - 1) {
                        GameObjectHelper.SetActiveSilent(CashList[i].gameObject, false);
                        continue;
                    }
                    CashList[i].Refresh(i+1, tabType);
                }
                GameObjectHelper.SetActiveSilent(Con1Text.gameObject, false);
                GameObjectHelper.SetActiveSilent(Con2Text.gameObject, false);
                GameObjectHelper.SetActiveSilent(VideoBtn.gameObject, false);
                // Needs both the current tier row and the one before it. Video progress is counted
                // from the previous tier. For example, with 15 videos watched, a previous row of
                // 10 and a current row of 20, the line shows 5/10.
                TableTemplateListRedCoin data = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Model.curSelectIndex);
                TableTemplateListRedCoin data2 = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Model.curSelectIndex-1);
                // A requirement of 0 means none, so its line and the video button stay hidden from
                // the reset above.
                if (data.loginDays != 0)
                {
                    GameObjectHelper.SetActiveSilent(Con1Text.gameObject, true);
                    Con1Text.text = string.Format("累计登录<color=#DB4721><b>{0}/{1}</b></color>天",Model.playerInfo.intData.loginDays, data.loginDays);
                }
                if (data.videoCount != 0)
                {
                    GameObjectHelper.SetActiveSilent(Con2Text.gameObject, true);
                    Con2Text.text = string.Format("，观看视频<color=#DB4721><b>{0}/{1}</b></color>次", Model.playerInfo.intData.videoCount - data2.videoCount, data.videoCount - data2.videoCount);
                    GameObjectHelper.SetActiveSilent(VideoBtn.gameObject, true);
                }
            }
            else
            {
                for (int i = 0; i < CashList.Length; i++)
                {
                    // Tab 2 re-enables every element, including the last one that tab 1 hides.
                    GameObjectHelper.SetActiveSilent(CashList[i].gameObject, true);
                    CashList[i].Refresh(i+1, tabType);
                }
            }
        }

        //刷新按钮
        public void RefreshBtnEvent() {
            NewerRedCoinMessage.Instance.SendLegalMoney();
        }
        //获得现金-广告位
        public void GetMoneyBtnEvent(int _type) {
            // Type 1 reports from the withdrawal view. Any other type reports from the tip popup
            // and closes it first. Both then open IBX with the player id.
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (_type == 1)
            {
                AllSDKManager.OpenTaskWallReport("tixianview");
            }
            else {
                AllSDKManager.OpenTaskWallReport("tipview");
                GameObjectHelper.SetActiveSilent(MoneyNotEnough,false);
            }
            AllSDKManager.OpenIBX(Model.GetPlayerID());
        }

        //提现按钮
        public void CashBtnEvent() {
            // A curChargeID of 0 means no tier has been chosen, so nothing is sent.
            if (Model.curChargeID == 0) {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请选择提现档位");
                return;
            }
            if (tabType == 1)
            {
                // The checks run in order, and the first one that fails shows its prompt and
                // stops: balance in yuan, login days, total videos watched, then any tier above
                // 10. Unlike the display, the video check compares the absolute count and not the
                // progress since the previous tier.
                TableTemplateListRedCoin data = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Model.curSelectIndex);
                if (data.money > (Model.playerInfo.longData.redPackCoin / 10000f))
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("余额不足");
                    return;
                }
                else if (data.loginDays > Model.playerInfo.intData.loginDays)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("登录天数不足");
                    return;
                }
                else if (data.videoCount > Model.playerInfo.intData.videoCount)
                {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("观看的视频次数不足");
                    return;
                }
                else if (Model.curSelectIndex > 10) {
                    Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现人数较多，排队申请中");
                    return;
                }
            }
            else {
                TableTemplateListPocketMoney data = ManagerMediator.DataManager.GetTableData<TableTemplateListPocketMoney>(Model.curSelectIndex);
                // On tab 2 only the balance is checked. The popup grows from scale 0 to 1.3 over
                // 0.3 seconds and shows the shortfall with two decimals. For example, a tier of
                // 1.0 against a 0.35 balance shows 0.65.
                if (data.money > Model.LingHuaMoney)
                {
                    GameObjectHelper.SetActiveSilent(MoneyNotEnough, true);
                    MoneyNotEnoughBg.localScale = Vector3.zero;
                    MoneyNotEnoughBg.DOScale(1.3f, 0.3f);
                    MoneyNotEnoughCon.text = string.Format("本次零花钱提现还差<color=#E6501A>{0}元</color>，快去赚零花钱吧！",(data.money- Model.LingHuaMoney).ToString("f2"));
                        return;
                }
            }
            // The tab is stored in Model before the request goes out, so later code can tell which
            // balance was used. OnHide sets it back to 0.
            Model.curTiXianTabType = tabType;
            NewerRedCoinMessage.Instance.SendWeChatCash(Model.curChargeID);
        }

        public void VideoBtnEvent() {
            // The first callback redraws the video progress line with the same previous-tier
            // difference as RefreshCashList. The second callback does nothing.
            Model.ShowVideNormal(()=> {
                //刷新红包页面
                TableTemplateListRedCoin data = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Model.curSelectIndex);
                TableTemplateListRedCoin data2 = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(Model.curSelectIndex-1);
                Con2Text.text = string.Format("，观看视频<color=#DB4721>{0}/{1}</color>次", Model.playerInfo.intData.videoCount - data2.videoCount, data.videoCount - data2.videoCount);
            }, () => {
                return;
            }, "tixianlookvideo", NewerRedCoinModel.VideoType.NORMAL);
        }

        public void CloseEvent() {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            // Closes this view by its own UIName, which makes OnHide run its resets.
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        protected override void OnHide()
        {
            base.OnHide();
            Model.curTiXianTabType = 0;
            Model.isShowRedCoinView = true;
        }

    }
}
