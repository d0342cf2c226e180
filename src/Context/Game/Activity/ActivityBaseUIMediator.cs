/*
 * Abstract base for activity UI mediators that gives subclasses the activity model and signal
 * manager through property injection and adds no behavior of its own.
 */
using com.bribevex.Context.UI;
using com.bribevex.Common;
using strange.extensions.mediation.api;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Context.Dialog;
namespace com.bribevex.Context.Game.Activity
{
    public abstract class ActivityBaseUIMediator : UIMediator
    {
        [Inject]
        public ActivityModel Model { get; set; }

        [Inject]
        public ActivitySignalManager SignalManager { get; set; }

        protected ActivityBaseUIMediator()
        {
        }
    }
}
