/*
 * Runs the stamina popup. On show it resets and shows the native element, then Refresh sets the
 * fill bar and texts for one of three cases: empty, full or partial. GetTiLiEvent refills stamina
 * to the maximum after a successful reward video, or directly in debug builds. Refilling refreshes
 * the main and fill-in-the-blank screens, then closes the popup. OnHide clears the native element
 * and shows it again only when the fill-in-the-blank success UI is still active.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;


using Spine.Unity;

using com.bribevex.SDK.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.Context.UI;
using com.bribevex.nativecode;
using com.bribevex.ChannelSDK;
namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomGetTiLiUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/Cancel")] public EventTriggerListener Quit;
        [AutoUIInject("Panel/TiLiMax")] public GameObject TiLiMax;
        [AutoUIInject("Panel/GetTiLi")] public EventTriggerListener GetTiLi;
        [AutoUIInject("Panel/GetTiLi")] public Image GetTiLiIcon;
        [AutoUIInject("Panel/Title/Value")] public Text Title;
        [AutoUIInject("Panel/GetTiLi/Value")] public Text GetCount;
        [AutoUIInject("Panel/Content")] public Text Content;
        [AutoUIInject("Panel/TiLiIcon/Value")] public Image TiLiCount;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Clearing first keeps at most one native element from this call pair.
            Model.CleanNative();
            Model.ShowNative();
            Refresh();
        }

        public void Refresh()
        {
            // The cast avoids integer division. For example, TiLi 3 with a maximum of 5 gives 0.6
            // rather than 0.
            TiLiCount.fillAmount = Model.TiLi / (float)Singleton<IdiomModel>.Instance.MaxTiLiCount;
            // When stamina is full, TiLiMax shows and the get button hides.
            var val = Model.TiLi >= Singleton<IdiomModel>.Instance.MaxTiLiCount;
            GameObjectHelper.SetActiveSilent(TiLiMax, val);
            GameObjectHelper.SetActiveSilent(GetTiLi.gameObject, !val);
            // The empty and partial cases set GetCount with LookVideoGetTiLiCount. The full case
            // leaves GetCount untouched because its button is hidden.
            if (Model.TiLi <= 0)
            {
                LanguageManager.SetText(Title, ManagerMediator.TextDict.GetString(TextDictType.TiLiUseUp));
                LanguageManager.SetText(Content, ManagerMediator.TextDict.GetString(TextDictType.LookVideoGetTiLiHint));
                LanguageManager.SetText(GetCount, ManagerMediator.TextDict.GetString(TextDictType.GetTiLi, Singleton<IdiomModel>.Instance.LookVideoGetTiLiCount));
            }
            else if (Model.TiLi >= Singleton<IdiomModel>.Instance.MaxTiLiCount)
            {
                LanguageManager.SetText(Title, ManagerMediator.TextDict.GetString(TextDictType.LookVideoGetTiLi));
                LanguageManager.SetText(Content, ManagerMediator.TextDict.GetString(TextDictType.TiLiFull));
            }
            else
            {
                LanguageManager.SetText(Title, ManagerMediator.TextDict.GetString(TextDictType.LookVideoGetTiLi));
                LanguageManager.SetText(Content, ManagerMediator.TextDict.GetString(TextDictType.LookVideoGetTiLiHint));
                LanguageManager.SetText(GetCount, ManagerMediator.TextDict.GetString(TextDictType.GetTiLi, Singleton<IdiomModel>.Instance.LookVideoGetTiLiCount));
            }
        }

        public void GetTiLiEvent()
        {
            // Nothing happens once stamina is at the maximum.
            if (Model.TiLi >= Singleton<IdiomModel>.Instance.MaxTiLiCount) return;

            // Debug builds skip the video and grant immediately.
            if (NativeCodeGlobalInterface.IsDebug())
            {
                showVideoSuccess();
                return;
            }

            if (IdiomSDKManager.isVideoReady())
            {
                IdiomSDKManager.showVideo(showVideoSuccess, showVideoFail);
            }
            else
            {
                // When no video is ready, it only reloads; no stamina is given and the player must
                // tap again.
                IdiomSDKManager.reloadVideo();
            }
        }

        private void showVideoSuccess()
        {
            // Passes the maximum count to SetTiLi, then refreshes both screens before closing this
            // popup.
            Model.SetTiLi(Singleton<IdiomModel>.Instance.MaxTiLiCount);
            SignalManager.ViewSignalManager.IdiomMainUIRefreshSignal.Dispatch();
            SignalManager.ViewSignalManager.IdiomFillInTheBlankSuccessUIRefreshSignal.Dispatch();
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
        }

        /// <summary>
        /// A failed video changes nothing and the popup stays open.
        /// </summary>
        private void showVideoFail()
        {
        }

        protected override void OnHide()
        {
            base.OnHide();
            // The native element is always cleared here and restored only while the
            // fill-in-the-blank success UI is active.
            Model.CleanNative();
            if (Singleton<UIModel>.Instance.IsUIActive(UI.UIDefine.Name.IdiomFillInTheBlankSuccess))
                Model.ShowNative();
        }
    }
}
