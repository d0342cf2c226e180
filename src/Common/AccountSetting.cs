/*
 * A serializable account record with the last password and channel used and its SDK data.
 */
using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 账号存档：按账号名存放在PlayerPrefs中
    /// </summary>
    [Serializable]
    public class AccountSetting : JsonData
    {
        public string LastPassword;

        public string LastChannel;

        public SDKData SDKData;
    }
}
