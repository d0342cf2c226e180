/*
 * Base UI mediator giving game mediators an injected GameModel.
 */
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game
{
    public abstract class GameBaseUIMediator : UIMediator
    {
        [Inject] public GameModel Model { get; set; }
    }
}
