/*
 * Declares the UI signals and wires them into the UI context. UISignalManager is a singleton
 * holding one signal per UI request, from opening and closing panels to prompts, message boxes, 3D
 * actors and the scene background. UIContext binds each of these signals to a command class, so
 * dispatching a signal runs its command, and pairs the message box views with their mediators.
 * UIStartSignal is the context's start signal.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// UIPanel加载完毕了
    /// </summary>
    public class UIStartSignal : Signal { }

    /// <summary>
    /// The signals are readonly and created with the singleton, so the command bindings made
    /// against them in UIContext cannot be undone by replacing a field.
    /// </summary>
    public class UISignalManager : Singleton<UISignalManager>
    {
        /// <summary>
        /// 打开一个UI面板
        /// </summary>
        public readonly Signal<OpenUICommand.CommandParam> OpenUISignal = new Signal<OpenUICommand.CommandParam>();
        
        /// <summary>
        /// 打开上一个UI面板
        /// </summary>
        public readonly Signal<UIDefine.Name> BackOpenFormerUIsSignal = new Signal<UIDefine.Name>();
        
        /// <summary>
        /// 关闭一个UI面板
        /// </summary>
        public readonly Signal<UIDefine.Name> CloseUISignal = new Signal<UIDefine.Name>();
        /// <summary>
        /// 关闭面板并提示
        /// </summary>
        public readonly Signal<UIDefine.Name> CloseUIAndPromptSignal = new Signal<UIDefine.Name>();

        /// <summary>
        /// 切换场景前, 关闭所有UI界面
        /// </summary>
        public readonly Signal CloseAllUIBeforeChangeSceneSignal = new Signal();
        
        /// <summary>
        /// 显示/隐藏所有UI界面
        /// </summary>
        public readonly Signal<bool> ShowHideAllUISignal = new Signal<bool>();
        
        /// <summary>
        /// 提示UI
        /// </summary>
        public readonly Signal<string> ShowPromptSignal = new Signal<string>();
        
        /// <summary>
        /// 气泡提示UI
        /// </summary>
        public readonly Signal<string,Transform> QiPaoSignal = new Signal<string,Transform>();
        /// <summary>
        /// 信息框UI
        /// </summary>
        public readonly Signal<OpenMessageBoxCommand.CommandParam> OpenMessageBoxSignal = new Signal<OpenMessageBoxCommand.CommandParam>();

        /// <summary>
        /// 回到主界面
        /// </summary>
        public readonly Signal ReturnToMainUISignal = new Signal();

        /// <summary>
        /// 显示3DActor
        /// </summary>
        public readonly Signal<IUI3DActorController> ShowUI3DActorSignal = new Signal<IUI3DActorController>();

        /// <summary>
        /// 隐藏3DActor
        /// </summary>
        public readonly Signal<IUI3DActorController> HideUI3DActorSignal = new Signal<IUI3DActorController>();

        /// <summary>
        /// 显示/隐藏场景背景
        /// </summary>
        public readonly Signal<bool, SpriteId> ShowOrHideSceneBackgroundSignal = new Signal<bool, SpriteId>();

        /// <summary>
        /// 提示经验增加UI
        /// </summary>
        public readonly Signal<AddExpPromptCommand.CommandParam> AddExpPromptSignal = new Signal<AddExpPromptCommand.CommandParam>();
        /// <summary>
        /// 提示战力变化
        /// </summary>
        public readonly Signal<ZhanLiChangePromptCommand.CommandParam> ZhanLiChangePromptSignal = new Signal<ZhanLiChangePromptCommand.CommandParam>();
    }

    /// <summary>
    /// UIRoot creates this context in its Awake, passing itself as the view.
    /// </summary>
    public class UIContext : SignalMVCSContext<UIStartSignal>
    {
        public UIContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            // Passes the UISignalManager and UIModel singleton instances to the base mapping along
            // with UIStartCommand; the bindings below use the same UISignalManager instance, so
            // code that dispatches on it triggers these commands.
            MapBindings<UISignalManager, UIModel, UIStartCommand>(Singleton<UISignalManager>.Instance,
                Singleton<UIModel>.Instance);

            // With StrangeIoC signal commands, each Dispatch creates the bound command and injects
            // the signal's arguments into it, so a signal left out of this list has no command to
            // run.
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.OpenUISignal).To<OpenUICommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.BackOpenFormerUIsSignal).To<BackOpenFormerUIsCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.CloseUISignal).To<CloseUICommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.CloseUIAndPromptSignal).To<CloseUIAndPromptCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.CloseAllUIBeforeChangeSceneSignal).To<CloseAllUIBeforeChangeSceneCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ShowPromptSignal).To<ShowPromptCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ShowHideAllUISignal).To<ShowHideAllUICommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.QiPaoSignal).To<QiPaoCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.OpenMessageBoxSignal).To<OpenMessageBoxCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ReturnToMainUISignal).To<ReturnToMainUICommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ShowUI3DActorSignal).To<ShowUI3DActorCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.HideUI3DActorSignal).To<HideUI3DActorCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.AddExpPromptSignal).To<AddExpPromptCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ZhanLiChangePromptSignal).To<ZhanLiChangePromptCommand>();
            CommandBinder.Bind(Singleton<UISignalManager>.Instance.ShowOrHideSceneBackgroundSignal).To<ShowOrHideSceneBackgroundCommand>();

            // Pairs each message box view type with its own mediator class.
            BindUIView<MessageBoxUIView, MessageBoxUIMediator>();
            BindUIView<MessageBox1UIView, MessageBox1UIMediator>();
            BindUIView<MessageBox2UIView, MessageBox2UIMediator>();
            BindUIView<MessageBox3UIView, MessageBox3UIMediator>();
            BindUIView<MessageTextBoxUIView, MessageTextBoxUIMediator>();
            BindUIView<MessageBoxBuyUIView, MessageBoxBuyUIMediator>();
            BindUIView<MessageBoxConnectionUIView, MessageBoxConnectionUIMediator>();
        }
    }
}
