/*
 * The command bound to the activity start signal. Its Execute is empty, so starting the activity
 * runs nothing here.
 */
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using com.bribevex.Context.UI;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Activity
{
    public class ActivityStartCommand : CommandBase
    {
        public override void Execute()
        {
           
        }
    }
}
