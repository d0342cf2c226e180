/*
 * Shows the current TiLi and Gold and a TiLi status line. When TiLi is at maximum the status shows
 * the full text; otherwise a countdown to the next recovered point is driven by
 * CountDownTimeManager under the caller's key. Each tick asks IdiomModel to recompute TiLi,
 * updates the value, and stops the timer once TiLi is full. The TiLi icon opens the IdiomGetTiLi
 * UI.
 */
using UnityEngine;
using com.bribevex.SDK.UI;
using System.Text;
using UnityEngine.UI;
using com.bribevex.Context.UI;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Idiom
{
	public class IdiomUITitleElementView : UIElementView
	{
		[AutoUIInject(new string[] { "TiLi/Icon" })]
		public Transform TiLiIcon;

		[AutoUIInject(new string[] { "TiLi/Value" })]
		public Text TiLiValue;

		[AutoUIInject(new string[] { "TiLi/State" })]
		public Text TiLiState;

		[AutoUIInject(new string[] { "TiLi/EventIcon" })]
		public EventTriggerListener GetTiLi;

		[AutoUIInject(new string[] { "Gold/Value" })]
		public Text GoldValue;

		public IdiomUITitleElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
		{

		}

		public void Refresh(string timeKey)
		{
			LanguageManager.SetText(TiLiValue, Singleton<IdiomModel>.Instance.TiLi.ToString());
			LanguageManager.SetText(GoldValue, Singleton<IdiomModel>.Instance.Gold.ToString());

			if (Singleton<IdiomModel>.Instance.IsMaxTiLi)
			{
				LanguageManager.SetText(TiLiState, ManagerMediator.TextDict.GetString(TextDictType.AlreadyFull));
			}
			else
			{
				// Removal uses the same timeKey, so that key links this element to its timer. The
				// countdown starts from the model's total remaining recovery time.
				Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc(timeKey, Singleton<IdiomModel>.Instance.RemainRecoverTiLiTime, pTime =>
				{
					if (pTime <= 0)
					{
						Singleton<IdiomModel>.Instance.SetTiLiAndStartRecoverTime();
						LanguageManager.SetText(TiLiState, ManagerMediator.TextDict.GetString(TextDictType.AlreadyFull));
						LanguageManager.SetText(TiLiValue, Singleton<IdiomModel>.Instance.TiLi.ToString());
					}
					else
					{
						Singleton<IdiomModel>.Instance.SetTiLiAndStartRecoverTime();
						LanguageManager.SetText(TiLiValue, Singleton<IdiomModel>.Instance.TiLi.ToString());
						if (Singleton<IdiomModel>.Instance.IsMaxTiLi)
						{
							LanguageManager.SetText(TiLiState, ManagerMediator.TextDict.GetString(TextDictType.AlreadyFull));
							Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc(timeKey);
						}
						else
						{
							// Between points, the status shows the time left for just the next
							// point, formatted as hours, minutes and seconds.
							int time = Singleton<IdiomModel>.Instance.RemainRecoverOneTiLiTime(pTime);
							LanguageManager.SetText(TiLiState, SystemTimeManager.GetTimeHourMinuteSecondFormat(time));
						}
					}
				});
			}

			// Assigning replaces any handler from an earlier Refresh rather than adding a second
			// one.
			GetTiLi.OnClickDelegate = (GameObject go, UnityEngine.EventSystems.PointerEventData data) =>
			{
				GetTiLiEvent();
			};
		}

		public void GetTiLiEvent()
        {
			Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = UIDefine.Name.IdiomGetTiLi });
        }
	}
}
