/*
 * View for the real-name dialog with two buttons and two input fields. Each field's path is
 * injected twice, once as the InputField and once as the click listener the mediator uses to open
 * the keyboard.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Player
{
    public class RealNameAuthenticationUIView : PlayerBaseUIView
    {
        [AutoUIInject("Panel/Cancel")] public EventTriggerListener Cancel;
        [AutoUIInject("Panel/Sure")] public EventTriggerListener Sure;
        [AutoUIInject("Panel/NameInputField")] public InputField NameInputField;
        [AutoUIInject("Panel/IDNumberInputField")] public InputField IDNumberInputField;
        [AutoUIInject("Panel/NameInputField")] public EventTriggerListener NameClick;
        [AutoUIInject("Panel/IDNumberInputField")] public EventTriggerListener NumberClick;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();


        }
    }
}
