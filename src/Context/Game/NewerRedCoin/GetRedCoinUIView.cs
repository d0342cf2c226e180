/*
 * Popup where the player claims a red coin amount either once or three times after watching a
 * video. The viewType show parameter picks the branch. MAIN spends a free claim and stamps the
 * claim time. WIN spends a video claim and moves a view counter. Other values except 1 just add
 * the coins. Each branch sends the claim with an operate reason, adds the coins to the local
 * redPackCoin total, then dispatches the refresh signals. It finally swaps this popup for the coin
 * reward popup, passing the final amount.
 */
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GetRedCoinUIView : NewerRedCoinBaseUIView
    {
        [AutoUIInject("Bg")] public Transform Content;
        [AutoUIInject("Bg/RecText")] public LinkImageText RecText;
        [AutoUIInject("Bg/Reward/Num")] public LinkImageText Num;
        [AutoUIInject("Bg/ThreeRecBtn")] public EventTriggerListener ThreeRecBtn;
        [AutoUIInject("Bg/CloseBtn")] public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/RecBtn")] public EventTriggerListener RecBtn;
        private int redCoinNum;

        /// <summary>
        /// Compared against ViewType values, plus the literal 1, to pick the claim branch; -1 when
        /// the parameter is absent.
        /// </summary>
        private int viewType;
        
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Model.isShowRedCoinView = false;
            // The content starts at zero scale and tweens to full size over 0.3 s.
            Content.localScale = Vector3.zero;
            Content.DOScale(1, 0.3F);
            Init();
        }

        private void Init()
        {
             redCoinNum = ShowParams.GetParam<int>(0, -1);
             viewType = ShowParams.GetParam<int>(1, -1);
            Num.text = redCoinNum.ToString();
            // For example, 3000 coins shows 0.30.
            RecText.text = string.Format("领取后可获得：{0}元", (redCoinNum/10000.0f).ToString("f2"));
            // Invoke resolves ShowCloseBtn by name, so the close button appears after three
            // seconds.
            Invoke("ShowCloseBtn",3);
        }

        /// <summary>
        /// The triple claim mirrors RecRedEvent, but each branch runs only in the video success
        /// callback and multiplies the amount by three. The failure callbacks are empty, so a
        /// failed video changes nothing.
        /// </summary>
        public void ThreeRecRedEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            if (viewType == (int)NewerRedCoinModel.ViewType.MAIN)
            {
                Model.ShowVideNormal(() =>
                {
                    NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum * 3,
                        TableTemplateOperateReason.OperateReasons[1].Name);
                    // The local total is raised before TowerMainRedPacketMoneySignal is
                    // dispatched, so listeners receive the new total.
                    Model.playerInfo.longData.redPackCoin += redCoinNum * 3;
                    Model.AddFreeRecRedNum(-1);
                    // The free claim time is stamped only once the video has finished.
                    Model.SetLastFreeRecRedTime(ManagerMediator.SystemTimeManager.ServerTime); //广告结束，设置上次领取红包时间
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.Dispatch(Model.GetFreeRecRedNum());
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                    OpenRedCoinReward(3);
                }, () =>
                {
                }, "videoThreeRedPackCoinFiveEveryDay",NewerRedCoinModel.VideoType.NORMAL);
            }
            else if (viewType == (int)NewerRedCoinModel.ViewType.WIN)
            {
                Model.ShowVideNormal(() =>
                {
                    // When the counter has reached the configured count, the count is subtracted
                    // and the reward popup is asked to show a full-screen picture. For example,
                    // with a count of 3 and a counter of 3, the counter goes to 0 and the picture
                    // shows. With a counter of 1 the other branch raises it to 2 and no picture
                    // shows.
                    if (Model.GetVideoRecCount()>=ConfigManager.AppInfoConfig.GetOpenADByRedViewCount())
                    {
                        NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum * 3,
                            TableTemplateOperateReason.OperateReasons[0].Name);
                        Model.playerInfo.longData.redPackCoin += redCoinNum * 3;
                        Model.AddVideoRecRedNum(-1);
                        Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.Dispatch(Model.GetVideoRecRedNum());
                        Model.AddVideoRecCount(-ConfigManager.AppInfoConfig.GetOpenADByRedViewCount());
                        Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                        OpenRedCoinReward(3,true);
                    }
                    else
                    {
                        NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum * 3,
                            TableTemplateOperateReason.OperateReasons[0].Name);
                        Model.playerInfo.longData.redPackCoin += redCoinNum * 3;
                        Model.AddVideoRecCount(1);
                        Model.AddVideoRecRedNum(-1);
                        Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.Dispatch(Model.GetVideoRecRedNum());
                        Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                        OpenRedCoinReward(3);
                    }
                }, () =>
                {
                }, "videoThreeRedPackCoinLeiji",NewerRedCoinModel.VideoType.NORMAL);
            }
            else if (viewType != 1)
            {
                Model.ShowVideNormal(() =>
                {
                    NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum * 3,
                        TableTemplateOperateReason.OperateReasons[2].Name);
                    Model.playerInfo.longData.redPackCoin += redCoinNum * 3;
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                    OpenRedCoinReward(3);
                }, () =>
                {
                }, "videoThreeRedPackCoinPassLevel",NewerRedCoinModel.VideoType.NORMAL);
            }
        }

        /// <summary>
        /// The single claim applies at once, with no video. Each branch returns before the later
        /// branches can run.
        /// </summary>
        public void RecRedEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            if (viewType == (int)  NewerRedCoinModel.ViewType.MAIN)
            {
                NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum,
                    TableTemplateOperateReason.OperateReasons[1].Name);
                Model.playerInfo.longData.redPackCoin += redCoinNum;
                Model.AddFreeRecRedNum(-1);
                // Stamps the server time as the last free claim.
                Model.SetLastFreeRecRedTime(ManagerMediator.SystemTimeManager.ServerTime);
                Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRecRedSignal.Dispatch(Model.GetFreeRecRedNum());
                Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                OpenRedCoinReward(1);
                return;
            }
            
            if (viewType == (int) NewerRedCoinModel.ViewType.WIN)
            {
                // Uses the same counter rule as the triple claim: reaching the configured count
                // resets the counter by that amount and flags the full-screen picture, otherwise
                // the counter goes up by one.
                if (Model.GetVideoRecCount()>=ConfigManager.AppInfoConfig.GetOpenADByRedViewCount())
                {
                    NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum,
                        TableTemplateOperateReason.OperateReasons[0].Name);
                    Model.playerInfo.longData.redPackCoin += redCoinNum;
                    Model.AddVideoRecRedNum(-1);
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.Dispatch(Model.GetVideoRecRedNum());
                    Model.AddVideoRecCount(-ConfigManager.AppInfoConfig.GetOpenADByRedViewCount());
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                    OpenRedCoinReward(1,true);
                }
                else
                {
                    NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum,
                        TableTemplateOperateReason.OperateReasons[0].Name);
                    Model.playerInfo.longData.redPackCoin += redCoinNum;
                    Model.AddVideoRecCount(1);
                    Model.AddVideoRecRedNum(-1);
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRecRedSignal.Dispatch(Model.GetVideoRecRedNum());
                    Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                    OpenRedCoinReward(1);
                }
            }
            else if (viewType != 1)
            {
                NewerRedCoinMessage.Instance.SendGetRedCoinWay(redCoinNum,
                    TableTemplateOperateReason.OperateReasons[2].Name);
                Model.playerInfo.longData.redPackCoin += redCoinNum;
                Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.TowerMainRedPacketMoneySignal.Dispatch(Model.playerInfo.longData.redPackCoin);
                OpenRedCoinReward(1);
            }
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        private void ShowCloseBtn()
        {
            GameObjectHelper.SetActiveSilent(CloseBtn.gameObject, true);
        }
        
        /// <summary>
        /// The multiplier only scales the amount passed on. Coins were already added by the caller.
        /// The two show parameters match what GetCoinRewardUIView reads: the amount at index 0 and
        /// the picture flag at index 1.
        /// </summary>
        private void OpenRedCoinReward(int _bet,bool isShowFullScreenPic = false)
        {
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.GetCoinReward,
                ShowParams = new object[] {redCoinNum * _bet,isShowFullScreenPic},
            });
        }
        
        /// <summary>
        /// Resets the model timer and raises the red coin view flag that InitAfterShow lowered.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            Model.curTime = 0;
            Model.isShowRedCoinView = true;
        }
    }
}
