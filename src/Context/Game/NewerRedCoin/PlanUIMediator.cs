/*
 * Connects the plan view to signals while it is open. OnRegister subscribes the view's click
 * handler and the refresh and reward-effect signals, and maps the close button to CloseEvent.
 * OnRemove undoes each of those subscriptions.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.StrangeIoCExtend;
using com.bribevex.SDK.UI;
using com.bribevex.SDK.UtilExtend;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	public class PlanUIMediator : NewerRedCoinBaseUIMediator
	{
		[Inject]
		public PlanUIView View { get; set; } //定义视图
		
		//监听
		public override void OnRegister()
		{
			View.OnClickSignal.AddListener(OnClick);
			
			SignalManager.ViewSignalManager.RefreshPlanViewSignal.AddListener(View.RefreshPlan);
			SignalManager.ViewSignalManager.PlanRewardEffectSignal.AddListener(View.RewardEffect);
			
			ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
			{
				{View.CloseBtn, () => {View.CloseEvent();}},
			};
			
			base.OnRegister();
		} //界面打开时调用
		
		//监听移出
		public override void OnRemove()
		{
			base.OnRemove();
			
			// Every signal listener added in OnRegister is removed here, so a later refresh or
			// reward dispatch no longer calls into this closed view.
			SignalManager.ViewSignalManager.RefreshPlanViewSignal.RemoveListener(View.RefreshPlan);
			SignalManager.ViewSignalManager.PlanRewardEffectSignal.RemoveListener(View.RewardEffect);
			
			View.OnClickSignal.RemoveListener(OnClick);
			ViewEventTriggerActions = null;
		} //界面关闭时调用
	}
}
