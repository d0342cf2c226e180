/*
 * Popup that shows a paper coin gain and offers a larger claim after a rewarded video. It reads
 * the coin count, a video type and a task id from its show parameters, and that type drives the
 * button label, the message sent after the video and the reward sent on close. The close button
 * appears three seconds after showing.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GetPaperCoinUIView : NewerRedCoinBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")] public EventTriggerListener CloseBtn;
        [AutoUIInject("Bg/RecBtn")] public EventTriggerListener RecBtn;
        [AutoUIInject("Bg/Num")] public LinkImageText Num;
        [AutoUIInject("Bg/RecBtn/Text")] public LinkImageText RecBtnText;

        private int paperCoinNum;

        private NewerRedCoinModel.VideoType videoType;
        private int taskID;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Init();
        }

        private void Init()
        {
            paperCoinNum = ShowParams.GetParam<int>(0, -1);
            // Missing parameters fall back to a video type of NORMAL and a task id of -1.
            videoType = ShowParams.GetParam<NewerRedCoinModel.VideoType>(1, NewerRedCoinModel.VideoType.NORMAL);
            taskID = ShowParams.GetParam<int>(2, -1);
            
            Num.text = string.Format("+{0}", paperCoinNum);
            // Invoke finds the method by its name string, so renaming ShowCloseBtn would stop the
            // close button from appearing.
            Invoke("ShowCloseBtn",3f);
            switch (videoType)
            {
                default:
                    break;
                // TASK always labels the button 1500, whatever the count.
                case NewerRedCoinModel.VideoType.TASK:
                    RecBtnText.text = string.Format("领取 {0}",1500);
                    break;
                // The free-video label is twenty times the count: 50 paper coins shows 1000.
                case NewerRedCoinModel.VideoType.PAPER_MONEY_FREE_VIDEO:
                    RecBtnText.text = string.Format("领取 {0}",paperCoinNum * 20);
                    break;
                case NewerRedCoinModel.VideoType.PAPER_MONEY_VIDEO:
                case NewerRedCoinModel.VideoType.NORMAL:
                    break;
            }
        }

        private void ShowCloseBtn()
        {
            GameObjectHelper.SetActiveSilent(CloseBtn.gameObject, true);
        }

        public void RecBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // The message is sent only from the success callback, and only for TASK, which
            // includes the task id, and PAPER_MONEY_FREE_VIDEO. The failure callback does nothing,
            // and the popup stays open either way.
            ChannelSDK.IdiomSDKManager.ShowVideo(() =>
            {
                switch (videoType)
                {
                    default:
                        break;
                    case NewerRedCoinModel.VideoType.TASK:
                        NewerRedCoinMessage.Instance.SendVideo(videoType,taskID);
                        break;
                    case NewerRedCoinModel.VideoType.PAPER_MONEY_FREE_VIDEO:
                        NewerRedCoinMessage.Instance.SendVideo(videoType );
                        break;
                    case NewerRedCoinModel.VideoType.PAPER_MONEY_VIDEO:
                    case NewerRedCoinModel.VideoType.NORMAL:
                        break;
                }
            }, () =>
            {

            }, "papercoinreward");
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            // Only TASK sends the work-or-plan reward for its task id before the popup closes.
            switch (videoType)
            {
                case NewerRedCoinModel.VideoType.TASK:
                    NewerRedCoinMessage.Instance.SendWorkOrPlanReward(taskID);
                    break;
                case NewerRedCoinModel.VideoType.PAPER_MONEY_VIDEO:
                case NewerRedCoinModel.VideoType.PAPER_MONEY_FREE_VIDEO:
                case NewerRedCoinModel.VideoType.NORMAL:
                    break;
            }
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }
    }
}
