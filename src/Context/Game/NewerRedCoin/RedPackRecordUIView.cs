/*
 * Shows the red-coin record popup. On show it grows the Bg panel from zero scale, fills the record
 * list and prints the app version; closing plays a sound and asks the UI signal manager to close
 * this UI by its UIName.
 */
using System;
using com.bribevex.Common;
using com.bribevex.Configure;
using com.bribevex.Context.Audio;
using com.bribevex.Context.UI;
using com.bribevex.Models;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.ThirdParty.Statistics;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class RedPackRecordUIView : NewerRedCoinBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;

        [AutoUIInject("Bg")] 
        public Transform Content;
        
        [AutoUIInject("Bg/ScrollRect")]
        public RecordScrollView RecordScrollRect;

        [AutoUIInject("Bg/Version")]
        public LinkImageText VersionText;

        protected override void InitAfterShow() 
        {
            base.InitAfterShow();  
            // Scale is forced to zero before the 0.3-second DOTween scale to 1, so the panel pops
            // in from nothing on every showing, even if it was left at full size.
            Content.localScale = Vector3.zero;
            Content.DOScale(1,0.3f);
            Init();
        }
        
        private void Init()
        {
            RecordScrollRect.Refresh();
            // The label reads 当前版本： (current version) followed by the Android app version string.
            this.VersionText.text = $"当前版本：{Common.Version.GetAndroidAppVersion()}";
        }

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<Context.UI.UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }
    }
}
