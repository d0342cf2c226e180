/*
 * Maps a model row to a resource path, a dead material path and delay, an audio id, a bullet id
 * and two texture paths. It does not override PostImportData.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateModel : TableTemplateBase
    {
        public string ModelResourcePath;

        public string DeadMatPath;

        public float DeadMatDelayTime;
        
        public int ModelAudioId;
        
        public int BulletId;
        
        public string BaseTexturePath;

        public string BaseLowTexturePath;
        
        public TableTemplateModel(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            // The first column after the base ones is skipped, so ModelResourcePath comes from the
            // second.
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref ModelResourcePath);
            s.Parse(LineIndex, ref DeadMatPath);
            s.Parse(LineIndex, ref DeadMatDelayTime);
            s.Parse(LineIndex, ref ModelAudioId);
            s.Parse(LineIndex, ref BulletId);
            s.Parse(LineIndex, ref BaseTexturePath);
            s.Parse(LineIndex, ref BaseLowTexturePath);
        }
    }
}
