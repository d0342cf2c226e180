/*
 * Connects the work view to signals. View clicks go to OnClick, the refresh signal redraws the
 * scroll list, the reward-effect signal plays the coin animation with its amount, and the close
 * button maps to the view's close event.
 */
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using System;
using System.Collections.Generic;

namespace com.bribevex.Context.Game.NewerRedCoin
{
  public class WorkUIMediator : NewerRedCoinBaseUIMediator
  {
    [Inject]
    public WorkUIView View { get; set; }

    public override void OnRegister()
    {
      this.View.OnClickSignal.AddListener(new Action<EventTriggerListener>(this.OnClick));
      // OnRemove removes listeners built from new delegates over the same methods. Delegates with
      // the same target and method compare equal, so each removal matches its add.
      this.SignalManager.ViewSignalManager.RefreshWorkViewSignal.AddListener(new Action(this.View.RefreshWork));
      this.SignalManager.ViewSignalManager.WorkRewardEffectSignal.AddListener(new Action<int>(this.View.RewardEffect));
      this.ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
      {
        {
          this.View.CloseBtn,
          (Action) (() => this.View.CloseEvent())
        }
      };
      base.OnRegister();
    }

    public override void OnRemove()
    {
      // Teardown runs the base removal first, then unhooks the three signals and drops the action
      // dictionary.
      base.OnRemove();
      this.SignalManager.ViewSignalManager.RefreshWorkViewSignal.RemoveListener(new Action(this.View.RefreshWork));
      this.SignalManager.ViewSignalManager.WorkRewardEffectSignal.RemoveListener(new Action<int>(this.View.RewardEffect));
      this.View.OnClickSignal.RemoveListener(new Action<EventTriggerListener>(this.OnClick));
      this.ViewEventTriggerActions = (Dictionary<EventTriggerListener, Action>) null;
    }
  }
}
