/*
 * Sets up the purchase confirmation box after it is shown. It wires the left and right buttons to
 * the cancel and confirm actions, fills in the title and cost text, and turns the Quit backdrop
 * into a blurred screenshot. If no parameters are present, none of this is done, including the
 * blur.
 */
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class MessageBoxBuyUIView : UIBaseUIView
    {
        [AutoUIInject("Quit")]
        public EventTriggerListener Quit;
        [AutoUIInject("Panel/LeftButton")]
        public EventTriggerListener LeftButton;
        [AutoUIInject("Panel/RightButton")]
        public EventTriggerListener RightButton;
        [AutoUIInject("Panel/Title/Text")]
        public LinkImageText Title;
        [AutoUIInject("Panel/CostValue/CurrencyIcon/SureCost1")]
        public LinkImageText SureCost1;
        [AutoUIInject("Panel/CostValue/CurrencyIcon")]
        public Image CurrencyIcon;
        [AutoUIInject("Panel/CostValue")]
        public LinkImageText CostValue;
        [AutoUIInject("Panel/CostValue/SureCost2")]
        public LinkImageText SureCost2;
        [AutoUIInject("Panel/WarningTipText")]
        public LinkImageText WarningTipText;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            
            OpenMessageBoxCommand.CommandParam openParam =
                ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
            if (null == openParam)
            {
                return;
            }

            // Right maps to ConfirmAction and left maps to CancelAction. Neither handler closes
            // the box, so the actions decide that.
            RightButton.OnClickDelegate = (_, _) =>
            {//右
                openParam.ConfirmAction();
            };
            LeftButton.OnClickDelegate = (_, _) =>
            {//左
                openParam.CancelAction();
            };

            Title.text = openParam.TitleString;
            // The first content string goes into the SureCost1 text under the currency icon. No
            // other cost fields are set in this method.
            SureCost1.text = openParam.ContentString1;
            
            // The blurred screenshot is sized to the rect of this view's canvas. The same Quit
            // element is what the mediator listens to for closing.
            ImageHelper.SetBlurScreenShot(Quit.GetComponent<Image>(), Canvas.GetComponent<RectTransform>());
        }
    }
}
