/*
 * Derives from NewerRedCoinGCBase and adds one field, a list of BallPlayerInfo.RedCoinRecord
 * entries.
 */
using System.Collections.Generic;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    
    public class GCGetRedCoinRecord : NewerRedCoinGCBase
    {
        /// <summary>
        /// 具体信息
        /// </summary>
        public List<BallPlayerInfo.RedCoinRecord> redPackCoinRecord;
    }
}
