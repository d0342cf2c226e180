/*
 * Hides each active UI view, newest first, skipping null entries and entries with no view. It then
 * clears the active list and the full-screen and pop-up name records.
 */
using com.bribevex.Common;
namespace com.bribevex.Context.UI
{
    public class CloseAllUIBeforeChangeSceneCommand : UIBaseCommand
    {
        public override void Execute()
        {
            for (int i = UIModel.ActiveUIViews.Count - 1; i >= 0; --i)
            {
                if (null==UIModel.ActiveUIViews[i]||
                    null==UIModel.ActiveUIViews[i].UIView)
                    continue;

                UIModel.ActiveUIViews[i].UIView.Hide();
            }
            UIModel.ActiveUIViews.Clear();

            UIModel.FullScreenUINames.Clear();
            UIModel.PopupUINames.Clear();
        }
    }
}
