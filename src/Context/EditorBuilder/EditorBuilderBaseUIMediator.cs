/*
 * Base for editor-builder UI mediators; it adds the injected editor-builder model and signal
 * manager on top of UIMediator.
 */
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex.Context.EditorBuilder
{
    public  abstract class EditorBuilderBaseUIMediator : UIMediator
    {
        [Inject]
        public EditorBuilderModel Model { get; set; }

        [Inject]
        public EditorBuilderSignalManager SignalManager { get; set; }
    }
}
