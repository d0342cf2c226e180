/*
 * Implements IGSService with no members; GameContext binds it as a cross-context singleton.
 */
using IFix;

namespace com.bribevex.Context.Game
{
    public class GSService : IGSService
    {
        public GSService()
        {
        }
    }
}
