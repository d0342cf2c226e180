/*
 * Maps a sprite row to a name and an atlas path. CalcSpriteIndex then walks every imported row to
 * build the static name-to-id map and to give each sprite its position inside its atlas. IsExist
 * checks that map, so it returns false for every name until CalcSpriteIndex has run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
    public class TableTemplateSprite: TableTemplateBase, ITableTemplateEnum
    {
        public string SpriteName;

        public string AtlasResourcePath;
        
        public int SpriteIndex { get; private set; }

        public static Dictionary<string, int> SpriteNameIds = new Dictionary<string, int>();

        public TableTemplateSprite(int lineIndex) : base(lineIndex)
        {
            
        }

        public override void MapData(ITableSerializer s)
        {
            base.MapData(s);
            s.Parse(LineIndex, ref SpriteName);
            s.Parse(LineIndex, ref AtlasResourcePath);
        }

        public string EnumString => SpriteName;

        public string Comment => SpriteName;
        
        public static void CalcSpriteIndex()
        {
            string lastAtlasName = string.Empty;
            int lastSpriteIndex = -1;
            ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateSprite>(delegate(TableTemplateSprite template)
            {
                // When names repeat, the first template id is kept.
                if (!SpriteNameIds.ContainsKey(template.SpriteName))
                {
                    SpriteNameIds.Add(template.SpriteName, template.TemplateId);
                }
                // Consecutive rows with the same atlas path count up, and a change of path
                // restarts at 0. Atlas paths A, A, B, A yield 0, 1, 0, 0, so rows of one atlas
                // must be contiguous to get distinct indices.
                if (string.CompareOrdinal(template.AtlasResourcePath, lastAtlasName) == 0)
                {
                    ++lastSpriteIndex;
                }
                else
                {
                    lastAtlasName = template.AtlasResourcePath;
                    lastSpriteIndex = 0;
                }
                template.SpriteIndex = lastSpriteIndex;
            });
        }
        
        public static bool IsExist(string name)
        {
            return SpriteNameIds.ContainsKey(name);
        }
    }
}
