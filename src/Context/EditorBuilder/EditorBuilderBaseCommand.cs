/*
 * Base for editor-builder commands; it adds the injected editor-builder model and signal manager
 * to the CommandBase members.
 */
namespace com.bribevex.Context.EditorBuilder
{
    public abstract class EditorBuilderBaseCommand : CommandBase
    {
        [Inject]
        public EditorBuilderModel Model { get; set; }

        [Inject]
        public EditorBuilderSignalManager SignalManager { get; set; }
    }
}
