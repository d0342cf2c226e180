/*
 * Role table rows, plus static lookups built from them. MapData reads each row, skipping two
 * columns. Name and Desc are resolved through LanguageManager on every access. ProcessingData
 * rebuilds four static indexes from all loaded rows: by Type, by Level for ROLE and HOME rows, and
 * by FinishLevel. It has to run after the table is loaded, and each run starts from empty
 * dictionaries.
 */
using System.Collections.Generic;
using com.bribevex.Context.Game.Idiom;

namespace com.bribevex.Common
{
    public class TableTemplateRole : TableTemplateBase
    {
        public int FinishLevel;
        public IdiomYangChengType Type;
        public int Level;
        public int NameId;
        public string Name
        {
            get { return LanguageManager.ToContent(NameId); }
        }
        public int DescId;
        public string Desc
        {
            get { return LanguageManager.ToContent(DescId); }
        }
        public string ChangJingBg;
        public string PsIcon;
        public TableTemplateRole(int lineIndex)
            : base(lineIndex)
        {
        }

        public static readonly Dictionary<IdiomYangChengType, List<TableTemplateRole>> RoleTemplates =
            new Dictionary<IdiomYangChengType, List<TableTemplateRole>>();
        public static readonly Dictionary<int, TableTemplateRole> RoleLevelTemplates = new Dictionary<int, TableTemplateRole>();
        public static readonly Dictionary<int, TableTemplateRole> HomeLevelTemplates = new Dictionary<int, TableTemplateRole>();
        public static readonly Dictionary<int, TableTemplateRole> RoleFinishLevelTemplates = new Dictionary<int, TableTemplateRole>();

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref FinishLevel);
            s.Parse(LineIndex, ref Type, TypeUtils.GetEnumInvalid<IdiomYangChengType>());
            s.Parse(LineIndex, ref Level);
            // The column after Level and the one after NameId are present in the table but not
            // stored. Removing either skip would misalign every later field.
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref NameId);
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref DescId);
            s.Parse(LineIndex, ref ChangJingBg);
            s.Parse(LineIndex, ref PsIcon);
        }

        public override void PostImportData()
        {

        }

        public static void ProcessingData()
        {
            RoleTemplates.Clear();
            RoleLevelTemplates.Clear();
            HomeLevelTemplates.Clear();
            RoleFinishLevelTemplates.Clear();

            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateRole>(template =>
            {
                // Every row goes into its Type's list, in iteration order.
                if (false == RoleTemplates.ContainsKey(template.Type))
                    RoleTemplates.Add(template.Type, new List<TableTemplateRole>());
                RoleTemplates[template.Type].Add(template);

                // When levels repeat, the first row seen wins and later ones are ignored, instead
                // of throwing as Dictionary.Add would.
                if (template.Type == IdiomYangChengType.ROLE && false == RoleLevelTemplates.ContainsKey(template.Level))
                    RoleLevelTemplates.Add(template.Level, template);

                if (template.Type == IdiomYangChengType.HOME && false == HomeLevelTemplates.ContainsKey(template.Level))
                    HomeLevelTemplates.Add(template.Level, template);

                // FinishLevel 0 means the row has none, so it is not indexed.
                if (0 != template.FinishLevel && false == RoleFinishLevelTemplates.ContainsKey(template.FinishLevel))
                    RoleFinishLevelTemplates.Add(template.FinishLevel, template);
            }, null);
        }
    }
}
