/*
 * Holds the after-login notice flag and its list of notice pictures, loaded as JSON data, and
 * hands the pictures out one at a time through an internal cursor.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.Common;
using System;

namespace com.bribevex.Common
{
	[Serializable]
	public class AfficheAfterLoginConfig : JsonData
	{
		
		public bool IsShowAferLogin;
		


		[SerializeField]
		private List<NoticePictrues> _loginNoticePictures;
		
		public List<NoticePictrues> GetNoticePictrues{
			get{return _loginNoticePictures;}
		}


		[Serializable]
		public class NoticePictrues
		{
			public  int Index;//公告索引
			public string SpriteName;
		}



		/// <summary>
		/// Cursor for GetNoticePictrue. With two pictures, the calls return index 0, then index 1,
		/// then null while resetting to 0, so the fourth call starts again at index 0.
		/// </summary>
		private int _currentIndex = 0;

		public NoticePictrues GetNoticePictrue()
		{
			if (_currentIndex >= GetNoticePictrues.Count) {
				_currentIndex = 0;
				return null;
			}
			return GetNoticePictrues [_currentIndex++];
		}

	}
}
