/*
 * Shows one row of a reward task list and handles its button. Refresh loads the task's table row
 * by a 1-based index and reads the player's progress from the matching slot of the shared
 * NewerRedCoinModel task list. It fills the icon, name, reward and progress, and sets the red dot
 * from the slot's status. It also rebinds the button, so a row only works after Refresh has run.
 * On a click the row reads the same status again: it moves to another panel, shows a prompt, or
 * opens the reward-claim panel.
 */
using com.bribevex.SDK.UI;
using UnityEngine;
using com.bribevex.Common;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.SDK;
using com.bribevex.Context.UI;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class PlanElement : AutoInjectUI
    {
        [AutoUIInject("Icon/Task")] public Image Icon;
        [AutoUIInject("Con")] public LinkImageText ConText;
        [AutoUIInject("Num")] public LinkImageText Num;
        [AutoUIInject("WorkBtn/Text")] public LinkImageText TaskNum;
        [AutoUIInject("WorkBtn")] public EventTriggerListener TaskBtn;
        [AutoUIInject("WorkBtn/RedDot")] public GameObject RedDot;

        /// <summary>
        /// Kept from the last Refresh so that a later click works on the same row without reloading
        /// it.
        /// </summary>
        private TableTemplatePiggyBankTask data;
        private int index;
        /// <summary>
        /// _index counts from 1. It selects table row _index directly but task slot _index - 1. For
        /// example, _index 3 reads table row 3 and taskList[2].
        /// </summary>
        public void Refresh(int _index) {
            index = _index;
            data = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankTask>(_index);
            SetIcon();
            ConText.text = data.name;
            Num.text = data.rewardNum.ToString();
            // An empty task list counts as no progress: the row shows 0/taskNum and no red dot,
            // and it never indexes into the list.
            if (Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList.Count == 0)
            {
                TaskNum.text = string.Format("{0}/{1}", 0, data.taskNum);
                GameObjectHelper.SetActiveSilent(RedDot, false);
            }
            else if (Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList[_index - 1].status == 2)
            {
                TaskNum.text = string.Format("已领取");
                GameObjectHelper.SetActiveSilent(RedDot, false);
            }
            else {
                TaskNum.text = string.Format("{0}/{1}", Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList[_index - 1].count, data.taskNum);
                GameObjectHelper.SetActiveSilent(RedDot, Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList[_index - 1].status == 1 ? true : false);
            }
            
            // Assigning the delegate, rather than adding to it, replaces the handler on each
            // Refresh so a reused row never fires twice. The lambda's own data parameter hides the
            // field and is not used.
            TaskBtn.OnClickDelegate = (go, data) =>
            {
                TaskBtnEvent();
            };
        }

        private void SetIcon() {
            // A taskType that matches no case leaves whatever sprite the Icon already had.
            switch (data.taskType) {
                case NewerRedCoinModel.TaskType.RECEIVE_VIDEO_MONEY:
                    RSpriteLoader.SetSprite(Icon, SpriteId.Image_RenWu_ShiPing);
                    break;
                case NewerRedCoinModel.TaskType.DO_WORK:
                    RSpriteLoader.SetSprite(Icon, SpriteId.Image_RenWu_DaGong);
                    break;
                case NewerRedCoinModel.TaskType.PASS_LEVEL:
                    RSpriteLoader.SetSprite(Icon, SpriteId.Image_RenWu_TongGuan);
                    break;
                case NewerRedCoinModel.TaskType.USE_PROP :
                    RSpriteLoader.SetSprite(Icon, SpriteId.Image_RenWu_FuLi);
                    break;
            }
        }

        private void TaskBtnEvent() {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            // This branch runs when the list is empty or the status is 0. Every index closes the
            // Plan panel. Index 2 also opens Work, and index 3 or higher also closes Wallet.
            if (Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList.Count == 0  || Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList[index - 1].status == 0)
            {
                if (index == 1)
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Plan);
                }
                else if (index == 2)
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Plan);
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam() { UIName = UIDefine.Name.Work });
                }
                else if (index == 3)
                {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Plan);
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Wallet);
                }
                else {
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Plan);
                    Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIDefine.Name.Wallet);    
                }
            }
            else if (Singleton<NewerRedCoinModel>.Instance.playerInfo.taskList[index - 1].status == 2)
            {
                Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("奖励已领取");
            }
            else {
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam() { UIName = UIDefine.Name.GetPaperCoin, ShowParams = new object[] { data.rewardNum,NewerRedCoinModel.VideoType.TASK, index } });
            }
        }
    }
}
