/*
 * Holds one row of a time-window table: a start and end time as raw strings, three integer
 * settings, and two text ids. TimeFrameName and NotificationContent look up their display strings
 * through LanguageManager each time they are read.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateChiji : TableTemplateBase
    {
        public string StartTime;
        public string EndTime;
        public int BonusWeight;
        public int GainTiLi;
        public int BonusTemplateId;
        public int TimeFrameNameId;
        public string TimeFrameName => LanguageManager.ToContent(TimeFrameNameId);
        public int NotificationContentId;
        public string NotificationContent => LanguageManager.ToContent(NotificationContentId);
        
        public TableTemplateChiji(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref StartTime);
            s.Parse(LineIndex, ref EndTime);
            s.Parse(LineIndex, ref BonusWeight);
            s.Parse(LineIndex, ref GainTiLi);
            s.Parse(LineIndex, ref BonusTemplateId);
            // Each SkipField drops the column just before a text id, so the id is read from the
            // column that follows it.
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref TimeFrameNameId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref NotificationContentId);
        }

        public override void PostImportData()
        {
            
        }
    }
}
