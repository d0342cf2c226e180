/*
 * Renders one character cell of an idiom puzzle and handles taps on it. Init binds the cell to its
 * parent fill-in view, its index within IdiomData and its IdiomWord. Reset then draws the cell as
 * an empty answer slot or a fixed character, and shows a barrier if the data marks one. A tapped
 * answer cell or uncleared barrier cell becomes the view's selected cell. SetAnswer places an
 * answer piece's character in it, CancelSign sends the piece back, and SetWord draws each state
 * with its sprite, colour and optional shake or pulse tween.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.SDK.UI;
using com.bribevex.SDK;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomWordElementView : AutoInjectUI
    {
        [AutoUIInject(true)]
        public EventTriggerListener Click;

        [AutoUIInject("Tween")]
        public RectTransform TweenRectTransform;

        [AutoUIInject("Tween")]
        public Tween Tween;

        [AutoUIInject("Tween/BG")]
        public Image BG;

        [AutoUIInject("Tween/Barrier")]
        public Image Barrier;

        [AutoUIInject("Tween/Word")]
        public Text Word;

        public enum TweenType
        {
            // 正确
            Right,

            // 错误
            Error,

            // 障碍
            Barrier,
        }

        public IdiomData Data;

        public IdiomWord IdiomWord;

        public int Index;

        IdiomFillInTheBlankUIView _view;

        /// <summary>
        /// The answer piece currently placed in this cell, or null. It is shown again whenever the
        /// cell's character is removed or replaced.
        /// </summary>
        public IdiomAnswerElementView IdiomAnswerView;

        protected override void OnRegister()
        {
            base.OnRegister();

            ViewEventTriggerActions.Add(Click, () =>
            {
                // Any tap first hides the beginner guide.
                _view.SetBeginnerGuid(-1, false, Vector2.zero);

                Common.LogManager.LogWarning("index==", Index);
                // Taps pass only for answer cells or for barrier cells not yet cleared. For
                // example, a fixed non-barrier character cell returns here, and so does a barrier
                // cell after ClearBarrier.
                if (false == Data.IsAnswer(Index) && (false == Data.IsBarrier(Index) || (Data.IsBarrier(Index) && IdiomWord.IsIgnoreBarrier)))
                {
                    return;
                }

                // Finished or hint-filled cells cannot be changed.
                if (IdiomWord.IsDone || IdiomWord.IsHint)
                {
                    return;
                }

                ManagerMediator.AudioManager.PlayAudio(AudioId.Word);

                // Tapping a cell that already holds a piece returns that piece and empties the
                // cell before selecting it.
                if (IdiomWord.IsSignWord)
                {
                    CancelSign(true);
                }

                SetSelected();
            });
        }

        public void Init(IdiomFillInTheBlankUIView view, int index, IdiomData data, IdiomWord word)
        {
            _view = view;
            Index = index;
            Data = data;
            IdiomWord = word;
            // Reset reads every field set above, so they must be assigned first.
            Reset();
        }

        public void SetWord(IdiomWordState idiomWordState, bool isTween = false, bool isHint = false)
        {
            switch (idiomWordState)
            {
                case IdiomWordState.Empty:
                    Word.enabled = false;
                    RSpriteLoader.SetSprite(BG, SpriteId.Panel_ChengYu_Kong);
                    break;
                case IdiomWordState.Exist:
                    Word.enabled = true;
                    RSpriteLoader.SetSprite(BG, SpriteId.Panel_ChengYu_GuDing);
                    Word.color = Color.black;
                    if (isTween)
                    {
                        PlayTween(TweenType.Error);
                    }
                    break;
                // Sign is ignored on a finished cell, and a hint uses its own sprite.
                case IdiomWordState.Sign:
                    if (false == IdiomWord.IsDone)
                    {
                        Word.enabled = true;
                        RSpriteLoader.SetSprite(BG, isHint ? SpriteId.Panel_ChengYu_Ti : SpriteId.Panel_ChengYu_Xuan);
                        Word.color = Color.black;
                    }
                    break;
                case IdiomWordState.Answer:
                    Word.enabled = true;
                    RSpriteLoader.SetSprite(BG, SpriteId.Panel_ChengYu_ZhengQue);
                    Word.color = Color.white;
                    if (isTween)
                    {
                        PlayTween(TweenType.Right);
                    }
                    break;
                case IdiomWordState.Error:
                    // Errors are not drawn on finished or hint cells. The first error drawn while
                    // the saved flag is unset raises guide step 2 and saves the flag, so the guide
                    // appears once.
                    if (false == IdiomWord.IsDone && false == IdiomWord.IsHint)
                    {
                        if (false == UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.BeginnerGuidFirstError)
                        {
                            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.BeginnerGuidFirstError = true;
                            _view.SetBeginnerGuid(2, true, transform.position);
                            UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
                        }
                        Word.enabled = true;
                        RSpriteLoader.SetSprite(BG, SpriteId.Panel_ChengYu_XuanZe);
                        Word.color = Color.red;
                        if (isTween)
                        {
                            PlayTween(TweenType.Error);
                        }
                    }
                    break;
            }

            // The text is written in every state, even Empty where it is hidden. A placed piece's
            // character is shown in place of the cell's own.
            LanguageManager.SetText(Word, IdiomWord.IsSignWord ? IdiomWord.SignWord : IdiomWord.Word);
        }

        public void PlayTween(TweenType tween)
        {
            switch (tween)
            {
                // Barrier sets nothing, so PerformActing replays whatever settings the Tween
                // already holds.
                case TweenType.Barrier:
                    break;
                case TweenType.Error:
                    Tween.ActingType = ActingType.RectPosition;
                    Tween.TweenData.Time = 0.05f;
                    // Shake: the position runs from 3 units left of the current spot back to it,
                    // 0.05 s per pass, for 5 passes back and forth.
                    Tween.TweenData.From = TweenRectTransform.anchoredPosition - new Vector2(3, 0);
                    Tween.TweenData.To = TweenRectTransform.anchoredPosition + new Vector2(0, 0);
                    Tween.TweenData.TweenCount = 5;
                    Tween.TweenData.LoopType = DG.Tweening.LoopType.Yoyo;
                    Tween.TweenData.DoTweenType = DG.Tweening.Ease.OutSine;
                    break;
                case TweenType.Right:
                    Tween.ActingType = ActingType.Scale;
                    Tween.TweenData.Time = 0.1f;
                    // Pulse: the scale grows from 1 to 1.1 by 1.2 and back, in 2 passes of 0.1 s.
                    Tween.TweenData.From = Vector4.one;
                    Tween.TweenData.To = new Vector2(1.1f, 1.2f);
                    Tween.TweenData.TweenCount = 2;
                    Tween.TweenData.LoopType = DG.Tweening.LoopType.Yoyo;
                    Tween.TweenData.DoTweenType = DG.Tweening.Ease.OutSine;
                    break;
                default:
                    break;
            }

            Tween.PerformActing();
        }

        public void SetSelected()
        {
            // A single Selected marker is reparented under the chosen cell and centred, so only
            // one cell shows it at a time.
            _view.SelectedIndex = Index;
            _view.Selected.SetParent(RectTransform.transform);
            _view.Selected.anchoredPosition = Vector3.zero;
            _view.Selected.gameObject.SetActiveSilent(true);
        }

        public void SetAnswer(IdiomAnswerElementView idiomAnswerView, bool isHint = false)
        {
            // A piece already in this cell is shown again before it is replaced, so replacing a
            // piece returns the previous one to view.
            if (IdiomAnswerView != null)
            {
                IdiomAnswerView.Show();
            }

            IdiomAnswerView = idiomAnswerView;
            // The piece's character is copied into SignWord, which SetWord then displays.
            IdiomWord.SignWord = IdiomAnswerView.IdiomWord.Word;
            SetWord(IdiomWordState.Sign, false, isHint);
        }

        public void CancelSign(bool isShow)
        {
            IdiomWord.CancelSign();
            SetWord(IdiomWordState.Empty);
            if (isShow)
            {
                IdiomAnswerView.Show();
            }
            IdiomAnswerView = null;
        }

        public void Reset()
        {
            IdiomWord.Reset();
            SetWord(Data.IsAnswer(Index) ? IdiomWordState.Empty : IdiomWordState.Exist);
            // This matches what SetWord set: hidden for answer slots, shown for fixed characters.
            Word.enabled = !Data.IsAnswer(Index);
            bool isBarrier = Data.IsBarrier(Index);
            Barrier.enabled = Data.IsBarrier(Index);
            IdiomAnswerView = null;

            // The first barrier reset while the saved flag is unset raises guide step 1, and the
            // flag is saved so the guide is shown once.
            if (isBarrier && false == UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.BeginnerGuidFirstDeblocking)
            {
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Role.BeginnerGuidFirstDeblocking = true;
                _view.SetBeginnerGuid(1, true, transform.position);
                UnitySingletonPersistent<UnitySDKManager>.Instance.GameRecord.Save();
            }
        }

        public void ClearBarrier()
        {
            ManagerMediator.UIDynamicEffectManager.Open(SDK.UI.UIDynamicEffectName.SmokePuff, Tween.transform).Play((GameObject viewGameObject) =>
            {
            });

            Barrier.enabled = false;
            // From here on, the click guard treats the cell as not a barrier.
            IdiomWord.IsIgnoreBarrier = true;
        }
    }
}
