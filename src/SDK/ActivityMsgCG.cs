/*
 * Defines the request messages for the phone red-packet activity and the server-time query. Each
 * concrete message sets path to a MessageType value. The activity requests also fill in the player
 * id, app identifier and a millisecond timestamp, then sign them. The base SendMessage raises the
 * UI raycast blocker and schedules a wait indicator; the common-tool subclass then serializes the
 * object's public fields to JSON and posts them through NetworkManager, using path as the action.
 * Replies arrive through MessageManager.DispatchMessage, which clears both UI flags.
 */
using UnityEngine;
using UnityEngine.Networking;
using DataPacker;
using com.bribevex.Common;
using com.bribevex.SDK.Http;
using com.bribevex.SDK.RedPacket;


namespace com.bribevex.SDK
{
    public class CGBase
    {
        /// <summary>
        /// JsonUtility doesn't serialize protected fields, so path, url and Md5Key never appear in
        /// the request body.
        /// </summary>
        protected string path;
        protected string url = "http://203.0.113.10:8200/";
        protected string Md5Key = "YOUR_MD5_KEY";

        public virtual void SendMessage(int timeout = 5000)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2824))
            {
                IFix.WrappersManagerImpl.GetPatch(2824).__Gen_Wrap_34(this, timeout);
                return;
            }
            if (RedPacketManager.Instance.isOpenLog)
                Debug.Log("向服务器发送" + this.path + " " + JsonUtility.ToJson(this));

            // Set before sending; MessageManager.DispatchMessage clears it when a reply arrives.
            Singleton<Context.UI.UIModel>.Instance.UIBlockRaycastShow =true;
            // After 1.5 seconds, if no reply has cleared the blocker, the waiting-for-server
            // indicator is shown. A reply within that time means the indicator never appears.
            ManagerMediator.TaskQueueManager.DelayAction(() => {
                if (Singleton<Context.UI.UIModel>.Instance.UIBlockRaycastShow)
                {
                    Singleton<Context.UI.UIModel>.Instance.IsShowWaitServerResponse = true;//等待返回数据
                }
            }, 1.5f);
        }
    }

    public class CGCommonToolBase : CGBase
    {
        public override void SendMessage(int timeout = 5000)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2828))
            {
                IFix.WrappersManagerImpl.GetPatch(2828).__Gen_Wrap_34(this, timeout);
                return;
            }
            base.SendMessage(timeout);
            // The endpoint comes from RedPacketManager.Instance.url, not from this class's url
            // field. Path is sent both as the query action and again as the second argument to
            // NetworkManager.
            NetworkManager.SendMessage($"{RedPacketManager.Instance.url}commonTool.htm?action={this.path}", this.path, System.Text.Encoding.UTF8.GetBytes(JsonUtility.ToJson(this)), timeout);
        }
    }

    public class CGPhoneInit : CGCommonToolBase
    {
        public string redPackId;
        public string gamePackage;
        public int level;
        public long timestamp;
        public string sign;

        public CGPhoneInit(int _level)
        {
            path = MessageType.PhoneInitMessage;
            redPackId = RedPacketManager.playerId;
            gamePackage = Application.identifier;
            level = _level;
            timestamp = MessageManager.GetTimeStamp();

            // The signed fields are joined without separators in alphabetical order of field name,
            // then the key is added. gamePackage "a.b", level 3, redPackId "7" and timestamp 1000
            // give "a.b371000" before the key.
            var math_str = this.gamePackage + this.level + this.redPackId + this.timestamp + this.Md5Key;

            sign = MessageManager.GetMd5Sign(math_str);
        }
    }

    public class CGPhoneSign : CGCommonToolBase
    {
        public string redPackId;
        public string gamePackage;
        public int level;
        public long timestamp;
        public string sign;

        public CGPhoneSign(int _level)
        {
            path = MessageType.PhoneSignMessage;
            redPackId = RedPacketManager.playerId;
            gamePackage = Application.identifier;
            level = _level;
            timestamp = MessageManager.GetTimeStamp();

            // Uses the same signing order as CGPhoneInit.
            var math_str = this.gamePackage + this.level + this.redPackId + this.timestamp + this.Md5Key;

            sign = MessageManager.GetMd5Sign(math_str);
        }
    }

    public class CGPhoneDraw : CGCommonToolBase
    {
        public string redPackId;
        public string gamePackage;
        public int level;
        public long timestamp;
        public string sign;

        public CGPhoneDraw(int _level)
        {
            path = MessageType.PhoneDrawMessage;
            redPackId = RedPacketManager.playerId;
            gamePackage = Application.identifier;
            level = _level;
            timestamp = MessageManager.GetTimeStamp();

            // Uses the same signing order as CGPhoneInit.
            var math_str = this.gamePackage + this.level + this.redPackId + this.timestamp + this.Md5Key;

            sign = MessageManager.GetMd5Sign(math_str);
        }
    }

    public class CGPhoneAddress : CGCommonToolBase
    {
        public string redPackId;
        public string gamePackage;
        public string userName;
        public string phoneNumber;
        public string address;
        public long timestamp;
        public string sign;

        public CGPhoneAddress(string _userName, string _phone, string _address)
        {
            path = MessageType.PhoneAddressMessage;
            redPackId = RedPacketManager.playerId;
            gamePackage = Application.identifier;
            this.userName = _userName;
            this.phoneNumber = _phone;
            this.address = _address;
            timestamp = MessageManager.GetTimeStamp();

            // Keeps the alphabetical order with the address fields: address, gamePackage,
            // phoneNumber, redPackId, timestamp, userName, then the key.
            var math_str = this.address + this.gamePackage + this.phoneNumber + this.redPackId + this.timestamp + this.userName + this.Md5Key;

            sign = MessageManager.GetMd5Sign(math_str);
        }
    }

    public class CGServerTime : CGCommonToolBase
    {
        /// <summary>
        /// Has no public fields, so the request body is an empty JSON object and no sign is sent.
        /// </summary>
        public CGServerTime()
        {
            path = MessageType.ServerTimeMessage;
        }
    }
}
