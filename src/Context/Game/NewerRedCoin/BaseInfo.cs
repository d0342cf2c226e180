/*
 * Holds a player's red coin counters and timestamps; the free red coin count starts at five.
 */
namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class BaseInfo
    {
        public int freeRedCoinNum = 5;
        public int videoRedCoinNum;
        public int videoRecCount;
        public long lastRecFreeRedTime;
        public long onlineTime;
    }
}
