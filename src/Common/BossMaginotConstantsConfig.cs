/*
 * Integer constants for the boss Maginot mode: battle scene and rewards, the boss monster's setup,
 * revive time, money robbing limits and item chances, box opening, and ranking caps. Other code
 * reads the fields by name; nothing here relates them to each other or checks them.
 */
namespace com.bribevex.Common
{
    public class BossMaginotConstantsConfig : JsonData
    {

        //精英馬奇頓
        public int BATTLE_SCENE_ID;
        public int BATTLE_REWARD_ITEM_ID;
        public int BATTLE_REWARD_ITEM_COUNT;
        public int BATTLE_REWARD_SHENG_WANG;
        public int BOSS_MONSTER_ID;
        public int MONSTER_POSITION;
        public int MONSTER_INIT_LEVEL;
        public int MONSTER_STAR_LEVEL;
        public int KILL_BOSS_GIVE_RANDOM_ID;
        public int PLAYER_REVIVE_TIME;

        public int BOSS_DIE_REWARD_DIAMOND;
        public int BOSS_DIE_REWARD_GIVE_RANDOM_ID;
        public int ROB_MONEY_TIME;
        public int ROB_MONEY_COUNT;
        /// <summary>
        /// ROB_MONEY_MIN and ROB_MONEY_MAX are stored independently; nothing here checks their
        /// order.
        /// </summary>
        public int ROB_MONEY_MIN;
        public int ROB_MONEY_MAX;
        public int ROB_MONEY_ITEM_ID;
        public int ROB_MONEY_ITEM_COUNT;
        public int ROB_MONEY_ITEM_PROBABILITY;

        public int OPEN_BOX_BASIC_TIME;
        public int OPEN_BOX_GIVE_RANDOM_ID;
        public int BOSS_WEAKEN_LEVEL;
        public int BOSS_GROW_MAX_LEVEL;
        public int BOSS_RANK_MAX_PLAYER;

        public int OFFLINE_BATTLE_REWARD_COUNT;//离线奖励翻倍

        public int OPEN_BOX_REWARD_SHOW_PINJI;//一次性显示物品品级
    }
}
