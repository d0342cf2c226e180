/*
 * Shows the plan panel by scaling its content in and then filling the plan list. The mediator
 * routes refresh signals to RefreshPlan, reward signals to RewardEffect and the close button to
 * CloseEvent, which asks the UI manager to close this view by name.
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
    public class PlanUIView : NewerRedCoinBaseUIView
    {
        #region 变量

        [AutoUIInject("Bg/CloseBtn")]
        public EventTriggerListener CloseBtn;
        
        [AutoUIInject("Bg")] public Transform Content;

        [AutoUIInject("Bg/ScrollRect")]
        public PlanScrollView PlanScrollRect;

        [AutoUIInject("Bg/CoinEffect")] 
        public Transform CoinEffect;
        #endregion

        #region 显示影藏相关

        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            // Scale is forced to zero first so DOScale grows the panel from nothing to full size
            // over 0.3 seconds.
            Content.localScale = Vector3.zero;
            Content.DOScale(1f, 0.3f);
            
            Init();
        }
        
        #endregion

        #region Init
        private void Init()
        {
            RefreshPlan();
        }

        #endregion

        #region Plan

        public void RefreshPlan()
        {
            PlanScrollRect.Refresh();
        }

        /// <summary>
        /// Shows "+amount" on the coin effect, for example 50 becomes "+50". It moves the effect to
        /// local y 50 over one second and fades text and icon over two. When the icon fade ends,
        /// the effect is hidden, moved back to the origin and both alphas return to 1, so the next
        /// call starts from the same state.
        /// </summary>
        public void RewardEffect(int _money)
        {
            CoinEffect.gameObject.SetActive(true);
            CoinEffect.GetChild(0).GetComponent<LinkImageText>().text = string.Format("+{0}", _money);
            CoinEffect.DOLocalMoveY(50, 1f);
            CoinEffect.GetChild(0).GetComponent<LinkImageText>().DOFade(0, 2f);
            CoinEffect.GetChild(0).GetChild(0).GetComponent<Image>().DOFade(0, 2f).OnComplete(()=>
            {
                CoinEffect.gameObject.SetActive(false);
                CoinEffect.localPosition = Vector3.zero;
                CoinEffect.GetChild(0).GetComponent<LinkImageText>().DOFade(1, 0f);
                CoinEffect.GetChild(0).GetChild(0).GetComponent<Image>().DOFade(1, 0f);
            });
        }

        #endregion

        #region 关闭事件

        public void CloseEvent()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
            
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        #endregion
    }
}
