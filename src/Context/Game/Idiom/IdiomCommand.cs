using UnityEngine;

using com.bribevex.UI;
using com.bribevex.Common;
using com.bribevex.Cache;
using com.bribevex.LTDescr;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.Login;
using DG.Tweening;
using UnityEngine.UI;
using SimpleJSON;

namespace com.bribevex.Context.Game.Idiom
{
   /// <summary>
   /// 所有命令的基类
   /// </summary>
   public abstract class IdiomBaseCommand : CommandBase
   {
      /// <summary>
      /// Model  成语游戏模块的model
      /// </summary>
      [Inject]
      public IdiomModel Model { get; set; }

      /// <summary>
      /// SignalManager  成语游戏模块的SignalManager
      /// </summary>
      [Inject]
      public IdiomSignalManager SignalManager { get; set; }
        
      /// <summary>
      /// Service  服务
      /// </summary>
      [Inject]
      public IGSService Service { get; set; }
   }

   /// <summary>
   /// 所有服务器返回消息处理命令的基类
   /// </summary>
   public abstract class IdiomBaseMessageHandleCommand : IdiomBaseCommand,IMessageHandleCommand
   {
      /// <summary>
      /// 消息体
      /// </summary>
      [Inject]
      public object MessageContent { get; set; }
   }
}
