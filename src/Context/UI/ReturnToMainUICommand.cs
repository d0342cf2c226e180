/*
 * Returns to the hall's main UI. Inside the hall scene it only opens HallMain through the open-UI
 * signal. From any other scene it sends a scene-change request to the hall, with
 * IsReturnToOldScene set and HallMain named as the UI.
 */
using strange.extensions.command.impl;
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.Game.Scene;

#pragma warning disable CS0649

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 还原命令
    /// </summary>
    public class ReturnToMainUICommand : UIBaseCommand
    {
        #region Public类方法

        public override void Execute()
        {
            if (Singleton<SceneModel>.Instance.CurrentSceneId == SceneId.Hall)
            {
                UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
                {
                    UIName = UIDefine.Name.HallMain
                });
                return;
            }
            Singleton<SceneSignalManager>.Instance.CommandSignalManager.ChangeSceneSignal.Dispatch(
                new ChangeSceneCommand.CommandParam
                {
                    SceneId = SceneId.Hall,
                    IsReturnToOldScene = true,
                    UIName = UIDefine.Name.HallMain
                });
        }

        #endregion
    }
}
