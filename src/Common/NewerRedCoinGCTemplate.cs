/*
 * Declares one response shape per server action as plain public fields. All but GCWeChatCash
 * derive from NewerRedCoinGCBase and so also carry errorCode and playerId.
 */
using System.Collections.Generic;
using com.bribevex.Context.Game.NewerRedCoin;

namespace com.bribevex.Common
{
    public class GCWeixinLogin : NewerRedCoinGCBase
    {
        public bool success;
        public string access_token;
        public int expires_in;
        public string refresh_token;
        public string openid;
        public string scope;
        public string unionid;
        public bool userInfoReqSuccess;
        /// <summary>
        /// avatar and nickName start as empty strings rather than null.
        /// </summary>
        public string avatar = "";
        public string nickName = "";
        public string gamePackage;
        /// <summary>
        /// Redeclares playerId and hides the inherited field, so code holding a NewerRedCoinGCBase
        /// reference reads the base field rather than this one.
        /// </summary>
        public string playerId = "";
    }

    public class GCWeChatCash
    {
        public bool permit;
        public bool success;
        public int chargeId;
        /// <summary>
        /// platformMoney sits beside chargeId, the same id that CGWeChatCash sends.
        /// </summary>
        public int platformMoney;
    }

    public class GCBallLogin : NewerRedCoinGCBase
    {
        public long createTime;
        public long serverTime;
        /// <summary>
        /// Same task list element type as in GCLevelUp, GCVideo and GCWork.
        /// </summary>
        public List<BallPlayerInfo.Work> taskList;
        public BallPlayerInfo.IntData intData;
        public BallPlayerInfo.IntListData intListData;
        public BallPlayerInfo.LongData longData;
        public BallPlayerInfo.StringData stringData;
        public BallPlayerInfo.TimeData timeData;
        public BallPlayerInfo.IntKeyValueListData intKeyValueListData;
        public BallPlayerInfo.Data data;
    }

    public class GCSevenDaySign : NewerRedCoinGCBase
    {
        public int signDays;
        public string signTime;
    }

    public class GCSignReward : NewerRedCoinGCBase
    {
        public long reward;
        public long redPackCoin;
    	public List<int> redPackCoinSignReward;
    	public List<BallPlayerInfo.RedCoinRecord> redPackCoinRecord;
    }

    public class GCLevelUp : NewerRedCoinGCBase
    {
        public List<BallPlayerInfo.Work> taskList;
    }

    /// <summary>
    /// No fields of its own; only the inherited errorCode and playerId.
    /// </summary>
    public class GCClientData : NewerRedCoinGCBase
    {

    }

    public class GCWalletFreeReward : NewerRedCoinGCBase
    {
        public long paperMoneyFree;
    	public long paperMoneyFreeTime;
    	public int paperMoneyLevel;
    	public long paperMoney;
        public int paperMoneyFreeCount;
    }

    public class GCVideo : NewerRedCoinGCBase
    {
        public List<BallPlayerInfo.Work> taskList;
        public int videoCount;
        /// <summary>
        /// Same enum type that CGVideo sends in its type field.
        /// </summary>
        public NewerRedCoinModel.VideoType type;
        public int paperMoneyLevel;
        public long paperMoney;
        public int paperMoneyVideoCount;
    }

    public class GCWork : NewerRedCoinGCBase
    {
        public List<BallPlayerInfo.Work> taskList;
    }
}
