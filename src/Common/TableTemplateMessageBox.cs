/*
 * Describes a message box row: an enum name, the UIDefine.Name of the window to use, six text ids
 * (title, two content lines, a warning and two button labels) and a close flag. Each text property
 * calls LanguageManager.ToContent on every access, so it returns whatever LanguageManager gives at
 * that moment. Through ITableTemplateEnum, the first column names the row and the resolved first
 * content line serves as its comment.
 */
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateMessageBox : TableTemplateBase, ITableTemplateEnum
    {
        private string _enumString;
        
        public UIDefine.Name UIName;
        public int TitleId;
        public int Content1Id;
        public int Content2Id;
        public int WarningContentId;
        public int ConfirmTextId;
        public int CancelTextId;
        public bool IsClose;

        public string Title => LanguageManager.ToContent(TitleId);

        public string Content1 => LanguageManager.ToContent(Content1Id);

        public string Content2 => LanguageManager.ToContent(Content2Id);

        public string WarningContent => LanguageManager.ToContent(WarningContentId);

        public string ConfirmText => LanguageManager.ToContent(ConfirmTextId);

        public string CancelText => LanguageManager.ToContent(CancelTextId);

        public TableTemplateMessageBox(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref _enumString);
            s.Parse(LineIndex, ref UIName, TypeUtils.GetEnumInvalid<UIDefine.Name>());
            // Columns are read strictly in order. One skipped column comes before each text id,
            // and two come before Content2Id.
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref TitleId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref Content1Id);
            s.SkipField(LineIndex);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref Content2Id);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref WarningContentId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref ConfirmTextId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref CancelTextId);
            s.Parse(LineIndex, ref IsClose);
        }

        public string EnumString => _enumString;

        public string Comment => Content1;
    }
}
