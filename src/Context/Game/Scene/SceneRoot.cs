/*
 * Creates the scene context in Awake, with this component as its view.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.Scene
{
    public class SceneRoot : ContextRoot<SceneRoot, SceneContext>
    {
        void Awake()
        {
            Context = new SceneContext(this);
        }
    }
}
