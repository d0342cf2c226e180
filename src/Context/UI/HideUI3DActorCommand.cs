/*
 * Tears down the UI stage of a 3D actor. When a floor exists, the actor is detached and reset, the
 * floor is destroyed and the reference is cleared. Without a floor, nothing happens.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine;
using com.bribevex.SDK;

#pragma warning disable CS0649

namespace com.bribevex.Context.UI
{
    /// <summary>3D界面角色隐藏指令</summary>
    public class HideUI3DActorCommand : UIBaseCommand
    {
        #region 属性

        /// <summary>3DUI视图</summary>
        [Inject]
        public IUI3DActorController IUI3DActorController { get; set; }

        #endregion

        #region Public类方法

        public override void Execute()
        {
            if (null == IUI3DActorController.UIFloor)
            {
                return;
            }

            // The actor is detached first because it sits under the floor's stand, and destroying
            // the floor would destroy it too.
            IUI3DActorController.Transform.parent = null;
            TransformHelper.Reset(IUI3DActorController.Transform);
            UnityEngine.Object.Destroy(IUI3DActorController.UIFloor.gameObject);
            IUI3DActorController.UIFloor = null;
        }

        #endregion
    }
}
