/*
 * Response payload types that JsonUtility fills from the server's JSON, one for each activity
 * request plus the server-time reply. Field names have to match the JSON keys exactly.
 * ActivityGCBase holds errorCode, which MessageManager reads from every reply before it parses the
 * concrete type by message type.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using DataPacker;
using com.bribevex.SDK;

namespace com.bribevex.SDK
{
    [Serializable]
    public class ActivityGCBase
    {
        /// <summary>
        /// Private and not marked SerializeField, so JsonUtility leaves it unset.
        /// </summary>
        private com.bribevex.SDK.Http.Message message;
        /// <summary>
        /// Zero means success; MessageManager.HandleError looks up any other value in the
        /// wrong-text table.
        /// </summary>
        public int errorCode;

        public void SetMessage(byte[] bytes)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2823))
            {
                IFix.WrappersManagerImpl.GetPatch(2823).__Gen_Wrap_0(this, bytes);
                return;
            }
        }
    }

    [Serializable]
    public class GCPhoneInit : ActivityGCBase
    {
        public int playerId;
        public int signDay;
        public long signMs;
        public int drawCount;
        public int redPackChip;
        public int phoneChip;
        public long serverTime;
        public string orderId;
        public string userName;
        public string phoneNumber;
        public string address;
    }

    [Serializable]
    public class GCPhoneSign : ActivityGCBase
    {
        public int playerId;
        public int rewardNum;
        public int signDay;
        public long signMs;
    }

    [Serializable]
    public class GCPhoneDraw : ActivityGCBase
    {
        public int playerId;
        public string rewardType;
        public int rewardNum;
        public int pos;
    }

    [Serializable]
    public class GCPhoneAddress : ActivityGCBase
    {
        public string orderId;
        public int phoneChip;
        public string userName;
        public string phoneNumber;
        public string address;
    }

    [Serializable]
    public class GCServerTime : ActivityGCBase
    {
        /// <summary>
        /// MessageManager copies this value into SystemTimeManager.ServerTime.
        /// </summary>
        public long time;
    }
}
