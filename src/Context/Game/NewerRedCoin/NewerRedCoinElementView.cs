/*
 * Runs the red coin panel of the main screen, with all shared state kept on the NewerRedCoinModel
 * singleton. InitNewerRedCoin resets the timers, may open the sign-in window, starts the avatar
 * download and fills the labels and red dots. NewerRedCoinUpdate advances two timers by
 * Time.deltaTime on each call. One timer grants a video red packet and opens the reward window on
 * a configured interval. The other adds online time once a second while counting is enabled. The
 * button handlers open other windows through UISignalManager, and the Refresh methods mirror model
 * values into the UI.
 */
using System.Collections;
using System.Collections.Generic;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Common.Info;
using com.bribevex.Context.UI;
using com.bribevex.Module.Crash;
using com.bribevex.SDK;
using com.bribevex.SDK.DataAnalysis;
using com.bribevex.SDK.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class NewerRedCoinElementView : UIElementView
    {   
    	[AutoUIInject("FreeBtn")] public EventTriggerListener FreeBtn;
        [AutoUIInject("SignBtn")] public EventTriggerListener SignBtn;
        [AutoUIInject("WalletBtn")] public EventTriggerListener WalletBtn;
        [AutoUIInject("VideoBtn")] public EventTriggerListener VideoBtn;
        [AutoUIInject("LingHuaBtn")] public EventTriggerListener LingHuaBtn;
        [AutoUIInject("CashBtn")] public EventTriggerListener CashBtn;
        [AutoUIInject("FreeBtn/RemainNum/Text")] public LinkImageText FreeText;
        [AutoUIInject("VideoBtn/Text")] public LinkImageText VideoText;
        [AutoUIInject("Money/Value")] public LinkImageText NewerRedCoinMoney;
        [AutoUIInject("HeadBg/HeadMask/HeadIcon")] public Image HeadIcon;
        [AutoUIInject("FreeBtn/RedDot")] public GameObject FreeRedDot;
        [AutoUIInject("SignBtn/RedDot")] public GameObject SignRedDot;
        [AutoUIInject("WalletBtn/RedDot")] public GameObject WalletRedDot;
        [AutoUIInject("VideoBtn/RedDot")] public GameObject VideoRedDot;
        [AutoUIInject("LingHuaBtn/RedDot")] public GameObject LingHuaRedDot;
        [AutoUIInject("CashBtn/RedDot")] public GameObject CashRedDot;
        public NewerRedCoinElementView(Transform elementViewTransform , EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {

        }

        /// <summary>
        /// Both timers restart at zero, so the first timed popup comes a full configured interval
        /// after this call. Any open GetRedCoin window is closed first.
        /// </summary>
        public void InitNewerRedCoin()
        {
        	Singleton<NewerRedCoinModel>.Instance.curTime = 0;
            Singleton<NewerRedCoinModel>.Instance.curOnlineTime = 0;
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.GetRedCoin);
            // The first-login state is read before SetFirstLoginState(1) writes it. So the value
            // as it was on entry decides whether the sign-in window opens. It opens only while
            // signing is pending and IdiomSDKManager.IsAllNotHave() is false.
            if (Singleton<NewerRedCoinModel>.Instance.GetFirstLoginState() == 1 && Singleton<NewerRedCoinModel>.Instance.GetSignRedDotState() && !IdiomSDKManager.IsAllNotHave())
            {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.SevenDaySign });
        	}
            Singleton<NewerRedCoinModel>.Instance.SetFirstLoginState(1);
            // The avatar loads asynchronously through a static coroutine runner, so the labels and
            // red dots below are filled before the head icon arrives.
            ContextEntranceUtils.StaticStartCoroutine(LoadHeadIcon());
            SetNewerRedCoinMoney(Singleton<NewerRedCoinModel>.Instance.playerInfo.longData.redPackCoin);
        	RefreshVideoNum(Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum());
        	RefreshFreeNum(Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum());
        	RefreshFreeRedDot();
        	RefreshVideoRedDot();
        	RefreshTiXianRedDot();
        	RefreshWalletRedDot();
        	RefreshSignRedDot();
        }

        /// <summary>
        /// Each call adds the frame's Time.deltaTime to both timers, so they measure time across
        /// calls to this method.
        /// </summary>
        public void NewerRedCoinUpdate()
        {
            Singleton<NewerRedCoinModel>.Instance.curTime += Time.deltaTime;
            Singleton<NewerRedCoinModel>.Instance.curOnlineTime += Time.deltaTime;
            // When the timer reaches the configured interval it resets to 0 rather than
            // subtracting, so overshoot is dropped. With a 60-second interval and curTime at
            // 60.02, the next grant is again 60 seconds away. A grant happens only if the popup
            // flag is set, IsAllNotHave() is false and the main UI is on top. Otherwise the tick
            // is skipped but still saved.
            if(Singleton<NewerRedCoinModel>.Instance.curTime >= ConfigManager.AppInfoConfig.GetOpenRedCoinTime())
            {
                Singleton<NewerRedCoinModel>.Instance.curTime = 0;
                if (Singleton<NewerRedCoinModel>.Instance.isShowRedCoinView && !IdiomSDKManager.IsAllNotHave() && Singleton<NewerRedCoinModel>.Instance.IsTopUIMain())
                {
                    Singleton<NewerRedCoinModel>.Instance.AddVideoRecRedNum(1);
                	RefreshVideoNum(Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum());
                    // Random.Range with int bounds excludes the upper bound, so a list of 4
                    // amounts yields index 0–3. The list must be non-empty. The trailing 3 is the
                    // same value VideoBtnEvent passes, while FreeBtnEvent passes 2.
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                    {
                        UIName = UIDefine.Name.GetRedCoin,
                        ShowParams = new object[] { Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList[UnityEngine.Random.Range(0,Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList.Count)], 3 }
                    });
                }
                // Base info is saved on every elapsed interval, whether or not a packet was
                // granted.
                Singleton<NewerRedCoinModel>.Instance.SaveBaseInfo();
            }
            // AddOnlineTime runs at most once per call, and the counter resets to 0. A 1.5-second
            // gap adds once and the extra half second is lost. While isWorkTimeCountDown is false
            // the counter keeps growing, then adds only once when counting resumes.
            if(Singleton<NewerRedCoinModel>.Instance.curOnlineTime >= 1 && Singleton<NewerRedCoinModel>.Instance.isWorkTimeCountDown)
            {
                Singleton<NewerRedCoinModel>.Instance.curOnlineTime = 0;
                Singleton<NewerRedCoinModel>.Instance.AddOnlineTime();
            }
        }

        /// <summary>
        /// Downloads the avatar from the model's URL. On success it cuts a 132×132 sprite from the
        /// texture's bottom-left corner, pivoted at the center, and only then calls
        /// SetIsNeedInit(1). The request is disposed on both success and failure.
        /// </summary>
        private IEnumerator LoadHeadIcon()
        {
            UnityWebRequest webRequest = UnityWebRequestTexture.GetTexture(Singleton<NewerRedCoinModel>.Instance.GetAvater());
            yield return webRequest.SendWebRequest();
            if (!webRequest.isNetworkError && !webRequest.isHttpError)
            {
                Sprite s = Sprite.Create(DownloadHandlerTexture.GetContent(webRequest),
                    new Rect(0, 0, 132, 132), new Vector2(0.5f, 0.5f));
                HeadIcon.sprite = s;
                Singleton<NewerRedCoinModel>.Instance.SetIsNeedInit(1);
            }
            webRequest.Dispose();
        }

        /// <summary>
        /// Sends the legal money message before opening the TiXian window.
        /// </summary>
        public void CashBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            NewerRedCoinMessage.Instance.SendLegalMoney();
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.TiXian,
            });
        }

        public void SignBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.SevenDaySign,
            });
        }

        public void WalletBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.Wallet,
            });
        }

        /// <summary>
        /// With no video packets left, a prompt is shown and nothing opens. Otherwise a random
        /// amount from videoRecRedMoneyList opens the reward window with 3. The count is not
        /// lowered here.
        /// </summary>
        public void VideoBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum() <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("没有红包可领取");
                return;
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.GetRedCoin,
                ShowParams = new object[] { Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList[UnityEngine.Random.Range(0, Singleton<NewerRedCoinModel>.Instance.videoRecRedMoneyList.Count)], 3 }
            });
        }

        public void LingHuaBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // Opens the task wall with the player's ID and reports it with the "mainview" source
            // tag.
            AllSDKManager.OpenIBX(Singleton<NewerRedCoinModel>.Instance.GetPlayerID());
            AllSDKManager.OpenTaskWallReport("mainview");
        }

        /// <summary>
        /// Same flow as VideoBtnEvent, but it uses the free packet count and freeRecRedMoneyList
        /// and passes 2.
        /// </summary>
        public void FreeBtnEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            if (Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum() <= 0)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("今天次数已用完");
                return;
            }
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = UIDefine.Name.GetRedCoin,
                ShowParams = new object[] { Singleton<NewerRedCoinModel>.Instance.freeRecRedMoneyList[UnityEngine.Random.Range(0, Singleton<NewerRedCoinModel>.Instance.freeRecRedMoneyList.Count)], 2 }
            });
        }

        public void SetNewerRedCoinMoney(long _num)
        {
            NewerRedCoinMoney.text = _num.ToString();
        }

        public void RefreshFreeNum(int _num)
        {
            FreeText.text = string.Format("{0}" , _num);
        }

        /// <summary>
        /// The video count shows with an "x" prefix, so 5 becomes "x5", while the free count shows
        /// as the bare number.
        /// </summary>
        public void RefreshVideoNum(int _num)
        {
            VideoText.text = string.Format("x{0}" , _num);
        }

        public void RefreshSignRedDot()
        {
            SignRedDot.SetActiveSilent(Singleton<NewerRedCoinModel>.Instance.GetSignRedDotState());
        }

        public void RefreshWalletRedDot()
        {
            WalletRedDot.SetActiveSilent(Singleton<NewerRedCoinModel>.Instance.GetWalletRedDotState());
        }

        public void RefreshTiXianRedDot()
        {
            CashRedDot.SetActiveSilent(Singleton<NewerRedCoinModel>.Instance.GetTiXianRedDotState());
        }

        /// <summary>
        /// The free and video red dots show exactly when their counts are above zero. The other
        /// three dots take boolean states computed by the model.
        /// </summary>
        public void RefreshFreeRedDot()
        {
            FreeRedDot.SetActiveSilent(Singleton<NewerRedCoinModel>.Instance.GetFreeRecRedNum() > 0);
        }

        public void RefreshVideoRedDot()
        {
            VideoRedDot.SetActiveSilent(Singleton<NewerRedCoinModel>.Instance.GetVideoRecRedNum() > 0);
        }
    }
}
