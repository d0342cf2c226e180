/*
 * Sets up the activity context that ActivityStartSignal starts. It binds the activity signal
 * manager, the model and ActivityStartCommand, and passes in the shared singleton instances of the
 * manager and the model.
 */
using strange.extensions.command.api;
using UnityEngine;

namespace com.bribevex.Context.Game.Activity
{
    public class ActivityContext : SignalMVCSContext<ActivityStartSignal>
    {
        public ActivityContext(MonoBehaviour view)
            : base(view)
        {
        }

        protected override void MapBindings()
        {
            this.MapBindings<ActivitySignalManager,
                   ActivityModel,
                   ActivityStartCommand>
                (Common.Singleton<ActivitySignalManager>.Instance,
                Common.Singleton<ActivityModel>.Instance);
        }
    }
}
