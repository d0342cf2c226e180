/*
 * Creates and keeps the actors by guid under one root, and destroys them one by one or all at
 * once.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    public class ActorObjectManager
    {
        private const string RootName = "ActorRoot";

        private readonly Dictionary<ulong, IActorController> _actors = new Dictionary<ulong, IActorController>();

        public Transform RootTransform { get; }

        public ActorObjectManager(Transform parent)
        {
            // A new GameObject named ActorRoot is created each time a manager is built, and it is
            // placed under the given parent.
            RootTransform = new GameObject(RootName).transform;
            RootTransform.parent = parent;
        }

        /// <summary>
        /// 按模型表创建UI 3D对象
        /// </summary>
        public IUI3DActorController CreateUI3DActor(int modelId, Camera camera, TransformHelper.TransformData transformData)
        {
            // Looks the model up in the table data by id; a missing row is logged and returns null
            // instead of an actor.
            var modelTemplate = ManagerMediator.DataManager.GetTableData<TableTemplateModel>(modelId);
            if (null == modelTemplate)
            {
                LogManager.LogError("没有模型 ", modelId);
                return null;
            }

            return CreateUI3DActor(modelTemplate.ModelResourcePath, camera, transformData);
        }

        public IUI3DActorController CreateUI3DActor(string prefabResourcePath, Camera camera, TransformHelper.TransformData transformData)
        {
            var actor = new UI3DActorController(ManagerMediator.GuidGenerator.GenerateGUID(ObjectType.Actor),
                prefabResourcePath, camera, transformData);
            // Dictionary.Add throws if the guid is already present, so each generated guid must be
            // new.
            _actors.Add(actor.Guid, actor);
            return actor;
        }

        public void DestroyObjectImmediately(IActorController actorController)
        {
            if (null == actorController) return;

            // Removed from the map before Destroy is called, so the actor is dropped from tracking
            // even if its Destroy throws.
            _actors.Remove(actorController.Guid);
            actorController.Destroy();
        }

        public void Tick(float deltaTimeInSecond)
        {
        }

        public void FixedTick(float deltaTimeInSecond)
        {
        }

        public void Destroy()
        {
            // The values are copied and the map is cleared before the loop, so destroying an actor
            // never changes the collection being walked.
            var actors = new List<IActorController>(_actors.Values);
            _actors.Clear();
            foreach (var actor in actors) actor.Destroy();
        }
    }
}
