/*
 * Starts a scene preload by clearing the model's completion flags and then running two coroutines
 * side by side. One coroutine loads the scene through the dynamic scene manager. The other runs
 * the step for the scene type and then deletes every prefab pool that no step marked as used.
 * Every pool known to the scene pool manager starts out marked false, and
 * Model.UsePreloadedPrefabPool marks a pool as kept. Each coroutine sets its own flag on the model
 * when it finishes, so the preload is complete only once both flags are true.
 */
using System.Collections;
using com.bribevex.Common;
using com.bribevex.Context.Game.Combat;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using UnityEngine;
using strange.extensions.command.impl;

namespace com.bribevex.Context.Game.Scene
{
    public class PreloadSceneCommand : SceneBaseCommand
    {
        /// <summary>
        /// These animation ids are loaded on every UDFAnimation found under a tank model, both for
        /// the animation data and for its effects.
        /// </summary>
        private static readonly AnimationId[] _preloadAnimationIds = { AnimationId.Walk, AnimationId.Stand, AnimationId.Stop, AnimationId.Turn };

        public override void Execute()
        {
            // Both flags are cleared before either coroutine starts, so a true value left from an
            // earlier load cannot be read as this load being done.
            Model.IsPreloadSceneComplete = false;
            Model.IsPreloadOtherComplete = false;
            // Rebuilds the used-pool table keyed by pool name, with every pool the manager holds
            // starting out as unused (false).
            Model.PreloadedPrefabPools.Clear();
            foreach (var itor in ManagerMediator.ScenePreloadedPrefabPoolManager.Prefabs)
            {
                Model.PreloadedPrefabPools.Add(itor.Value.Name, false);
            }

            // The two coroutines are not chained: they run at the same time and can finish in
            // either order.
            ContextEntranceUtils.StaticStartCoroutine(PreloadSceneAsync());
            ContextEntranceUtils.StaticStartCoroutine(PreloadOtherAsync());
        }

