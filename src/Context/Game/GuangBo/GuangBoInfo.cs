/*
 * Describes one broadcast entry. The constructor stores the flags and id, then fills the channel
 * and display text from the TableTemplateClientGuangbo table entry keyed by that id. An unknown id
 * logs an error, leaves Content empty and leaves the channel at its default, Main.
 */
using System.Collections.Generic;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.GuangBo
{
    public class GuangBoInfo
    {
        public long Id = -1;
        public bool IsClientGuangBo;
        public GuangBoDefine.GuangBoChannelType GuangBoChannelType;
        
        
        public int ClientGuangBoId; //客户端广播
        public List<string> StrParam;
        public List<int> IntParam;
        
        public string Content; //显示上去的字符串
        /// <summary>
        /// On a client entry this makes GuangBoModel skip it while LoginModel.IsGuangBoShow is
        /// false.
        /// </summary>
        public bool IsCanControl;

        public GuangBoInfo(bool isClientGuangBo,int clientGuangBoId, bool isCanControl)
        {
            IsClientGuangBo = isClientGuangBo;
            ClientGuangBoId = clientGuangBoId;
            IsCanControl = isCanControl;
            
            SetClientData();
        }
        void SetClientData()
        {
            if (!TableTemplateClientGuangbo.sClientGuangBoDic.ContainsKey(ClientGuangBoId))
            {
                LogManager.LogError("sClientGuangBoDic not Key", ClientGuangBoId);
                Content = string.Empty;
                return;
            }
            TableTemplateClientGuangbo tableTemplateClientGuangbo = TableTemplateClientGuangbo.sClientGuangBoDic[ClientGuangBoId];
            GuangBoChannelType = tableTemplateClientGuangbo.GuangBoChannelType;
            Content = tableTemplateClientGuangbo.Content;
        }

        void SetServerData()
        {

        }
    }
}
