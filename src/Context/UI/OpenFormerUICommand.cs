/*
 * UI command with no injected inputs; it derives from UIBaseCommand and supplies its own Execute
 * override.
 */
using strange.extensions.command.impl;
using com.bribevex.Common;
using UnityEngine;

#pragma warning disable CS0649

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 打开以前的界面
    /// </summary>
    public class OpenFormerUICommand : UIBaseCommand
    {
        #region Public类方法

        public override void Execute()
        {
        }

        #endregion
    }
}
