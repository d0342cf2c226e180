/*
 * Command that carries an experience gain: the injector supplies a CommandParam whose AddExp
 * value, a long, is the only input, and the override of UIBaseCommand's Execute is the entry
 * point.
 */
using strange.extensions.command.impl;
using UnityEngine;

#pragma warning disable CS0649

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 增加经验提示指令
    /// </summary>
    public class AddExpPromptCommand : UIBaseCommand
    {
        #region 属性

        /// <summary>
        /// 增加经验提示指令参数
        /// </summary>
        [Inject] public CommandParam Param { get; set; }

        #endregion

        #region Public类方法

        public override void Execute()
        {
        }

        #endregion

        #region 内部类
        public class CommandParam
        {
            /// <summary>增加的经验</summary>
            public long AddExp;
        }
        #endregion
    }
}
