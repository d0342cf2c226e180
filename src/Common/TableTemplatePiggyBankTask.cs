/*
 * Task table row read in column order as template id, name, taskType, rewardNum, videoRewardNum
 * and taskNum. Parse reads fields sequentially, so the order of calls in MapData must match the
 * columns.
 */
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    public class TableTemplatePiggyBankTask : TableTemplateBase
    {
        public string name;
        public NewerRedCoinModel.TaskType taskType;
        public int rewardNum;
        public int videoRewardNum;
        public int taskNum;

        public TableTemplatePiggyBankTask(int lineIndex)
            : base(lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref name);
            // The enum parse for taskType is given NewerRedCoinModel.TaskType.Default along with
            // the field.
            s.Parse(LineIndex, ref taskType, NewerRedCoinModel.TaskType.Default);
            s.Parse(LineIndex, ref rewardNum);
            s.Parse(LineIndex, ref videoRewardNum);
            s.Parse(LineIndex, ref taskNum);
        }

        public override void PostImportData()
        {

        }
    }
}
