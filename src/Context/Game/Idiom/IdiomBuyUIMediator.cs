/*
 * Connects the item purchase popup's buttons to actions. Cancel plays the close sound and closes
 * the popup by its UIName, while Buy and FreeGet forward to the view's handlers. The action map is
 * filled before base.OnRegister runs, and OnRemove clears it after the base removal.
 */
using System.Collections.Generic;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Idiom
{
	public class IdiomBuyUIMediator : IdiomBaseUIMediator
	{
		[Inject]
		public IdiomBuyUIView View
		{
			get;
			set;
		}

		public override void OnRegister()
		{
			View.OnClickSignal.AddListener(OnClick);
			ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, System.Action>
			{
				{
					View.Cancel,
					delegate
					{
						ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
						UISignalManager.CloseUISignal.Dispatch(View.UIName);
					}
				},
				{
					View.Buy,
					delegate
					{
						View.BuyEvent();
					}
				},
				{
					View.FreeGet,
					delegate
					{
						View.FreeGetEvent();
					}
				}
			};
			base.OnRegister();
		}

		public override void OnRemove()
		{
			base.OnRemove();
			View.OnClickSignal.RemoveListener(OnClick);
			ViewEventTriggerActions = null;
		}
	}
}
