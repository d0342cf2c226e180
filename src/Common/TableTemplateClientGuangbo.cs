/*
 * Maps one client broadcast row and keeps a static TemplateId index of all rows. InitData must run
 * once the table is loaded: it rebuilds the index through the data manager and appends a default
 * entry to GuangBoModel for each Main-channel row. ClearData empties only the index, and
 * IsInitedData just checks whether the index has entries.
 */
using Wintellect.PowerCollections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex;
using com.bribevex.Context.Game.Base;
using com.bribevex.Context.Game.GuangBo;

namespace com.bribevex.Common
{
    public class TableTemplateClientGuangbo : TableTemplateBase
    {
        public TableTemplateClientGuangbo(int lineIndex) : base (lineIndex)
        {
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            // The first column after the base fields is not read by the client.
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref ContentId);
            s.Parse(LineIndex, ref GuangBoChannelType, TypeUtils.GetEnumInvalid<GuangBoDefine.GuangBoChannelType>());
            s.Parse(LineIndex, ref Priority);
            s.Parse(LineIndex, ref IsClientGuangBo);
            s.Parse(LineIndex, ref GuangBoTimes);
            s.Parse(LineIndex, ref IsCanControl);
        }

        public override void PostImportData()
        {
            base.PostImportData();
        }

        public static readonly Dictionary<int, TableTemplateClientGuangbo> sClientGuangBoDic =
            new Dictionary<int, TableTemplateClientGuangbo>();

        public static void InitData()
        {
            sClientGuangBoDic.Clear();
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateClientGuangbo>(tableRow =>
            {
                // Dictionary.Add throws on a repeated key, but ids are unique within one table
                // because LoadTables drops rows with duplicate TemplateIds.
                sClientGuangBoDic.Add(tableRow.TemplateId, tableRow);
                if (tableRow.GuangBoChannelType == GuangBoDefine.GuangBoChannelType.Main)
                {
                    // This list is appended to here and never cleared, so each InitData call adds
                    // one entry per Main-channel row.
                    Singleton<GuangBoModel>.Instance.DefaultChannelGuangBoInfos.Add(new GuangBoInfo(true, tableRow.TemplateId, tableRow.IsCanControl));
                }
            } );
        }

        public static void ClearData()
        {
            sClientGuangBoDic.Clear();  
        }

        #region ITableTemplate getter
        public string Content
        {
            get
            {
                // The text is looked up through LanguageManager on every read rather than stored.
                return LanguageManager.ToContent(ContentId);
            }
        }

        public static bool IsInitedData
        {
            // An empty broadcast table leaves the index empty, so this stays false even after
            // InitData.
            get { return sClientGuangBoDic.Count > 0; }
        }

        #endregion

        
        #region 本地广播表

        public int ContentId;
        public GuangBoDefine.GuangBoChannelType GuangBoChannelType; //广播频道
        public int Priority; //优先级
        public bool IsClientGuangBo; //是否是本地广播
        public string[] GuangBoTimes;  //触发广播的时间
        public bool IsCanControl; //是否能够关闭

        #endregion
    }
}
