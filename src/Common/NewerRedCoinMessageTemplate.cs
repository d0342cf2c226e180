/*
 * Defines the player-action requests sent to the junior.htm endpoint. CGCommonBase.SendMessage
 * first runs the base UI-blocking step, then serializes the instance's public fields with
 * JsonUtility, logs them and posts the UTF-8 bytes with path as the action. Each constructor reads
 * playerId, and for some requests other values, from NewerRedCoinModel, then stamps the time. It
 * concatenates the fields with the shared key in a per-type order and passes the result to
 * GetMd5Sign. The fields have to be set before the sign line, since their values go into it.
 */
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Common
{
    public class CGCommonBase : NewerRedCoinCGBase
    {
    	public override void SendMessage(int timeout = 5000)
    	{
    		base.SendMessage(timeout);
    	    // Serializes the instance twice, once for the log and once for the body; both reflect
    	    // the field values at call time.
    	    LogManager.LogError("向服务器发送" + NewerRedCoinMessage.Instance.Url + "junior.htm?action="+path+" " + JsonUtility.ToJson(this));
    	    // The URL is Url + "junior.htm?action=" + path, so a null path leaves the action
    	    // empty.
    	    NetworkManager.SendMessage(NewerRedCoinMessage.Instance.Url + "junior.htm?action="+path,path,System.Text.Encoding.UTF8.GetBytes(JsonUtility.ToJson(this)),timeout);
    	}
    }

    public class CGPlayerLogin : CGCommonBase
    {
    	public string playerId;
        public long timestamp;
        public string sign;
        public string gamePackage;
    	public CGPlayerLogin()
        {
            // path is both the action query value and the second argument to
            // NetworkManager.SendMessage.
            path = "LOGIN";
            // Read at construction, so the request carries the id current at that moment, not when
            // it is sent.
            playerId = NewerRedCoinModel.Instance.GetPlayerID();
            timestamp = NewerRedCoinMessage.GetTimeStamp();
            gamePackage = Application.identifier;
            // Sign input is playerId, timestamp, gamePackage, key, with no separators; e.g.
            // playerId "p1" and timestamp 1700 start it as "p11700".
            string originSign = playerId + timestamp.ToString() + gamePackage + Md5Key;
            sign = NewerRedCoinMessage.GetMd5Sign(originSign);
        }
    }

    public class CGSevenDaySign : CGCommonBase
    {
    	public string playerId;
    	public int signType;
        public long timestamp;
        public string sign;
    	public string gamePackage;
        public CGSevenDaySign(int _signType)
        {
            path = "SIGN";
            playerId = NewerRedCoinModel.Instance.GetPlayerID();
    		signType = _signType;
            // Taken once here, so sending the same object again resends the same timestamp and
            // sign.
            timestamp = NewerRedCoinMessage.GetTimeStamp();
            gamePackage = Application.identifier;
            // signType sits between playerId and timestamp: playerId "p1", signType 2 and
            // timestamp 100 give "p12100" before the package and key.
            string originSign = playerId + signType.ToString() + timestamp.ToString() + gamePackage + Md5Key;
            sign = NewerRedCoinMessage.GetMd5Sign(originSign);
        }
    }

    public class CGSignReward : CGCommonBase
    {
    	public string playerId;
        public int rewardId;
        public long timestamp;
        public string sign;
    	public string gamePackage;
        public CGSignReward(int _rewardId)
        {
            path = "SIGN_REWARD";
            playerId = NewerRedCoinModel.Instance.GetPlayerID();
            rewardId = _rewardId;
            timestamp = NewerRedCoinMessage.GetTimeStamp();
            gamePackage = Application.identifier;
            // Same shape as SIGN, with rewardId in place of signType.
            string originSign = playerId + rewardId.ToString() + timestamp.ToString() + gamePackage + Md5Key;
            sign = NewerRedCoinMessage.GetMd5Sign(originSign);
        }
    }

    public class CGLevelUp : CGCommonBase
    {
    	public string playerId;
        public int grade;
        public long timestamp;
        public string sign;
    	public string gamePackage;
    	public CGLevelUp()
        {
            path = "UPGRADE";
            playerId = NewerRedCoinModel.Instance.GetPlayerID();
            // grade is taken from the model at construction time.
            grade = NewerRedCoinModel.Instance.GetGrade();
            timestamp = NewerRedCoinMessage.GetTimeStamp();
            gamePackage = Application.identifier;
            // Unlike most requests here, grade leads the sign input, ahead of playerId.
            string originSign = grade.ToString() + playerId + timestamp.ToString() + gamePackage + Md5Key;
            sign = NewerRedCoinMessage.GetMd5Sign(originSign);
        }
    }

    public class CGClientData : CGCommonBase
    {
    	public string playerId;
        public string data;
        public long timestamp;
        public string sign;
    	public string gamePackage;
    	public CGClientData(string _data)
        {
            path = "CLIENT_DATA";
            playerId = NewerRedCoinModel.Instance.GetPlayerID();
            data = _data;
            timestamp = NewerRedCoinMessage.GetTimeStamp();
            gamePackage = Application.identifier;
            // data leads the sign input, so the whole client data string is signed.
            string originSign = data + playerId + timestamp.ToString() + gamePackage + Md5Key;
            sign = NewerRedCoinMessage.GetMd5Sign(originSign);
        }
    }

    public class CGWalletFreeReward : CGCommonBase
    {
    	public string playerId;
        public long timestamp;
        public string sign;
    	public string gamePackage;
    	public CGWalletFreeReward()
        {
            path = "PAPER_MONEY_FREE";
            playerId = NewerRedCoinModel.Instance.GetPlayerID();
            timestamp = NewerRedCoinMessage.GetTimeStamp();
            gamePackage = Application.identifier;
            // Same input order as CGPlayerLogin: playerId, timestamp, gamePackage, key.
            string originSign = playerId + timestamp.ToString() + gamePackage + Md5Key;
            sign = NewerRedCoinMessage.GetMd5Sign(originSign);
        }
    }

    public class CGVideo : CGCommonBase
    {
    	public string playerId;
        public NewerRedCoinModel.VideoType type;
        public int taskId;
        public long timestamp;
        public string sign;
    	public string gamePackage;
    	public CGVideo(NewerRedCoinModel.VideoType _videoType, int _taskId)
        {
            path = "VIDEO";
            playerId = NewerRedCoinModel.Instance.GetPlayerID();
            // type goes into the JSON body as well as into the sign.
            type = _videoType;
            taskId = _taskId;
            timestamp = NewerRedCoinMessage.GetTimeStamp();
            gamePackage = Application.identifier;
            // taskId precedes timestamp and type comes after it; type.ToString() adds the enum
            // member's name, or its number when the value is not a defined member.
            string originSign = playerId + taskId.ToString() + timestamp.ToString() + type.ToString() + gamePackage + Md5Key;
            sign = NewerRedCoinMessage.GetMd5Sign(originSign);
        }
    }

    public class CGStartWork : CGCommonBase
    {
    	public string playerId;
        public int taskId;
        public long timestamp;
        public string sign;
    	public string gamePackage;
    	public CGStartWork(int _taskId)
        {
            path = "TASK_WORK";
            playerId = NewerRedCoinModel.Instance.GetPlayerID();
            taskId = _taskId;
            timestamp = NewerRedCoinMessage.GetTimeStamp();
            gamePackage = Application.identifier;
            // Same order as CGVideo without the type: playerId, taskId, timestamp, gamePackage,
            // key.
            string originSign = playerId + taskId.ToString() + timestamp.ToString() + gamePackage + Md5Key;
            sign = NewerRedCoinMessage.GetMd5Sign(originSign);
        }
    }

    public class CGWorkOrPlanReward : CGCommonBase
    {
    	public string playerId;
        public int taskId;
        public long timestamp;
        public string sign;
    	public string gamePackage;
    	public CGWorkOrPlanReward(int _taskId)
        {
            // Fields and sign order match CGStartWork; only the action path differs.
            path = "TASK_REWARD";
            playerId = NewerRedCoinModel.Instance.GetPlayerID();
            taskId = _taskId;
            timestamp = NewerRedCoinMessage.GetTimeStamp();
            gamePackage = Application.identifier;
            string originSign = playerId + taskId.ToString() + timestamp.ToString() + gamePackage + Md5Key;
            sign = NewerRedCoinMessage.GetMd5Sign(originSign);
        }
    }

    public class CGGetRedCoinWay : CGCommonBase
    {
    	public string playerId;
        public long coin;
        public string reason;
        public long timestamp;
        public string sign;
    	public string gamePackage;
        public CGGetRedCoinWay(long _coin,string _reason)
    	{
    		path = "RED_PACK_COIN";
    		playerId = NewerRedCoinModel.Instance.GetPlayerID();
    		coin = _coin;
    		reason = _reason;
    		timestamp = NewerRedCoinMessage.GetTimeStamp();
    		gamePackage = Application.identifier;
    		// coin leads and reason follows playerId; a null reason adds nothing, since C#
    		// concatenation treats null as empty.
    		string originSign = coin.ToString() + playerId + reason + timestamp.ToString() + gamePackage + Md5Key;
    		sign = NewerRedCoinMessage.GetMd5Sign(originSign);
    	}
    }

    public class CGGetRedCoinRecord : CGCommonBase
    {
    	public string playerId;
        public long timestamp;
        public string sign;
    	public string gamePackage;
    	public CGGetRedCoinRecord()
    	{
    		path = "RED_PACK_COIN_RECORD";
    		playerId = NewerRedCoinModel.Instance.GetPlayerID();
    		timestamp = NewerRedCoinMessage.GetTimeStamp();
    		gamePackage = Application.identifier;
    		// Sign input uses only playerId, timestamp, gamePackage and key.
    		string originSign = playerId  + timestamp.ToString() + gamePackage + Md5Key;
    		sign = NewerRedCoinMessage.GetMd5Sign(originSign);
    	}
    }

    public class CGUseBomb : CGCommonBase
    {
    	public string playerId;
        public long timestamp;
        public string sign;
    	public string gamePackage;
    	public CGUseBomb()
    	{
    		path = "USE_WELFARE";
    		playerId = NewerRedCoinModel.Instance.GetPlayerID();
    		timestamp = NewerRedCoinMessage.GetTimeStamp();
    		gamePackage = Application.identifier;
    		// Same inputs as CGGetRedCoinRecord; only the path sets USE_WELFARE apart.
    		string originSign = playerId + timestamp.ToString() + gamePackage + Md5Key;
    		sign = NewerRedCoinMessage.GetMd5Sign(originSign);
    	}
    }

    public class CGLegalMoney : CGCommonBase
    {
    	public string playerId;
        public long timestamp;
        public string sign;
    	public string gamePackage;
    	public CGLegalMoney()
    	{
    		path = "LEGAL_MONEY";
    		playerId = NewerRedCoinModel.Instance.GetPlayerID();
    		timestamp = NewerRedCoinMessage.GetTimeStamp();
    		gamePackage = Application.identifier;
    		// Same inputs again; requests with this shape differ only by path.
    		string originSign = playerId + timestamp.ToString() + gamePackage + Md5Key;
    		sign = NewerRedCoinMessage.GetMd5Sign(originSign);
    	}
    }
}