        private IEnumerator PreloadSceneAsync()
        {
            LogManager.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "=====》场景预加载场景总时间");
            yield return ManagerMediator.DynamicSceneManager.PreloadSceneAsync();
            LogManager.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "=====》场景预加载场景总时间");
            Model.IsPreloadSceneComplete = true;
        }

        private IEnumerator PreloadOtherAsync()
        {
            LogManager.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "=====》场景预加载其他总时间");
            // Game scenes and any unlisted type skip the type-specific step and go straight to
            // deleting unused pools.
            switch (Model.Template.SceneType)
            {
                case SceneType.Game:
                    break;
                case SceneType.Hall:
                    yield return PreloadHallAsync();
                    break;
                case SceneType.Combat:
                    yield return PreloadCombatAsync();
                    break;
                case SceneType.Login:
                    yield return PreloadLoginAsync();
                    break;
                default:
                    break;
            }

            // A pool still marked false after the type-specific step was not claimed by any
            // preload, so it is deleted from the scene pool manager. Pools marked through
            // UsePreloadedPrefabPool are kept for the new scene.
            foreach (var itor in Model.PreloadedPrefabPools)
            {
                if (!itor.Value)
                {
                    ManagerMediator.ScenePreloadedPrefabPoolManager.DeletePrefabPool(itor.Key);
                }
            }

            LogManager.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "=====》场景预加载其他总时间");
            // The flag is set only after the pool cleanup, so anyone watching never sees
            // completion while pools are still being removed.
            Model.IsPreloadOtherComplete = true;
        }

        private IEnumerator PreloadLoginAsync()
        {
            yield return null;
        }

        private IEnumerator PreloadHallAsync()
        {
            yield return null;
        }

        private IEnumerator PreloadCombatAsync()
        {
            yield return null;
        }

        /// <summary>
        /// Loads a model's prefab into the scene pool by template id and marks that pool as kept.
        /// It returns early if the template is missing or a pool already exists for its resource
        /// path, so each path is loaded at most once per pool manager.
        /// </summary>
        private IEnumerator PreloadModelAsync(int modelId)
        {
            LogManager.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadModelAsync");
            var modelTemplate = ManagerMediator.DataManager.GetTableData<TableTemplateModel>(modelId);
            if (modelTemplate == null) yield break;

            if (ManagerMediator.ScenePreloadedPrefabPoolManager.GetPrefabPool(modelTemplate.ModelResourcePath) != null) yield break;
            yield return ManagerMediator.ScenePreloadedPrefabPoolManager.PreloadAsync(modelTemplate.ModelResourcePath);
            // Marking the pool here stops the cleanup loop in PreloadOtherAsync from deleting it,
            // as long as this runs before that loop.
            Model.UsePreloadedPrefabPool(modelTemplate.ModelResourcePath);
            LogManager.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadModelAsync");
        }

        /// <summary>
        /// Creates a pool for the model and spawns one instance from it. The instance's animations,
        /// animation effects and audio are loaded, and then the instance is returned to the pool.
        /// </summary>
        private IEnumerator PreloadTankModelAsync(int modelId)
        {
            LogManager.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadTankModelAsync");
            var modelTemplate = ManagerMediator.DataManager.GetTableData<TableTemplateModel>(modelId);
            if (modelTemplate == null) yield break;

            if (ManagerMediator.ScenePreloadedPrefabPoolManager.GetPrefabPool(modelTemplate.ModelResourcePath) != null) yield break;
            var prefabPool = ManagerMediator.ScenePreloadedPrefabPoolManager.NewPrefabPool(modelTemplate.ModelResourcePath);
            GameObject modelGo = null;
            // SpawnAsync hands the instance back through the callback. If the callback never runs,
            // modelGo stays null and the spawn is treated as failed.
            yield return prefabPool.SpawnAsync(true, null, (go) =>
            {
                modelGo = go;
            });
            if (null == modelGo)
            {
                LogManager.LogError("Fail to spawn from prefab pool ", modelTemplate.ModelResourcePath);
                yield break;
            }

            var animations = modelGo.GetComponentsInChildren<UDFAnimation>();
            foreach (var animation in animations)
            {
                // Animations are handled one after another: each one waits for its animation data
                // and then for its effect display.
                yield return animation.PreloadAsync(_preloadAnimationIds);
                yield return animation.PreloadEffectShowAsync(_preloadAnimationIds);
            }
            yield return PreloadModelAudioAsync(modelId);

            // Hides the preload effects on every animation found under the instance before it is
            // despawned back into the pool.
            foreach (var animation in modelGo.GetComponentsInChildren<UDFAnimation>())
            {
                animation.PreloadEffectHide();
            }
            prefabPool.Despawn(modelGo);
            LogManager.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadTankModelAsync");
        }

        /// <summary>
        /// Loads every audio clip that a model's audio template points to. Ids not defined in their
        /// enum are skipped, and so are ids with no TableTemplateAudio row. RAudioClipLoader.Load
        /// is called without yielding, so the loop itself runs within one frame.
        /// </summary>
        private IEnumerator PreloadModelAudioAsync(int modelId)
        {
            LogManager.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadModelAudioAsync");
            var modelTemplate = ManagerMediator.DataManager.GetTableData<TableTemplateModel>(modelId);
            if (modelTemplate == null) yield break;

            var audioTemplate = ManagerMediator.DataManager.GetTableData<TableTemplateModelAudio>(modelTemplate.ModelAudioId);
            if (audioTemplate == null) yield break;

            // The loop casts each index from 0 to count-1 to AudioType. It covers every member
            // only if the enum's values run without gaps from zero.
            for (int i = 0; i < TypeUtils.GetEnumCount<TableTemplateModelAudio.AudioType>(); ++i)
            {
                var audioId = audioTemplate.GetAudioId((TableTemplateModelAudio.AudioType)i);
                if (!TypeUtils.IsEnumDefined(audioId))
                {
                    continue;
                }
                var resourceTemplate = ManagerMediator.DataManager.GetTableData<TableTemplateAudio>((int)audioId);
                if (resourceTemplate != null)
                {
                    RAudioClipLoader.Load(resourceTemplate.ResourcePath);
                }
            }
            LogManager.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadModelAudioAsync");
        }

        /// <summary>
        /// Preloads an effect's resource through the effect manager. Templates with an id outside 1
        /// to 19998 (for example 0 or 19999), or with an empty resource path, return without
        /// loading anything.
        /// </summary>
        private IEnumerator PreloadBattleEffectAsync(TableTemplateEffect template)
        {
            LogManager.Instance.StartSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadBattleEffectAsync");
            if (template.TemplateId <= 0 || template.TemplateId >= 19999) yield break;
            if (string.IsNullOrEmpty(template.EffectDatabaseValue.EffectResourcePath)) yield break;
            yield return ManagerMediator.EffectManager.PreloadAsync(template.EffectDatabaseValue.EffectResourcePath);
            LogManager.Instance.PrintSingleStepWatch(LogManager.StopWatchType.PreloadSceneSingleDetail, "PreloadBattleEffectAsync");
        }
    }
}
