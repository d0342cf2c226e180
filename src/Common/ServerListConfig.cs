/*
 * Describes server groups and servers loaded from JSON, with lookups by id and views that bucket
 * servers by GroupId. Each view property builds a new dictionary on every read and visits Servers
 * in list order, so each group's list keeps that order. The shown-only view skips servers whose
 * IsShow is false, and it returns null instead of an empty dictionary when no server remains.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// 服务器列表配置：服务器分组与各服务器
    /// </summary>
    [Serializable]
    public class ServerListConfig : JsonData
    {
        [Serializable]
        public class GroupInfo
        {
            public int Id;
        }

        [Serializable]
        public class ServerInfo
        {
            public int Id;
            public int GroupId;
            public bool IsShow;
        }

        public List<GroupInfo> Groups = new List<GroupInfo>();

        public List<ServerInfo> Servers = new List<ServerInfo>();

        /// <summary>
        /// 按分组归类的全部服务器
        /// </summary>
        public Dictionary<int, List<ServerInfo>> AllGroupServerDic
        {
            get { return GetGroupServers(false); }
        }

        /// <summary>
        /// 按分组归类的可显示服务器，没有时为null
        /// </summary>
        public Dictionary<int, List<ServerInfo>> AllGroupServerInfoDic
        {
            get
            {
                var dic = GetGroupServers(true);
                return dic.Count > 0 ? dic : null;
            }
        }

        public bool ExistId(int serverId)
        {
            return null != GetServerById(serverId);
        }

        public ServerInfo GetServerById(int serverId)
        {
            // Find returns the first server with a matching id, or null when there is none.
            return Servers.Find(info => info.Id == serverId);
        }

        public ServerInfo GetFirstServer()
        {
            return Servers.Count > 0 ? Servers[0] : null;
        }

        public GroupInfo GetGroupInfoById(int groupId)
        {
            return Groups.Find(info => info.Id == groupId);
        }

        public bool IsShowServerInfo(ServerInfo info)
        {
            return null != info && info.IsShow;
        }

        private Dictionary<int, List<ServerInfo>> GetGroupServers(bool isOnlyShow)
        {
            var dic = new Dictionary<int, List<ServerInfo>>();
            foreach (var info in Servers)
            {
                if (isOnlyShow && !IsShowServerInfo(info))
                {
                    continue;
                }
                // A group becomes a key only when at least one server refers to it. A GroupInfo
                // with no servers gets no entry, while a GroupId that is absent from Groups still
                // gets one.
                if (!dic.ContainsKey(info.GroupId))
                {
                    dic.Add(info.GroupId, new List<ServerInfo>());
                }
                dic[info.GroupId].Add(info);
            }
            return dic;
        }
    }
}
