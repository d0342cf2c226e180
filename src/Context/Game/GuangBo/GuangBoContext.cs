/*
 * Wires the GuangBo context. It maps the signal manager, model and start command through the base
 * helper, then binds the column signal to GuangBoColumnCommand and the top-notice signal to
 * TopNoticeCommand, so the dispatched string becomes the command's injected Content.
 */
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.GuangBo
{
    public class GuangBoContext : SignalMVCSContext<GuangBoStartSignal>
    {
        public GuangBoContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            MapBindings<GuangBoSignalManager, GuangBoModel, GuangBoStartCommand>(Singleton<GuangBoSignalManager>.Instance,
                Singleton<GuangBoModel>.Instance);

            CommandBinder.Bind(Singleton<GuangBoSignalManager>.Instance.CommandSignalManager.GuangBoColumnSignal).To<GuangBoColumnCommand>();

            CommandBinder.Bind(Singleton<GuangBoSignalManager>.Instance.CommandSignalManager.TopNoticeSignal).To<TopNoticeCommand>();
        }
    }
}
