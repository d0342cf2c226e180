/*
 * Sets up the idiom game module's dependency-injection context, created when a Unity object
 * carrying IdiomRoot wakes. MapBindings registers the module's signal manager, model and start
 * command, then ties each idiom and red-packet screen view to its mediator. The start command's
 * Execute is empty, so starting the context runs no module logic of its own beyond these bindings.
 */
using strange.extensions.context.impl;
using com.bribevex.Common;
using UnityEngine;
using com.bribevex.Context.Game.Login;

namespace com.bribevex.Context.Game.Idiom
{
   /// <summary>
   /// 成语游戏模块启动命令
   /// </summary>
   public class IdiomStartCommand : CommandBase
   {
      /// <summary>
      /// Runs when the module starts; its empty body means every setup step lives in MapBindings.
      /// </summary>
      public override void Execute()
      {

      }
   }
   /// <summary>
    /// 成语游戏的上下文类
    /// </summary>
   public class IdiomContext : SignalMVCSContext<IdiomStartSignal>
   {

      public IdiomContext(MonoBehaviour view) : base(view)
      {
      }
      #region 父类方法重写

      protected override void MapBindings()
      {
         // The model and signal manager handed in are the shared Singleton instances rather than
         // new objects.
         MapBindings<IdiomSignalManager, IdiomModel, IdiomStartCommand>(Singleton<IdiomSignalManager>.Instance,Singleton<IdiomModel>.Instance);
        
         // Each pair ties a view type to the mediator type that drives it, so a new screen for
         // this module needs its own pair here.
         BindUIView<IdiomMainUIView,IdiomMainUIMediator>();
         BindUIView<IdiomFillInTheBlankUIView,IdiomFillInTheBlankUIMediator>();
         BindUIView<IdiomFillInTheBlankSuccessUIView,IdiomFillInTheBlankSuccessUIMediator>();
         BindUIView<IdiomBuyUIView,IdiomBuyUIMediator>();
         BindUIView<IdiomGetTiLiUIView,IdiomGetTiLiUIMediator>();
         BindUIView<IdiomGetSomethingSuccessUIView,IdiomGetSomethingSuccessUIMediator>();
         BindUIView<IdiomRoleLevelUpUIView,IdiomRoleLevelUpUIMediator>();
         BindUIView<IdiomRoleInfoUIView,IdiomRoleInfoUIMediator>();
         BindUIView<IdiomXianYouTuJianUIView,IdiomXianYouTuJianUIMediator>();
         BindUIView<IdiomXianYouInfoUIView,IdiomXianYouInfoUIMediator>();
         BindUIView<IdiomXunXianUIView,IdiomXunXianUIMediator>();
         BindUIView<IdiomRewardUIView,IdiomRewardUIMediator>();
         BindUIView<IdiomDianJiangTaiUIView,IdiomDianJiangTaiUIMediator>();
         BindUIView<IdiomGetHeroSuccessUIView,IdiomGetHeroSuccessUIMediator>();
         BindUIView<RedPacketTiXianJiLuUIView,RedPacketTiXianJiLuUIMediator>();
         BindUIView<RedPacketTiXianUIView,RedPacketTiXianUIMediator>();
      }

      #endregion
      
   }

   /// <summary>
      /// 成语游戏的根物体
      /// </summary>
   public class IdiomRoot : ContextRoot<IdiomRoot, IdiomContext>
   {
      private void Awake()
      {
         // The context is built in Awake with this root as its view.
         Context = new IdiomContext(this);
      }
   }
}
