/*
 * A tappable candidate character tile in the fill-in-the-blank puzzle. Init binds it to the puzzle
 * view, its data and one IdiomWord, and clears that word's used and hint flags. A click on a tile
 * that is not in use plays a sound and calls SetAnswer. SetAnswer places the tile in the view's
 * selected slot, hides the tile and checks the idiom at the selected index. Hide and Show set
 * IsUsed and run the tween forward or in reverse, so IsUsed tracks whether the tile is currently
 * placed.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Idiom
{
	public class IdiomAnswerElementView : AutoInjectUI
	{
		[AutoUIInject(true)]
		public EventTriggerListener Click;

		[AutoUIInject("Tween/Word")]
		public Text Word;

		[AutoUIInject("Tween")]
		public com.bribevex.SDK.Tween Tween;

		private IdiomData _data;

		public IdiomWord IdiomWord;

		private IdiomFillInTheBlankUIView _view;

		protected override void OnRegister()
		{
			base.OnRegister();
			ViewEventTriggerActions.Add(Click, delegate
			{
				if (!IdiomWord.IsUsed)
				{
					ManagerMediator.AudioManager.PlayAudio(AudioId.WordSign);
					// The flag is read before SetAnswer runs, so the guide is cleared with -1 in
					// every case except one: beginner mode was off before the answer and is on
					// after it.
					bool isOpenBeginner = Singleton<IdiomModel>.Instance.IsOpenBeginner;
					SetAnswer();
					if (isOpenBeginner || !Singleton<IdiomModel>.Instance.IsOpenBeginner)
					{
						_view.SetBeginnerGuid(-1);
					}
				}
			});
		}

		public void Init(IdiomFillInTheBlankUIView view, IdiomData data, IdiomWord word)
		{
			_view = view;
			_data = data;
			IdiomWord = word;
			LanguageManager.SetText(Word, IdiomWord.Word);
			_data.IsAnswer(IdiomWord.Index);
			IdiomWord.IsUsed = false;
			IdiomWord.IsHint = false;
			Tween.transform.localScale = Vector3.one;
		}

		/// <summary>
		/// The slot is filled before Hide and CheckIdiom, so the check at the selected index sees
		/// the newly placed word; isHint is passed through unchanged to the slot.
		/// </summary>
		public void SetAnswer(bool isHint = false)
		{
			_view.SelectedIdiomWord.SetAnswer(this, isHint);
			Hide();
			_view.CheckIdiom(_view.SelectedIndex);
		}

		public void Hide()
		{
			IdiomWord.IsUsed = true;
			Tween.PerformActing();
		}

		public void Show()
		{
			IdiomWord.IsUsed = false;
			Tween.PerformReverseActing();
		}
	}
}
