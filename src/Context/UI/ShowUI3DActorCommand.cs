/*
 * Places a 3D actor in front of a UI camera. A floor object named after the controller's Guid is
 * parented to the camera, a Stand child under it takes the stored transform data, and the actor is
 * parented under the stand. The floor is kept as UIFloor, which HideUI3DActorCommand destroys
 * after detaching the actor.
 */
using System;
using strange.extensions.command.impl;
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;

#pragma warning disable CS0649

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 显示3D界面角色指令
    /// </summary>
    public class ShowUI3DActorCommand : UIBaseCommand
    {
        #region 属性

        /// <summary>
        /// 3DUI视图
        /// </summary>
        [Inject]
        public IUI3DActorController IUI3DActorController { get; set; }

        #endregion

        #region Public类方法

        public override void Execute()
        {
            // 校验摄像机
            if (null == IUI3DActorController.Camera)
            {
                LogManager.LogError("没有摄像机");
                return;
            }

            // 创建框架
            var floorGameObject = new GameObject(IUI3DActorController.Guid.ToString());
            floorGameObject.transform.parent = IUI3DActorController.Camera.transform;
            TransformHelper.Reset(floorGameObject.transform);
            IUI3DActorController.UIFloor = floorGameObject.transform;

            // 创建站台
            var standGameObject = new GameObject("Stand");
            standGameObject.transform.parent = floorGameObject.transform;
            TransformHelper.Reset(standGameObject.transform);

            // 设置站台
            IUI3DActorController.TransformData.Load(standGameObject.transform);

            // 放置对象
            IUI3DActorController.Transform.parent = standGameObject.transform;

            TransformHelper.Reset(IUI3DActorController.Transform);
            
            // Layer 8 is set on the floor after the actor is attached, so the actor is already
            // under the floor when this call runs.
            GameObjectHelper.SetLayer(floorGameObject, 8, true);
        }

        #endregion
    }
}
