/*
 * Draws one row of the work list. Refresh loads the work table entry for an index and picks one of
 * three states from the player's task list and online time. In state 0 the row shows the work
 * button. In state 1 the button is hidden and a countdown named after the row runs; at zero it
 * switches the row to the claim look. In state 2 the row shows the claim button with a red dot.
 * The click handler reads the state again on each click, and OnHide removes the countdown under
 * the same key that Refresh adds.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.Context.Game.NewerRedCoin
{
  public class WorkElement : AutoInjectUI
  {
    [AutoUIInject("Con")]
    public LinkImageText ConText;
    [AutoUIInject("Num")]
    public LinkImageText Num;
    [AutoUIInject("State")]
    public GameObject State;
    [AutoUIInject("WorkBtn")]
    public EventTriggerListener WorkBtn;
    [AutoUIInject("WorkBtn/Text")]
    public LinkImageText WorkBtnText;
    [AutoUIInject("WorkBtn/RedDot")]
    public GameObject RedDot;
    /// <summary>
    /// Table entry for this row. Refresh sets it, and both the countdown callback and the click
    /// handler read it, so Refresh must run first.
    /// </summary>
    private TableTemplatePiggyBankWork data;
    /// <summary>
    /// Index passed to Refresh. It forms the countdown key, is offset by 3 to find the task list
    /// entry, and by 4 when sent with the work message.
    /// </summary>
    private int index;

    public void Refresh(int _index)
    {
      this.index = _index;
      this.data = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(_index);
      if (this.GetWorkState() == 0)
      {
        this.ConText.text = this.data.name;
        this.WorkBtnText.text = "打工";
        ((Component) this.WorkBtn).gameObject.SetActiveSilent(true);
        this.State.SetActiveSilent(false);
        this.RedDot.SetActiveSilent(false);
      }
      else if (this.GetWorkState() == 1)
      {
        // Remaining time is the task time minus the online time. For example, a task time of 600
        // and an online time of 450 leave 150 to count down.
        long time = this.data.taskTime - Singleton<NewerRedCoinModel>.Instance.GetOnlineTime();
        // Any earlier timer under this row's key is removed before the new one is added, so a
        // refresh starts from a clean key.
        Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("workcountdown" + this.index.ToString());
        // The callback gets the remaining time. While it is positive, the formatted time is
        // appended to the name. At zero or below, the row switches to the claim look directly,
        // without running Refresh again.
        Singleton<CountDownTimeManager>.Instance.AddEveryDelegateToTimeCalc("workcountdown" + this.index.ToString(), (float) time, (CountDownTimeManager.TimeCalcIntDelegate) (ptime =>
        {
          if (ptime <= 0)
          {
            this.ConText.text = this.data.name;
            this.WorkBtnText.text = "领取";
            ((Component) this.WorkBtn).gameObject.SetActiveSilent(true);
            this.State.SetActiveSilent(false);
            this.RedDot.SetActiveSilent(true);
          }
          else
            this.ConText.text = this.data.name + string.Format(" ({0})", (object) SystemTimeManager.GetTimeHourMinuteSecondFormat(ptime));
        }));
        ((Component) this.WorkBtn).gameObject.SetActiveSilent(false);
        this.State.SetActiveSilent(true);
        this.RedDot.SetActiveSilent(false);
      }
      else
      {
        this.ConText.text = this.data.name;
        this.WorkBtnText.text = "领取";
        ((Component) this.WorkBtn).gameObject.SetActiveSilent(true);
        this.State.SetActiveSilent(false);
        this.RedDot.SetActiveSilent(true);
      }
      // The reward amount is shown in every state.
      this.Num.text = this.data.rewardNum.ToString();
      // The click delegate is assigned, not added, so refreshing a reused row leaves one handler.
      this.WorkBtn.OnClickDelegate = (EventTriggerListener.PointerDelegate) ((go, data) => this.WorkBtnEvent());
    }

    private int GetWorkState()
    {
      // Returns 0 when the task list is empty or the entry at index + 3 has a blank time.
      // Otherwise it returns 1 while online time is below the task time and 2 once it reaches it.
      // For example, index 1 reads entry 4, and an online time of 300 against a task time of 600
      // gives 1.
      return Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList.Count == 0 || Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList[this.index + 3].time == "" ? 0 : (Singleton<NewerRedCoinModel>.Instance.GetOnlineTime() < this.data.taskTime ? 1 : 2);
    }

    private void WorkBtnEvent()
    {
      ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
      // Work is refused while another job is running or a finished job waits to be claimed; only
      // then is the work message sent with index + 4.
      if (this.GetWorkState() == 0)
      {
        if (Singleton<NewerRedCoinModel>.Instance.IsWorking())
        {
          Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("正在打工中");
        }
        else
        {
          if (Singleton<NewerRedCoinModel>.Instance.IsWorkCanRec())
          {
            Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("请先领取奖励");
            return;
          }
          NewerRedCoinMessage.Instance.SendWork(this.index + 4);
        }
      }
      else
      {
        // State 1 is ignored. State 2 opens the paper coin UI with the reward amount, the task
        // video type and index + 4.
        if (this.GetWorkState() != 2)
          return;
        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
        {
          UIName = UIDefine.Name.GetPaperCoin,
          ShowParams = new object[3]
          {
            (object) this.data.rewardNum,
            (object) NewerRedCoinModel.VideoType.TASK,
            (object) (this.index + 4)
          }
        });
      }
    }

    public void OnHide()
    {
      // Uses the same key as Refresh, so the row's timer stops when the scroll view destroys the
      // element.
      Singleton<CountDownTimeManager>.Instance.RemoveFromTimeCalc("workcountdown" + this.index.ToString());
    }
  }
}
