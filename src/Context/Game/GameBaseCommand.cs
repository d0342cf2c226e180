/*
 * Base for game commands, giving each an injected GameModel and IGSService.
 */
using com.bribevex.Common;
using strange.extensions.command.impl;

namespace com.bribevex.Context.Game
{
    public abstract class GameBaseCommand : CommandBase
    {
        [Inject]
        public GameModel Model { get; set; }

        [Inject]
        public IGSService Service { get; set; }
    }
}
