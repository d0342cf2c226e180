/*
 * Drives the scene loading screen: on show it resets or keeps the progress bar, hides the slider
 * when the app config reports the next version, and, once preloading is complete, picks a random
 * loading image pair and hint text from tables. Each frame it raises the bar from the load task
 * queue's percentage without ever lowering it.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using UnityEngine.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Scene
{
    public abstract class SceneBaseUIView : UIView
    {

    }

    public class SceneLoadingUIView : SceneBaseUIView
    {

        #region 变量定义和自动绑定

        [AutoUIInject]
        public Slider Slider;
        [AutoUIInject("Bg/BackgroundLeft")]
        public Image BackgroundLeft;
        [AutoUIInject("Bg/BackgroundRight")]
        public Image BackgroundRight;
        [AutoUIInject]
        public Text Tip;

        #endregion

        #region 框架

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Runs before the preload check, so the bar is reset or kept even when the
            // table-driven content below is skipped.
            Refresh(Singleton<SceneModel>.Instance.NextIsNotResetScrollValue);
          
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
                Slider.gameObject.SetActiveSilent(false);
            }

            if (!Singleton<SceneModel>.Instance.IsPreloadComplete)
                return;
            int lineNum = ManagerMediator.DataManager.GetTableRowCount<TableTemplateLoading>();
            // The integer overload of Random.Range excludes the upper bound, so rows 0 to lineNum
            // − 1 can be picked.
            int rodomLine = UnityEngine.Random.Range(0, lineNum);
            Common.TableTemplateLoading loading = ManagerMediator.DataManager.GetTableDataByLine<Common.TableTemplateLoading>(rodomLine);
            BackgroundLeft.SetSprite(loading.IconLeft);
            BackgroundRight.SetSprite(loading.IconRight);

            int lineNumber = ManagerMediator.DataManager.GetTableRowCount<TableTemplateLoadingText>();
            int rodomLine2 = UnityEngine.Random.Range(0, lineNumber);
            Common.TableTemplateLoadingText hint = ManagerMediator.DataManager.GetTableDataByLine<Common.TableTemplateLoadingText>(rodomLine2);
            Tip.text = hint.Hint;
        }

        protected override void AfterInitAfterShow()
        {

        }

        /// <summary>
        /// Static, so the progress reached survives between view instances and a Refresh with true
        /// can continue from it.
        /// </summary>
        static float _percent = 0f;
        protected override void UpdateView(float deltaTimeInSecond)
        {
            if (Singleton<SceneModel>.Instance.LoadSceneTaskQueue == null)
                return;
            // 枷锁, 防止百分比降低, 因为处理任务队列可能会影响百分比
            _percent = System.Math.Max(_percent, Singleton<SceneModel>.Instance.LoadSceneTaskQueue.ProcessedPercent);
            UpdateProgress(_percent);
        }
        #endregion

        void UpdateProgress(float percent)
        {
            // Truncates to whole percent and caps at full: 0.456 gives 45 and 0.45, and 1.3 gives
            // 100 and 1.0.
            Slider.value = System.Math.Min((long)(percent * 100), 100) * 0.01f;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh(bool nextIsNotResetScrollValue)
        {
            if (!nextIsNotResetScrollValue)
            {
                _percent = 0f;
            }
            UpdateProgress(_percent);
        }
    }
}
