/*
 * Shows one idiom from a level's IdiomData and, on click, opens the success view's explanation
 * panel for that idiom, with its explanation data if the level has any.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomElementView : AutoInjectUI
    {
        [AutoUIInject("Idiom")]
        public Text Idiom;

        [AutoUIInject(true)]
        public EventTriggerListener Clidk;

        private IdiomData _idiomData;

        public void Refresh(IdiomFillInTheBlankSuccessUIView view, int index, IdiomData idiomData)
        {
            _idiomData = idiomData;
            // A null payload logs and returns before the text or the click handler is touched, so
            // both keep whatever an earlier call set.
            if (_idiomData == null)
            {
                LogManager.LogError("IdiomElementView _idiomData == null");
                return;
            }
            LanguageManager.SetText(Idiom, idiomData.Idioms[index]);
            // The handler is replaced, not added, on each Refresh, so only the latest idiom opens.
            Clidk.OnClickDelegate = delegate(UnityEngine.GameObject go, PointerEventData data)
            {
                ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                // Read at click time from the field, so a later Refresh changes which explanation
                // data is used.
                var idiomExplainLevelData = _idiomData.IdiomExplainLevelData;
                if (_idiomData.IdiomExplainLevelData == null)
                {
                    // Without level explanation data the panel still opens, with null, which
                    // Refresh shows as the no-explanation hint.
                    view.IdiomExplainView.Refresh(idiomData.Idioms[index], null);
                    view.IdiomExplainMask.SetActiveSilent(true);
                    view.IdiomExplainView.RectTransform.gameObject.SetActiveSilent(true);
                }
                else
                {
                    view.IdiomExplainView.Refresh(idiomData.Idioms[index],
                        idiomExplainLevelData.GetIdiomExplainData(idiomData.Idioms[index]));
                    view.IdiomExplainMask.SetActiveSilent(true);
                    view.IdiomExplainView.RectTransform.gameObject.SetActiveSilent(true);
                }
            };
        }
    }
}
