/*
 * Runs the sign-in window with two tracks: a 10-day cash sign and a 7-day red packet sign, both
 * read from the model's playerInfo.intData. Showing the window clears isShowRedCoinView and hiding
 * it sets the flag again. Refresh methods set the button states, texts and day cells. Sign clicks
 * check limits and today's status, then play a normal video. Only when the video completes do they
 * record which sign started and send the sign request.
 */
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Common.Info;
using com.bribevex.Context.Home;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class SevenDaySignUIView : NewerRedCoinBaseUIView
    {
        [AutoUIInject("Bg/Content/CloseBtn")] public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/Content/TenSign/SignBtn")] public EventTriggerListener TenSignBtn;
        [AutoUIInject("Bg/Content/SevenSign/SignBtn")] public EventTriggerListener SevenSignBtn;
        [AutoUIInject("Bg/Content/TenSign/DesBg/Text3")] public LinkImageText TenSignText;
        [AutoUIInject("Bg/Content/SevenSign/Day?", 1, 7)] public DaySignElement[] DayList;

        /// <summary>
        /// A flag of the same name gates the timed reward popup in NewerRedCoinUpdate, so timed
        /// popups stay off while this window is shown.
        /// </summary>
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Model.isShowRedCoinView = false;
            Init();
        }

        private void Init()
        {
            RefreshTenSign();
            RefreshSevenSign();
        }

        /// <summary>
        /// Only the Button component is disabled here, and the click handlers check the same status
        /// again before acting.
        /// </summary>
        public void RefreshTenSign()
        {
            TenSignText.text = string.Format("已连续签到{0}/10天" , Model.playerInfo.intData.cashSignDays);
            if(Model.playerInfo.intData.cashSignStatus == 1)
            {
                TenSignBtn.GetComponent<Button>().enabled = false;
                TenSignBtn.transform.Find("Text").GetComponent<Text>().text = "已签到";
            }
            else
            {
                TenSignBtn.GetComponent<Button>().enabled = true;
                TenSignBtn.transform.Find("Text").GetComponent<Text>().text = "签到";
            }
        }

        public void RefreshSevenSign()
        {
            // The button also locks once all 7 days are signed, even if today's status is not 1.
            if(Model.playerInfo.intData.redPackCoinSignStatus == 1 || Model.playerInfo.intData.redPackCoinSignDays >= 7)
            {
                SevenSignBtn.GetComponent<Button>().enabled = false;
                SevenSignBtn.transform.Find("Text").GetComponent<Text>().text = "已签到";
            }
            else
            {
                SevenSignBtn.GetComponent<Button>().enabled = true;
                SevenSignBtn.transform.Find("Text").GetComponent<Text>().text = "签到";
            }
            // DayList holds the Day1–Day7 cells, so DayList[0] is refreshed as day 1.
            for (int i = 0; i < DayList.Length; i++)
            {
                DayList[i].Refresh(i+1);
            }
        }

        /// <summary>
        /// The day limit is checked before today's status, so after 10 days the queue prompt shows
        /// even when today is unsigned.
        /// </summary>
        public void TenSignBtnEvent()
        {
            if(Model.playerInfo.intData.cashSignDays >= 10)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现人数较多，排队申请中");
                return;                
            }
            if(Model.playerInfo.intData.cashSignStatus == 1)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("今日已签到");
                return;                
            }
            // The first callback runs after the video. It sets signState to 10 before sending, so
            // the sign that started is recorded first. The second callback does nothing, so an
            // unfinished video sends no request.
            Model.ShowVideNormal(()=>{
                Model.signState = 10;
                NewerRedCoinMessage.Instance.SendTenDaySign();
            },()=>{},"tensignvideo" , NewerRedCoinModel.VideoType.NORMAL);
        }

        public void SevenSignBtnEvent()
        {
            if(Model.playerInfo.intData.redPackCoinSignDays >= 7)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("奖励已领取完毕");
                return;
            }
            if(Model.playerInfo.intData.redPackCoinSignStatus == 1)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("已签到");
                return;
            }
            // Same flow as the ten-day sign, with signState 7 and the seven-day sign request.
            Model.ShowVideNormal(()=>{
                Model.signState = 7;
                NewerRedCoinMessage.Instance.SendSevenDaySign();
            },()=>{},"sevensignvideo" , NewerRedCoinModel.VideoType.NORMAL);
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }
        /// <summary>
        /// The flag is set again on hide so that timed reward popups resume once this window is
        /// gone.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            Model.isShowRedCoinView = true;
        }
    }
}
