/*
 * Binds the DianJiangTai screen's buttons to actions and keeps its gold display in step with
 * IdiomMainUIRefreshSignal while the mediator is registered. Quit and Btn_Start do nothing while
 * View.Card.Spinning is true. Btn_Start plays the effect when Model.RemainTimesDianJiangTai is
 * positive and otherwise opens NoTimesPanel, whose buttons close it, buy with gold or take the
 * video route. GetCard may unlock the current hero, then opens IdiomXianYouTuJian.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Idiom
{
	public class IdiomDianJiangTaiUIMediator : IdiomBaseUIMediator
	{
		[Inject]
		public IdiomDianJiangTaiUIView View
		{
			get;
			set;
		}

		public override void OnRegister()
		{
			View.OnClickSignal.AddListener(OnClick);
			SignalManager.ViewSignalManager.IdiomMainUIRefreshSignal.AddListener(View.RefreshGoldInfo);
			ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, System.Action>
			{
				{
					View.Quit,
					delegate
					{
						// Checking Spinning keeps the screen open until the card has stopped.
						if (!View.Card.Spinning)
						{
							ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
							UISignalManager.CloseUISignal.Dispatch(View.UIName);
						}
					}
				},
				{
					View.Btn_Start,
					delegate
					{
						if (!View.Card.Spinning)
						{
							ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
							if (Model.RemainTimesDianJiangTai > 0)
							{
								View.PlayEffect();
							}
							else
							{
								View.NoTimesPanel.SetActive(true);
							}
						}
					}
				},
				{
					View.Btn_Close,
					delegate
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						View.NoTimesPanel.SetActive(false);
					}
				},
				{
					View.Btn_Gold,
					delegate
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						View.BuyEvent();
					}
				},
				{
					View.Btn_Video,
					delegate
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						View.FreeGetEvent();
					}
				},
				{
					View.GetCard,
					delegate
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
						// Once enough chips are held, the stored count is capped at the required
						// ChipNum; for example, 12 chips against ChipNum 10 becomes 10.
						if (Model.GodFriendsChipNum[View.curHeroChipId] >= ManagerMediator.DataManager.GetTableData<TableTemplateGodFriends>(View.curHeroChipId).ChipNum)
						{
							Model.GodFriendsChipNum[View.curHeroChipId] = ManagerMediator.DataManager.GetTableData<TableTemplateGodFriends>(View.curHeroChipId).ChipNum;
							// The hero is unlocked only when its id is positive and not already in
							// GodFriends, so repeated clicks neither add duplicates nor save
							// again.
							if (View.curHeroChipId > 0 && !Model.GodFriends.Contains(View.curHeroChipId))
							{
								Model.GodFriends.Add(View.curHeroChipId);
								Model.HeroIds.Add(View.curHeroChipId);
								Model.SaveData();
								Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomRefreshHeroCardInfoUISignal.Dispatch();
							}
						}
						// The gallery opens with the view's PosY and the hero id whether or not an
						// unlock happened just before.
						UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
						{
							UIName = UIDefine.Name.IdiomXianYouTuJian,
							ShowParams = new object[2]
							{
								View.PosY,
								View.curHeroChipId
							}
						});
						View.GetCardInfo.SetActive(false);
					}
				}
			};
			base.OnRegister();
		}

		public override void OnRemove()
		{
			base.OnRemove();
			View.OnClickSignal.RemoveListener(OnClick);
			SignalManager.ViewSignalManager.IdiomMainUIRefreshSignal.RemoveListener(View.RefreshGoldInfo);
			ViewEventTriggerActions = null;
		}
	}
}
