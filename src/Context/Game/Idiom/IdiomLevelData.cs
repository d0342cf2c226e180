/*
 * Wraps a serializable list of IdiomData puzzles so they deserialize together.
 */
using System.Collections.Generic;

namespace com.bribevex.Context.Game.Idiom
{
    //每一关数据
    [System.Serializable]
    public class IdiomLevelData
    {
        public List<IdiomData> IdiomDatas = new List<IdiomData>();
    }
}
