/*
 * Base for response types, carrying the errorCode and playerId fields that derived responses
 * share.
 */
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Common
{
    public class NewerRedCoinGCBase
    {
        private Message message;
        public int errorCode;
        public string playerId;

        public void SetMessage(byte[] bytes)
        {
        }
    }
}
