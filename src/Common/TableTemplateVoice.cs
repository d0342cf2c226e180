/*
 * Maps a voice row to a name, the id used as its enum string and comment, a delay value and an
 * integer array of audio ids.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateVoice : TableTemplateBase, ITableTemplateEnum
    {
        public string VoiceName;

        public string VoiceId;

        public int DelayTimes;

        public int[] AudioIds;

        public TableTemplateVoice(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref VoiceName);
            s.Parse(LineIndex, ref VoiceId);
            // The column between VoiceId and DelayTimes is skipped. AudioIds comes from a single
            // column parsed as an array.
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref DelayTimes);
            s.Parse(LineIndex, ref AudioIds);
        }

        public string EnumString => VoiceId;

        public string Comment => VoiceId;
    }
}
