/*
 * Holds one audio id per AudioType for a model and returns them by type. The ids are read as
 * consecutive integer columns in the enum's declaration order.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateModelAudio : TableTemplateBase
    {
        public enum AudioType
        {
            YiDong,
            KaiHuo,
            SiWang,
            MingZhong,
            JiChuan,
            WeiMingZhong,
            TiaoDan,
            TeXieKaiHuo,
            ShaChe
        }

        public TableTemplateModelAudio(int lineIndex) : base(lineIndex)
        {
            
        }

        /// <summary>
        /// There is one slot per AudioType member, nine here, so adding a member adds one more
        /// column to read.
        /// </summary>
        private readonly AudioId[] _audioTypes = new AudioId[TypeUtils.GetEnumCount<AudioType>()];
        
        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            for (var i = 0; i < _audioTypes.Length; i++)
            {
                // Starts at -1 for each column and is cast to AudioId with whatever value Parse
                // leaves in it.
                int audioId = -1;
                s.Parse(LineIndex, ref audioId);
                _audioTypes[i] = (AudioId) audioId;
            }
        }

        public AudioId GetAudioId(AudioType audioType)
        {
            // An undefined value is logged and answered with AudioId's invalid value instead of
            // being used to index the array.
            if (!TypeUtils.IsEnumDefined(audioType))
            {
                LogManager.LogError("Invalid audio type ", audioType);
                return TypeUtils.GetEnumInvalid<AudioId>();
            }
            return _audioTypes[(int) audioType];
        }
    }
}
