/*
 * Declares the editor builder's start signal and a singleton signal manager. The manager holds
 * nested command and view manager objects that declare no members and are created along with it.
 */
using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.EditorBuilder
{
    public class EditorBuilderStartSignal : Signal { }
    public class EditorBuilderSignalManager : Singleton<EditorBuilderSignalManager>
    {
        public class CommandManager
        {
        }

        public class ViewManager
        {
        }

        public CommandManager CommandSignalManager = new CommandManager();
        public ViewManager ViewSignalManager = new ViewManager();
    }
}
