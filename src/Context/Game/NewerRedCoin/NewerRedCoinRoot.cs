/*
 * Unity component that creates the red coin context for itself in Awake.
 */
using com.bribevex.Common;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class NewerRedCoinRoot : ContextRoot<NewerRedCoinRoot, NewerRedCoinContext>
    {
        private void Awake()
        {
            Context = new NewerRedCoinContext(this);
        }
    }
}
