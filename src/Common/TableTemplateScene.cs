/*
 * Maps a scene row to a name, a config path, scene and day types, two background music ids and two
 * entrance animation paths. One column between the music ids and the animation paths is skipped.
 * The scene name is both the enum string and the comment. GetFirstCombatScene reads the loaded
 * table through DataManager, so it only finds a scene once this table has been imported.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateScene: TableTemplateBase, ITableTemplateEnum
    {
        public string SceneName;

        public string SceneConfigResourcePath;

        public SceneType SceneType;
        
        public DayType DayType;

        public AudioId NormalBgmAudioId;

        public AudioId SpecialBgmAudioId;

        public string BigEntranceAnimationPath;

        public string SmallEntranceAnimationPath;

        public TableTemplateScene(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref SceneName);
            s.Parse(LineIndex, ref SceneConfigResourcePath);
            s.Parse(LineIndex, ref SceneType, TypeUtils.GetEnumInvalid<SceneType>());
            s.Parse(LineIndex, ref DayType, TypeUtils.GetEnumInvalid<DayType>());
            s.Parse(LineIndex, ref NormalBgmAudioId, TypeUtils.GetEnumInvalid<AudioId>());
            s.Parse(LineIndex, ref SpecialBgmAudioId, TypeUtils.GetEnumInvalid<AudioId>());
            s.SkipField(LineIndex);
            s.Parse(LineIndex, ref BigEntranceAnimationPath);
            s.Parse(LineIndex, ref SmallEntranceAnimationPath);
        }

        public string EnumString => SceneName;

        public string Comment => SceneName;

        public static SceneId GetFirstCombatScene()
        {
            var invalid = TypeUtils.GetEnumInvalid<SceneId>();
            // Scans rows by line index, not by id. If rows 0 and 1 are non-combat and row 2 is
            // combat, it returns row 2's TemplateId cast to SceneId.
            for (var i = 0; i < ManagerMediator.DataManager.GetTableRowCount<TableTemplateScene>(); ++i)
            {
               var template = ManagerMediator.DataManager.GetTableDataByLine<TableTemplateScene>(i);
               if (template.SceneType == Common.SceneType.Combat)
               {
                   return (SceneId)template.TemplateId;
               }
            }
            // Reached only when no row has SceneType Combat.
            return invalid;
        }
    }
}
