/*
 * Three serialized switches that decide where the client loads assets from and whether it shows
 * logs; the class holds no logic.
 */
using System;
using com.bribevex;
using com.bribevex.nativecode;
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.Common
{
	[Serializable]
	public class ClientResourceConfig : JsonData
	{
		//资源加载来源
		public bool IsLoadAssetBundle;
		//资源加载来源（当且仅当m_IsLoadAssetBundle = false时有效）
		public bool IsEditorLoadAssetBundle;
		//显示Log（包含报错）
		public bool IsShowLog;
	}
}
