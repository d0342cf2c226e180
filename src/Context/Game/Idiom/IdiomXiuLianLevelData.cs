/*
 * One level of XiuLian quiz items, serialized with JsonUtility. ToJson writes it to idiomXiuLian
 * plus Level plus .json in the XiuLian folder. The NonSerialized answer list, RightIndex and Id
 * are left out of that file.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.Game.Idiom
{
	[Serializable]
	public class IdiomXiuLianLevelData
	{
		public int Level;

		public List<IdiomXiuLianData> IdiomDatas = new List<IdiomXiuLianData>();

		public void ToJson()
		{
			FileUtils.WriteAllText(PathUtils.CombinePath(PathUtils.IdiomXiuLianFolderPath, "idiomXiuLian" + Level + ".json"), JsonUtility.ToJson(this));
		}

		/// <summary>
		/// Linear search that returns the first item whose Idiom equals the argument, or null when
		/// none does.
		/// </summary>
		public IdiomXiuLianData GetIdiomXiuLianData(string idiom)
		{
			for (int i = 0; i < IdiomDatas.Count; i++)
			{
				if (IdiomDatas[i].Idiom.Equals(idiom))
				{
					return IdiomDatas[i];
				}
			}
			return null;
		}
	}
}
