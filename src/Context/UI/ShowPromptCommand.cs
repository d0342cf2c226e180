/*
 * Shows a short text prompt through the dynamic-effect manager's Prompt effect, puts the injected
 * content into the first Text found under it, and caps the text width.
 */
using strange.extensions.command.impl;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable CS0649

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 显示提示指令
    /// </summary>
    public class ShowPromptCommand : UIBaseCommand
    {
        #region Public类方法

        /// <summary>
        /// Width limit for the prompt text, in the same units as the Text's preferredWidth and
        /// sizeDelta.
        /// </summary>
        private const int _textMaxWidth = 1000;
        
        [Inject] public string Content { get; set; }

        public override void Execute()
        {
            ManagerMediator.UIDynamicEffectManager.Open(UIDynamicEffectName.Prompt, null, null).Play(viewGameObject =>
            {
                if (null == viewGameObject)
                {
                    return;
                }

                var text = viewGameObject.GetComponentInChildren<Text>();
                if (null == text)
                {
                    return;
                }

                text.text = Content;

                var contentSizeFilter = text.GetComponent<ContentSizeFitter>();

                // Example: a preferred width of 1200 switches the fitter to Unconstrained and
                // fixes the width at 1000 with the preferred height; a preferred width of 600 lets
                // the fitter size the text to 600.
                if (text.preferredWidth >= _textMaxWidth)
                {
                    contentSizeFilter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                    text.rectTransform.sizeDelta = new Vector2(_textMaxWidth, text.preferredHeight);
                }
                else
                {
                    contentSizeFilter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
                }
            });
        }

        #endregion
    }
}
