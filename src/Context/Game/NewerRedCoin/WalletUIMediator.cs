/*
 * Links the wallet view to signals while it is open. OnRegister subscribes the view's click
 * handler and the wallet refresh signal, and maps the close, plan, work, free and video buttons to
 * the view's matching event methods. OnRemove removes both listeners and clears the button map.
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
	public class WalletUIMediator : NewerRedCoinBaseUIMediator
	{
		[Inject]
		public WalletUIView View { get; set; } //定义视图
		
		//监听
		public override void OnRegister()
		{
			View.OnClickSignal.AddListener(OnClick);
			
			SignalManager.ViewSignalManager.RefreshWalletInfoSignal.AddListener(View.RefreshWalletInfo);
			
			ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
			{
				{View.CloseBtn, () => {View.CloseEvent();}},
				{View.PlanBtn, () => {View.PlanBtnEvent();}},
				{View.WorkBtn, () => {View.WorkBtnEvent();}},
				{View.FreeBtn, () => {View.FreeBtnEvent();}},
				{View.VideoBtn, () => {View.VideoBtnEvent();}},
			};
			
			base.OnRegister();
		} //界面打开时调用
		
		//监听移出
		public override void OnRemove()
		{
			// base.OnRemove runs first here, mirroring OnRegister, which calls base last.
			base.OnRemove();
			
			SignalManager.ViewSignalManager.RefreshWalletInfoSignal.RemoveListener(View.RefreshWalletInfo);
			
			View.OnClickSignal.RemoveListener(OnClick);
			ViewEventTriggerActions = null;
		} //界面关闭时调用
	}
}
