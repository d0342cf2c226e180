/*
 * A description popup with no dynamic content: on show it pops in the Bg panel over 0.3 seconds,
 * and the close button plays the close sound and dispatches CloseUISignal with this view's UIName.
 */
using com.bribevex.Common;
using com.bribevex.Configure;
using com.bribevex.Context;
using com.bribevex.Context.Audio;
using com.bribevex.Context.UI;
using com.bribevex.Models;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.ThirdParty.Statistics;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class TiXianDesUIView : NewerRedCoinBaseUIView
    {
        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;

        [AutoUIInject("Bg")] 
        public Transform Content;
        
        
        protected override void InitAfterShow() 
        {
            base.InitAfterShow();  
            // Starting from zero scale makes each showing replay the pop-in.
            Content.localScale = Vector3.zero;
            Content.DOScale(1,0.3f);
        }
        
        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            Singleton<Context.UI.UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }
    }
}
