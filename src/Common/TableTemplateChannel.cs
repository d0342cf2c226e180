/*
 * Maps one row of the channel table onto public string fields by reading nine string columns in a
 * fixed order after the base columns. The first of these is kept private. It is exposed through
 * ITableTemplateEnum as both EnumString and Comment, so that column identifies the row wherever an
 * enum-style name or comment is needed.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateChannel : TableTemplateBase, ITableTemplateEnum
    {
        private string _channelIdString;
        
        public string ChannelChineseName;
        
        public string ChannelEnglishName;
        
        public string YiJieChannelID;
        
        public string FValue;
        
        public string PatchVersionDownloadURI;
        
        public string AfficheDownloadURI;
        
        public string ServerListDownloadURI;
        
        public string LogUploadURI;
        
        public TableTemplateChannel(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            // Parse takes no column name, so each call reads the next column of this row.
            // Reordering these lines shifts every later field.
            s.Parse(LineIndex, ref _channelIdString);
            s.Parse(LineIndex, ref ChannelChineseName);
            s.Parse(LineIndex, ref ChannelEnglishName);
            s.Parse(LineIndex, ref YiJieChannelID);
            s.Parse(LineIndex, ref FValue);
            s.Parse(LineIndex, ref PatchVersionDownloadURI);
            s.Parse(LineIndex, ref AfficheDownloadURI);
            s.Parse(LineIndex, ref ServerListDownloadURI);
            s.Parse(LineIndex, ref LogUploadURI);
        }

        public string EnumString => _channelIdString;

        public string Comment => _channelIdString;
    }
}
