/*
 * Holds the login notice list, loaded as JSON data, and splits it by IsBeforeLogin into notices
 * shown before login and notices shown after it.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.Common;
using System;

namespace com.bribevex.Common
{
	[Serializable]
	public class AfficheConfig : JsonData
	{
		public bool IsShowBeforeLogin;
		[SerializeField]
		private List<NoticeInfo> _loginNoticeinfos;

		[Serializable]
		public class NoticeInfo
		{
			public int Index;//公告索引
			public string Name;
			public string Content;
			public int IsGongHao;//0,不是；1，是公众号公告
			public int IsBeforeLogin;//0，不是登录前公告，1，是
		}

		/// <summary>
		/// Builds a new list on every read and keeps the source order; only entries whose
		/// IsBeforeLogin is exactly 1 qualify.
		/// </summary>
		public List<NoticeInfo> GetBeforeLoginNoticeInfos{
			get{
				List<NoticeInfo> list = new List<NoticeInfo>();
				for (int i = 0; i < _loginNoticeinfos.Count; i++) {
					if (_loginNoticeinfos [i].IsBeforeLogin == 1) {
						list.Add (_loginNoticeinfos [i]);
					}
				}
				return list;
			}
		}

		public List<NoticeInfo> GetAferLoginNoticeInfos{
			get{
				List<NoticeInfo> list = new List<NoticeInfo>();
				for (int i = 0; i < _loginNoticeinfos.Count; i++) {
					// Only an exact 0 qualifies here, so an entry with a value such as 2 appears
					// in neither list.
					if (_loginNoticeinfos [i].IsBeforeLogin==0) {
						list.Add (_loginNoticeinfos [i]);
					}
				}
				return list;
			}
		}
		
	}
}
