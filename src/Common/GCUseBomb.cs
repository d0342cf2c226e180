/*
 * NewerRedCoinGCBase subclass carrying BallPlayerInfo.Work entries in taskList.
 */
using System.Collections.Generic;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    public class GCUseBomb : NewerRedCoinGCBase
    {
        public List<BallPlayerInfo.Work> taskList;
    }
}
