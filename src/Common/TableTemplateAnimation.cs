/*
 * Maps one animation row: an enum name, an audio type, and an int column exposed as a bool, with
 * the enum name also used as the row's comment.
 */
using Wintellect.PowerCollections;
using com.a.Utils;
using com.bribevex;

namespace com.bribevex.Common
{
    public class TableTemplateAnimation : TableTemplateBase, ITableTemplateEnum
    {
        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref _animationString);
            // Besides the field, Parse receives the AudioType enum's invalid value from
            // TypeUtils.GetEnumInvalid.
            s.Parse(LineIndex, ref AudioType, TypeUtils.GetEnumInvalid<TableTemplateModelAudio.AudioType>());
            s.Parse(LineIndex, ref _stopPlayWhenAnimationStop);
        }

        public TableTemplateAnimation(int lineIndex) : base (lineIndex)
        {
        }


        private string _animationString;
        public TableTemplateModelAudio.AudioType AudioType;
        private int _stopPlayWhenAnimationStop;
        public bool StopPlayWhenAnimationStop
        {
            get
            {
                // Any non-zero column value reads as true; only 0 reads as false.
                return _stopPlayWhenAnimationStop != 0;
            }
        }


        #region ITableTemplateEnum 成员

        public string EnumString
        {
            get { return _animationString; }
        }

        /// <summary>
        /// Returns the same string as EnumString, because this template has no separate description
        /// field.
        /// </summary>
        public string Comment
        {
            get { return _animationString; }
        }
        #endregion
    }
}
