/*
 * Builds signed requests for the platform.htm endpoint. Each subclass constructor sets path, fills
 * its public fields and computes sign from a concatenation ending with Md5Key. SendMessage then
 * raises the UI block, serializes the public fields with JsonUtility and posts them as UTF-8 bytes
 * with path as the action. The constructor has to run before SendMessage, since path forms the
 * URL.
 */
using com.bribevex.Context.Game.NewerRedCoin;
using com.bribevex.Context.UI;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Common
{
    public class NewerRedCoinCGBase
    {
    	/// <summary>
    	/// 标识
    	/// </summary>
    	protected string path;

    	/// <summary>
    	/// 发送消息
    	/// </summary>
    	public virtual void SendMessage(int timeout = 5000)
    	{
    		// Raised before sending; the delayed check below reads it again.
    		Singleton<UIModel>.Instance.UIBlockRaycastShow = true;
    		ManagerMediator.TaskQueueManager.DelayAction(
    			()=>
    			{
    				// If the block has dropped within 1.5 seconds, no wait indicator is shown.
    				if (Singleton<UIModel>.Instance.UIBlockRaycastShow)
    				{
    					Singleton<UIModel>.Instance.IsShowWaitServerResponse = true;
    				}
    			}, 1.5f);
    	}

    	/// <summary>
    	/// Protected, so JsonUtility.ToJson leaves it out of the request body.
    	/// </summary>
    	protected string Md5Key = "YOUR_MD5_SIGN_KEY";
    }

    public class CGWeChatBase : NewerRedCoinCGBase
    {
    	public override void SendMessage(int timeout = 5000)
    	{
    		base.SendMessage(timeout);
    		LogManager.LogError("向服务器发送" + NewerRedCoinMessage.Instance.Url + "platform.htm?action="+path+" " + JsonUtility.ToJson(this));
    		NetworkManager.SendMessage(NewerRedCoinMessage.Instance.Url + "platform.htm?action="+path,path,System.Text.Encoding.UTF8.GetBytes(JsonUtility.ToJson(this)),timeout);
    	}
    }

    //微信登录
    public class CGWeixinLogin : CGWeChatBase
    {
    	public string code;
        public string gamePackage;
        public long timestamp;
        public string sign;
    	public CGWeixinLogin(string code)
    	{
    		path = "juniorWeixinLogin";
    		this.gamePackage = Application.identifier;
            this.code = code;
            timestamp = NewerRedCoinMessage.GetTimeStamp();
            // Sign input order is gamePackage, code, timestamp, key, with no separators.
            string originSign = gamePackage + code + timestamp + Md5Key;
            sign = NewerRedCoinMessage.GetMd5Sign(originSign);
    	}
    }

    public class CGWeChatCash : CGWeChatBase
    {
    	public string gamePackage;
        public string openid;
        public int chargeId;
        public long timestamp;
        public string sign;
    	public CGWeChatCash(int _chargeId)
    	{
    		path = "juniorWeixinCash";
    		gamePackage = Application.identifier;
    		openid = NewerRedCoinModel.Instance.GetOpenId();
    		chargeId = _chargeId;
    		timestamp = NewerRedCoinMessage.GetTimeStamp();
    		// chargeId and timestamp become decimal text here, e.g. chargeId 3 adds "3".
    		string originSign = gamePackage + openid + chargeId + timestamp + Md5Key;
    		sign = NewerRedCoinMessage.GetMd5Sign(originSign);
    	}
    }
}
