/*
 * Shows the wallet panel and its actions. On show it turns off the model's isShowRedCoinView flag,
 * removes the banner ad and animates the content in. RefreshWalletInfo then fills the level,
 * progress, remaining counts, red dots, free-claim countdown and cash-out list from the model and
 * the PiggyBankLevel table. Button handlers check daily caps and the free cooldown before sending
 * requests or opening the plan and work views. OnHide reverses the show steps and stops the
 * countdown.
 */
using DG.Tweening;
using UnityEngine;
using com.bribevex.SDK.UI;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.Game.CommonData;
using com.bribevex.Context.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class WalletUIView : NewerRedCoinBaseUIView
    {
        #region 变量

        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;

        [AutoUIInject("Bg")] public Transform Content;

        [AutoUIInject("Bg/BottomContent/ScrollRect")]
        public WalletScrollView WalletScrollRect;

        [AutoUIInject("Bottom/FreeBtn/Bg/Num")]
        public LinkImageText FreeNumText;

        [AutoUIInject("Bottom/VideoBtn/Bg/Num")]
        public LinkImageText VideoNumText;

        [AutoUIInject("Bottom/FreeBtn/RedDot")]
        public GameObject FreeRedDot;
        
        [AutoUIInject("Bottom/VideoBtn/RedDot")]
        public GameObject VideoRedDot;

        [AutoUIInject("Bg/TopContent/Progress/Icon/Level")]
        public LinkImageText WalletLevel;

        [AutoUIInject("Bg/TopContent/Progress/Slider")] 
        public Slider ProgressBar;

        [AutoUIInject("Bg/TopContent/Progress/Money")]
        public LinkImageText MoneyText;

        [AutoUIInject("Bg/TopContent/Progress/Des/TargetNum")]
        public LinkImageText TargetNum;
        
        [AutoUIInject("Bg/TopContent/Progress/Des/TargetNum/Icon/TargetNum")]
        public LinkImageText RemainNum;

        [AutoUIInject("Bg/TopContent/PlanBtn")]
        public EventTriggerListener PlanBtn;
        
        [AutoUIInject("Bg/TopContent/WorkBtn")]
        public EventTriggerListener WorkBtn;

        [AutoUIInject("Bottom/FreeBtn")]
        public EventTriggerListener FreeBtn;

        [AutoUIInject("Bottom/VideoBtn")]
        public EventTriggerListener VideoBtn;

        [AutoUIInject("Bottom/FreeBtn/Text")]
        public LinkImageText FreeBtnText;
        
        [AutoUIInject("Bg/TopContent/PlanBtn/RedDot")]
        public GameObject PlanRedDot;
        
        [AutoUIInject("Bg/TopContent/WorkBtn/RedDot")]
        public GameObject WorkRedDot;
        
        /// <summary>
        /// Table row for the next level (paperMoneyLevel + 1), loaded in RefreshWalletInfo; its
        /// targetNum drives the money text, the progress bar and the shortfall.
        /// </summary>
        private TableTemplatePiggyBankLevel data;

        #endregion

        #region 显示影藏相关

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // The flag set to false here goes back to true in OnHide, and the banner ad removed
            // here is loaded again there.
            Model.isShowRedCoinView = false;
            
            IdiomSDKManager.removeBannerAd();

            Content.localScale = Vector3.zero;
            Content.DOScale(1f, 0.3f);

            Init();
        }

        #endregion

        #region Init

        private void Init()
        {
            RefreshWalletInfo();
        }

        #endregion

        #region 事件
        
        #region WalletUI

        public void RefreshWalletInfo()
        {
            // The row key is level + 1, so at level 2 the targets come from row 3, the amount
            // needed to reach the next level.
            data = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankLevel>(Model.playerInfo.intData.paperMoneyLevel+1);
            
            // Time since the last free claim is divided by 1000 and compared with the 120
            // cooldown; if 45 has passed, the countdown starts at 75.
            var _diff = (ManagerMediator.SystemTimeManager.ServerTime - Model.playerInfo.timeData.paperMoneyFreeTime) / 1000;
            // The countdown runs only while a free claim is both cooling down and still available.
            // Any "walletfreecd" timer is removed first, so a repeated refresh does not leave an
            // earlier timer running under the same key.
            if (_diff < 120 && Model.playerInfo.intData.paperMoneyFreeCount < 3)
            {
                Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("walletfreecd");
                Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("walletfreecd", 120 - _diff, ptime =>
                {
                    // At zero the label returns to the claim text; before that it shows the
                    // remaining time as hours, minutes and seconds.
                    if (ptime <= 0)
                    {
                        FreeBtnText.text = "取钱一次";
                    }
                    else
                    {
                        FreeBtnText.text = SystemTimeManager.GetTimeHourMinuteSecondFormat((int)ptime);
                    }
                });
            }

            WalletLevel.text = string.Format("{0}级", Model.playerInfo.intData.paperMoneyLevel);
            MoneyText.text = string.Format("财富：{0}/{1}", Model.playerInfo.longData.paperMoney, data.targetNum);
            // The tween starts from the bar's current value, so a refresh animates from the old
            // ratio. The float cast keeps the division fractional: 300 of 1000 gives 0.3, not 0.
            var _beginratio = ProgressBar.value;
            var _cutRatio = (float)Model.playerInfo.longData.paperMoney / data.targetNum;
            DOTween.To(() => 
                    _beginratio,
                value => ProgressBar.value = value,
                _cutRatio, 0.5f).OnComplete(() =>
            {
                
            }); 
            TargetNum.text = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankLevel>(Model.playerInfo.intData.paperMoneyLevel+1).targetNum.ToString();
            // The shortfall is the target minus current money; 1000 - 300 shows 700.
            RemainNum.text = string.Format("即可升级，还差{0}", data.targetNum - Model.playerInfo.longData.paperMoney);
            // Remaining counts assume daily caps of 3 free and 10 video claims. These are the same
            // limits used in RefreshRedDot, FreeBtnEvent and VideoBtnEvent.
            FreeNumText.text = string.Format("今日剩余{0}次", 3 - Model.playerInfo.intData.paperMoneyFreeCount);
            VideoNumText.text = string.Format("今日剩余{0}次", 10 - Model.playerInfo.intData.paperMoneyVideoCount);
            
            RefreshRedDot();
            
            WalletScrollRect.Refresh(this);
        }

        /// <summary>
        /// Each red dot shows while its action is still open: free and video while below their
        /// caps, plan and work as the model reports.
        /// </summary>
        public void RefreshRedDot()
        {
            FreeRedDot.SetActive(Model.playerInfo.intData.paperMoneyFreeCount < 3 );
            VideoRedDot.SetActive(Model.playerInfo.intData.paperMoneyVideoCount < 10 );
            PlanRedDot.SetActive(Model.GetPlanRedDotState());
            WorkRedDot.SetActive(Model.GetWorkRedDotState());
        }

        public void PlanBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.Plan,
            });
        }
        public void WorkBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.Work,
            });
        }

        #endregion

        #region 免费领钱
        
        public void FreeBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);

            // The cap is checked before the cooldown. Only when both pass is the free reward
            // requested; neither the count nor the claim time is changed here.
            if (Model.playerInfo.intData.paperMoneyFreeCount >= 3)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("次数已用完");
                return;
            }
            var _diff = (ManagerMediator.SystemTimeManager.ServerTime - Model.playerInfo.timeData.paperMoneyFreeTime) / 1000;
            if (_diff < 120)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("CD冷却中");
                return;
            }
            NewerRedCoinMessage.Instance.SendWalletFreeReward();
        }

        #endregion

        #region 视频领钱

        public void VideoBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            
            if (Model.playerInfo.intData.paperMoneyVideoCount >= 10)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("次数已用完");
                return;
            }
            
            // The reward request is sent only from the first callback passed with the video; the
            // second callback does nothing.
            IdiomSDKManager.ShowVideo(() =>
            {
                NewerRedCoinMessage.Instance.SendVideo(NewerRedCoinModel.VideoType.PAPER_MONEY_VIDEO, 0, null);
            }, () =>
            {

            }, "rewardSuccess", "walletvideoreward");
        }
        #endregion

        #region 关闭事件

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        #endregion
        
        #endregion

        protected override void OnHide()
        {
            base.OnHide();
            Model.isShowRedCoinView = true;
            // Removing the timer stops the countdown from writing to FreeBtnText after the view is
            // hidden.
            Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("walletfreecd");
            IdiomSDKManager.loadBannerAd();
        }
    }
}
