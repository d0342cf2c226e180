/*
 * Receives server replies for the activity messages and checks the shared errorCode. On failure it
 * shows an error prompt; for server-time replies it stores the time and runs a callback. The CG
 * message classes send the requests, and replies reach DispatchMessage, which also clears the UI
 * blocker and waiting indicator those sends raise. A per-path listener table can be filled and
 * emptied, and any error reply clears it. Static helpers supply the millisecond timestamp and MD5
 * signature that the request classes use.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.Http;
using DataPacker;
using UnityEngine;
using UnityEngine.Networking;

namespace com.bribevex.SDK
{
    public class MessageManager : MonoBehaviour
    {
        #region Singleton
        public static MessageManager Instance;

        private void Awake()
        {
            if (IFix.WrappersManagerImpl.IsPatched(2829))
            {
                IFix.WrappersManagerImpl.GetPatch(2829).__Gen_Wrap_1(this);
                return;
            }
            // The first instance to wake keeps the static slot; later instances leave it
            // unchanged.
            if (Instance != null)
                return;
            Instance = this;
        }
        #endregion

        public int errorCode;
        private bool isInit;
        public bool isOpenLog;

        private Dictionary<string, Action> msgHandleDic = new Dictionary<string, Action>();

        public void DispatchMessage(Message message)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2830))
            {
                IFix.WrappersManagerImpl.GetPatch(2830).__Gen_Wrap_0(this, message);
                return;
            }
            // Cleared before parsing, so the UI unblocks even when the reply carries an error.
            Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;
            Singleton<UIModel>.Instance.UIBlockRaycastShow = false;
            string payload = System.Text.Encoding.Default.GetString(message.Payload);
            // Parsing as the base type reads only errorCode; the same payload is parsed again as
            // the concrete type below.
            ActivityGCBase ret = JsonUtility.FromJson<ActivityGCBase>(payload);
            errorCode = ret.errorCode;
            if (errorCode != 0)
            {
                HandleError(errorCode);
                return;
            }

            string messageId = message.Type;
            switch (messageId)
            {
                // This is the only case handled. Other successful message types get no action
                // beyond the cleared UI flags.
                case MessageType.ServerTimeMessage:
                    GCServerTime SvTime = JsonUtility.FromJson<GCServerTime>(payload);
                    ManagerMediator.SystemTimeManager.ServerTime = SvTime.time;
                    // The callback isn't cleared after it runs, so it fires again on every later
                    // server-time reply until SendServerTimeMsg replaces it.
                    if (this._syncServerTimeAction != null)
                    {
                        this._syncServerTimeAction();
                    }
                    break;
            }
        }

        private void HandleError(int errorCode)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2831))
            {
                IFix.WrappersManagerImpl.GetPatch(2831).__Gen_Wrap_34(this, errorCode);
                return;
            }
            // Any error drops every registered listener before the prompt is shown.
            this.ClearListener();
            //处理错误码相关
            TableTemplateWrongTextDict tableTemplateWrongText = ManagerMediator.DataManager.GetTableData<TableTemplateWrongTextDict>(errorCode);
            // A code missing from the table shows a fallback prompt with the raw number, for
            // example "not exist code:42".
            if (tableTemplateWrongText == null)
            {
                UISignalManager.Instance.ShowPromptSignal.Dispatch("not exist code:" + errorCode);
                return;
            }
            UISignalManager.Instance.ShowPromptSignal.Dispatch(tableTemplateWrongText.Content);
        }

        private System.Action _syncServerTimeAction = null;

        public void SendServerTimeMsg(System.Action action = null)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2835))
            {
                IFix.WrappersManagerImpl.GetPatch(2835).__Gen_Wrap_0(this, action);
                return;
            }
            // A second call before the reply arrives replaces the first callback, so only the
            // latest one runs.
            this._syncServerTimeAction = action;
            new CGServerTime().SendMessage();
        }

        public void AddListener(string msgPath, Action action)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2836))
            {
                IFix.WrappersManagerImpl.GetPatch(2836).__Gen_Wrap_2(this, msgPath, action);
                return;
            }
            // Holds one action per path; registering again replaces the earlier action instead of
            // adding to it.
            if (!msgHandleDic.ContainsKey(msgPath))
                msgHandleDic.Add(msgPath, action);
            else
                msgHandleDic[msgPath] = action;
        }

        public void RemoveListener(string msgPath)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2837))
            {
                IFix.WrappersManagerImpl.GetPatch(2837).__Gen_Wrap_0(this, msgPath);
                return;
            }
            if (msgHandleDic.ContainsKey(msgPath))
                msgHandleDic.Remove(msgPath);
        }

        void InvokeListener(string msgPath)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2838))
            {
                IFix.WrappersManagerImpl.GetPatch(2838).__Gen_Wrap_0(this, msgPath);
                return;
            }
            if (msgHandleDic.ContainsKey(msgPath))
                msgHandleDic[msgPath]?.Invoke();

        }

        void ClearListener()
        {
            if (IFix.WrappersManagerImpl.IsPatched(2832))
            {
                IFix.WrappersManagerImpl.GetPatch(2832).__Gen_Wrap_1(this);
                return;
            }
            msgHandleDic.Clear();
        }

        #region 静态方法
        public static long GetTimeStamp()
        {
            if (IFix.WrappersManagerImpl.IsPatched(2839))
            {
                return IFix.WrappersManagerImpl.GetPatch(2839).__Gen_Wrap_327();
            }
            // Milliseconds since the Unix epoch in UTC; 1.5 seconds after the epoch gives 1500.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
        }

        public static string GetMd5Sign(string _str)
        {
            if (IFix.WrappersManagerImpl.IsPatched(2840))
            {
                return IFix.WrappersManagerImpl.GetPatch(2840).__Gen_Wrap_8(_str);
            }
            var md5_str = _str;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            byte[] result = Encoding.UTF8.GetBytes(md5_str);

            MD5 md5 = MD5.Create();

            result = md5.ComputeHash(result);

            // Each of the 16 hash bytes becomes two lowercase hex digits, giving a 32-character
            // string; byte 0x0A becomes "0a".
            for (int i = 0; i < result.Length; i++)
            {
                sb.Append(result[i].ToString("x2"));
            }

            return sb.ToString();

        }

        #endregion
    }
}
