/*
 * Scene component that creates the PlayerContext in Awake and passes itself as the context's view.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.Player
{
    public class PlayerRoot : ContextRoot<PlayerRoot, PlayerContext>
    {
        void Awake()
        {
            Context = new PlayerContext(this);
        }
    }
}
