/*
 * Groups the idiom explanations of one level for lookup by idiom text, and can save itself as an
 * encrypted JSON file named after that level.
 */
using System.Collections.Generic;
using System.IO;
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;
using DG.Tweening;
using IFix;
using Path = System.IO.Path;

namespace com.bribevex.Context.Game.Idiom
{
    //每一关数据
    [System.Serializable]
    public class IdiomExplainLevelData
    {
        public int Level;
        public List<IdiomExplainData> IdiomDatas = new List<IdiomExplainData>();

        [Patch]
        public void ToJson()
        {
            // Level 3, for example, is written to idiomExplain3.json.
            string path = PathUtils.CombinePath(PathUtils.IdiomExplainFolderPath, "idiomExplain" + Level + ".json");
            FileUtils.WriteAllText(path,EncryptDecipherTool_Encrypt.OnEncryption(UnityEngine.JsonUtility.ToJson(this)));
        }

        [Patch]
        public IdiomExplainData GetIdiomExplainData(string idiom)
        {
            // Linear search with an exact ordinal string match; it returns the first entry for
            // that idiom, or null if none matches.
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
