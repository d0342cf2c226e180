/*
 * A scene start command whose Execute does no work when it runs.
 */
using com.bribevex.Common;
using strange.extensions.command.impl;

namespace com.bribevex.Context.Game.Scene
{
    public class SceneStartCommand : CommandBase
    {
        public override void Execute()
        {
        }
    }
}
