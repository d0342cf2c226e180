/*
 * Maps a movie behaviour row to a name, a note, a special type (death or entrance), a terrain
 * count, three flags, a combat point type, two UI show ids, a head sprite name and a rigidbody
 * flag. Through ITableTemplateEnum, the name column is the row's enum string and the note is its
 * comment.
 */
using com.bribevex.SDK;
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateMovieBehaviour : TableTemplateBase, ITableTemplateEnum
    {
        public string MovieBehaviourName;

        public string Note;
        
        public MovieBehaviourSpecialType SpecialType;

        public enum MovieBehaviourSpecialType
        {
            Death,
            Entrance
        }

        public int ExtendedTerrainCount;

        public bool IsRandomTerrain;

        public bool IsLeaveForest;

        public bool IsLeaveBlindage;

        public SceneSubConfig.CombatPointType StandCombatPointType;

        public int TankUIShowId;

        public int NonTankUIShowId;

        public string TankHeadShowSpriteId;

        public bool IsUseRigidbody;

        public TableTemplateMovieBehaviour(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref MovieBehaviourName);
            s.Parse(LineIndex, ref Note);
            // Both enum parses pass their type's invalid value as the default argument. Columns
            // are read in the same order as the fields are declared, so a new column must be added
            // at the matching Parse position.
            s.Parse(LineIndex, ref SpecialType, TypeUtils.GetEnumInvalid<MovieBehaviourSpecialType>());
            s.Parse(LineIndex, ref ExtendedTerrainCount);
            s.Parse(LineIndex, ref IsRandomTerrain);
            s.Parse(LineIndex, ref IsLeaveForest);
            s.Parse(LineIndex, ref IsLeaveBlindage);
            s.Parse(LineIndex, ref StandCombatPointType,  TypeUtils.GetEnumInvalid<SceneSubConfig.CombatPointType>());
            s.Parse(LineIndex, ref TankUIShowId);
            s.Parse(LineIndex, ref NonTankUIShowId);
            s.Parse(LineIndex, ref TankHeadShowSpriteId);
            s.Parse(LineIndex, ref IsUseRigidbody);
        }

        public string EnumString => MovieBehaviourName;

        public string Comment => Note;
    }
}
