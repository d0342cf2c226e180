/*
 * Holds timing measurements and atlas usage for one prefab's load and UI setup. It formats them
 * either as one readable log line or as a tab-separated row that matches the column header from
 * GetFileHead. Callers fill the public fields, and the formatting methods only read them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IFix;
using Object = UnityEngine.Object;

namespace com.bribevex.Common
{
    public class StopWatchPrefabPerReport
    {
        /// <summary>
        /// 如果想新增记录项目请先声明，然后到GetLog获取内网log的地方里面改写
        /// </summary>
        public string GameObjectName;

        public long InstiateTime;
        public long UiInjectTime;
        public long CreateUIviewTime;
        public long ShowUiTime;
        public long InitAfterShowTime;
        public int AtlasCount;
        public List<string> AtliasNameList = new List<string>();
        public bool IsFull = false;
        public string GetLog()
        {
            if (IFix.WrappersManagerImpl.IsPatched(2813))
            {
                return IFix.WrappersManagerImpl.GetPatch(2813).__Gen_Wrap_8(this);
            }
            string tempStr = string.Empty;
            // Puts "+++" before each atlas name, so names a and b give "+++a+++b".
            foreach (string atliasName in AtliasNameList)
            {
                tempStr = tempStr + "+++" + atliasName;
            }
            return  "预设体名字[ "+ GameObjectName +" ]，实例化时间[ " + InstiateTime + " ]，反射时间[ " + UiInjectTime + " ]，createUIview时间[ " + CreateUIviewTime + " ]，showUI时间[ " + ShowUiTime + " ]，InitAfter时间[ "+ InitAfterShowTime + " ]，图集个数个数[ "+AtlasCount+ "],所包含所有图集的名字"+tempStr;
        }

      public  static string  GetFileHead()
        {
            if (IFix.WrappersManagerImpl.IsPatched(2702))
            {
                return IFix.WrappersManagerImpl.GetPatch(2702).__Gen_Wrap_78();
            }
            // Returns eight tab-separated column names. GetFileContent writes values in the same
            // order, followed by the atlas names as extra columns that have no header.
            return "预设体名字\t实例化时间\t 反射时间\tcreateUIview时间\tshowUI时间\tInitAfter时间\t总的消耗时间\t图集个数个数\t";
        }

        public string GetFileContent()
        {
            if (IFix.WrappersManagerImpl.IsPatched(2703))
            {
                return IFix.WrappersManagerImpl.GetPatch(2703).__Gen_Wrap_8(this);
            }
            string tempStr = string.Empty;
            foreach (string atliasName in AtliasNameList)
            {
                tempStr = tempStr + "\t" + atliasName;
            }
            // The total column adds up only InstiateTime, UiInjectTime and InitAfterShowTime; for
            // 20, 5 and 10 it is 35.
            return GameObjectName + "\t" + InstiateTime + "\t" + UiInjectTime + "\t" + CreateUIviewTime + "\t" + ShowUiTime + "\t" + InitAfterShowTime
                   + "\t" + (InitAfterShowTime + UiInjectTime + InstiateTime) + "\t" + AtlasCount+ "\t"+tempStr; ;
        }
    }
}
