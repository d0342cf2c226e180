/*
 * Parameterless signal that GameContext.Start dispatches to begin game startup.
 */
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game
{
    public class GameStartSignal : Signal
    {
    }
}
