/*
 * View for the agreement dialog. It exposes four buttons found by path and opens the privacy and
 * service pages with Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Player
{
    public class PrivateAgreementUIView : PlayerBaseUIView
    {
        [AutoUIInject("Panel/Sure")] public EventTriggerListener Sure;
        [AutoUIInject("Panel/Cancel")] public EventTriggerListener Cancel;
        [AutoUIInject("Panel/Tip/Service")] public EventTriggerListener Service;
        [AutoUIInject("Panel/Tip/Private")] public EventTriggerListener Private;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
        }

        public void OpenPrivate()
        {
            Application.OpenURL("https://cdn.gamestudio.example/notice/private.html");
        }

        public void OpenService()
        {
            Application.OpenURL("https://cdn.gamestudio.example/notice/service.html");
        }
    }
}
