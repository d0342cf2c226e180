/*
 * Abstract bases for activity commands. Each gets the shared activity model, the signal manager
 * and IGSService through property injection. The message variant also receives the message payload
 * as an untyped object that subclasses must cast.
 */
using strange.extensions.command.api;
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;
using SevenZip;
using com.bribevex.SDK.UI.View;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Activity
{
  public abstract class ActivityBaseCommand : CommandBase
    {
        [Inject]
        public ActivityModel Model { get; set; }
        [Inject]
        public ActivitySignalManager SignalManager { get; set; }
        [Inject]
        public IGSService Service { get; set; }
        protected ActivityBaseCommand() { }
    }
    public abstract class ActivityBaseMessageHandleCommand : ActivityBaseCommand, IMessageHandleCommand
    {
        [Inject]
        public object MessageContent { get; set; }
    }
}
