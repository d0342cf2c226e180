/*
 * Abstract base for activity views that injects the activity model and signal manager, so
 * subclasses can read state and raise signals directly.
 */
using com.bribevex.SDK.UI.View;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace com.bribevex.Context.Game.Activity
{
    public abstract class ActivityBaseUIView : com.bribevex.Context.UI.UIView
    {
        [Inject]
        public ActivityModel Model { get; set; }

        [Inject]
        public ActivitySignalManager SignalManager { get; set; }

        protected ActivityBaseUIView()
        {
        }
    }
}
