/*
 * Game context model singleton, declaring only a parameterless constructor.
 */
using com.bribevex.Common;

namespace com.bribevex.Context.Game
{
    public class GameModel : Singleton<GameModel>
    {
        public GameModel()
        {
        }
    }
}
