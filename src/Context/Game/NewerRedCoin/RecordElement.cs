/*
 * Fills one row of the withdrawal record list with the reason, time and coin change of one entry
 * in the model's redCoinRecrodArray.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class RecordElement : AutoInjectUI
    {

        [AutoUIInject("Con")]
        public LinkImageText Con;
        
        [AutoUIInject("Time")]
        public LinkImageText Time;
        
        [AutoUIInject("Num")]
        public LinkImageText Num;

        /// <summary>
        /// _index is 1-based, so record 1 reads array slot 0. Positive amounts gain a plus sign: 50
        /// shows +50, while -30 and 0 print as they are.
        /// </summary>
        public void Refresh(int _index)
        {
            Con.text = Singleton<NewerRedCoinModel>.Instance.redCoinRecrodArray[_index - 1].reason;
            Time.text = Singleton<NewerRedCoinModel>.Instance.redCoinRecrodArray[_index - 1].time;
            long coin = Singleton<NewerRedCoinModel>.Instance.redCoinRecrodArray[_index - 1].coin;
            if (coin > 0)
            {
                Num.text = $"+{coin}";
            }
            else
            {
                Num.text = coin.ToString();
            }
        }
    }
}
