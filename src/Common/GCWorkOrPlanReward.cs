/*
 * Holds the same Work task list as GCUseBomb, plus an int paper money level and long amount.
 */
using System.Collections.Generic;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    public class GCWorkOrPlanReward : NewerRedCoinGCBase
    {
        public List<BallPlayerInfo.Work> taskList;
        public int paperMoneyLevel;
        public long paperMoney;
    }
}
