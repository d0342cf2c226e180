/*
 * Serialized channel settings: the server group id and the registration values for a third-party
 * platform, read by name elsewhere.
 */
using System;
using com.bribevex;
using com.bribevex.nativecode;
using UnityEngine;

namespace com.bribevex.Common
{
	[Serializable]
	public class ChannelConfig : JsonData
	{
		public int ChannelID;//服务器组id
		public string FeiDouThirdRegF;//飞豆平台flag
		public int FeiDouThirdRegGameId;//飞豆平台品牌n网络配置
		public int FeiDouThirdRegServerId;//飞豆平台品牌id

		public string FeiDouThirdRegKey;//飞豆平台key
	}
}
