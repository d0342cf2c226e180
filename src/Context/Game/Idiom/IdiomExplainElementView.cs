/*
 * Fills the explanation popup for one idiom. It shows the idiom, four pinyin slots, and either the
 * explanation text or a hint that none exists. Each refresh also clears and re-shows the native
 * ad.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Context.UI;
using com.bribevex.ChannelSDK;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomExplainElementView : UIElementView
    {
        [AutoUIInject("Idiom")]
        public Text Idiom;

        [AutoUIInject("PinYin/?", 1, 4)]
        public Text[] PinYins;

        [AutoUIInject("ExplainScrollView/Viewport/Content")]
        public RectTransform ExplainRectTransform;

        [AutoUIInject("ExplainScrollView/Viewport/Content/ExplainContent")]
        public Text ExplainContent;

        [AutoUIInject("NoExplainHint")]
        public Text NoExplainHint;

        [AutoUIInject("Cancel")]
        public EventTriggerListener Cancel;

        public IdiomExplainElementView(Transform elementViewTransform,
            EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Refresh(string idiom, IdiomExplainData data)
        {
            // The old native ad is cleared before a new one is requested, so each opening of the
            // popup shows exactly one.
            IdiomSDKManager.cleanNative();//清了原生
            Singleton<IdiomModel>.Instance.ShowNative(300);//显示原生
            LanguageManager.SetText(Idiom, idiom);
            // These two lines are exact opposites, so exactly one of the explanation area and the
            // hint is visible.
            ExplainRectTransform.gameObject.SetActiveSilent(data != null && data.IsExistExplain);
            NoExplainHint.gameObject.SetActiveSilent(data == null || !data.IsExistExplain);
            // The hint text is set on every call, even when the hint is hidden.
            LanguageManager.SetText(NoExplainHint,
                ManagerMediator.TextDict.GetString(TextDictType.IdiomNoExplainHint));
            if (data == null)
            {
                // Null data blanks all four slots, so pinyin from the previous idiom is not left
                // behind.
                for (var i = 0; i < 4; i++)
                {
                    LanguageManager.SetText(PinYins[i], string.Empty);
                }
            }
            else
            {
                var pinYins = data.PinYins();
                // Pinyin is shown only when there is exactly one reading per slot. For any other
                // length, all four slots are blanked rather than partly filled.
                if (pinYins.Length == 0 || pinYins.Length != 4)
                {
                    for (var j = 0; j < 4; j++)
                    {
                        LanguageManager.SetText(PinYins[j], string.Empty);
                    }
                }
                else
                {
                    for (var k = 0; k < 4; k++)
                    {
                        LanguageManager.SetText(PinYins[k], pinYins[k]);
                    }
                }

                if (data.IsExistExplain)
                {
                    LanguageManager.SetText(ExplainContent, data.Explain);
                    // Re-lays out the scroll content after the text changes, so the content height
                    // fits the new explanation.
                    ExplainRectTransform.SortChildrenPositionVertically();
                }
            }
        }
    }
}
