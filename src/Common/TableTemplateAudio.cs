/*
 * Maps one audio row of enum name, file path, audio type, loop and fade flags and default volume.
 * After parsing, it derives ResourcePath from the file path.
 */
using com.bribevex.SDK.Audio;

namespace com.bribevex.Common
{
    public class TableTemplateAudio : TableTemplateBase, ITableTemplateEnum
    {
        public TableTemplateAudio(int lineIndex)
            : base(lineIndex)
        { 
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            // The Parse calls take the row's columns in sequence, so this order must match the
            // table's column order.
            s.Parse(LineIndex, ref _audioEnumString);
            s.Parse(LineIndex, ref _audioPath);
            s.Parse(LineIndex, ref AudioType, TypeUtils.GetEnumInvalid<AudioManager.AudioTypeSource.AudioType>());
            s.Parse(LineIndex, ref IsLoop);
            s.Parse(LineIndex, ref IsFadeIn);
            s.Parse(LineIndex, ref IsFadeOut);
            s.Parse(LineIndex, ref DefaultVolume);

            // This runs after every Parse call, so it uses the path just read for this row.
            ResourcePath = PathUtils.GetResourcePathFromAudioPath(_audioPath);
        }

        
        private string _audioEnumString;
        private string _audioPath;
        public AudioManager.AudioTypeSource.AudioType AudioType;

        public bool IsLoop;
        public bool IsFadeIn;
        public bool IsFadeOut;
        public float DefaultVolume;

        public string ResourcePath { get; private set; }

        #region ITableTemplateEnum 成员

        public string EnumString
        {
            get { return _audioEnumString; }
        }

        /// <summary>
        /// The comment for an audio entry is its file path, not a separate description.
        /// </summary>
        public string Comment
        {
            get { return _audioPath; }
        }
        #endregion
    }
}
