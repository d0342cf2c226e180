/*
 * Shows one broadcast line in the shared column. It writes the injected string into the column's
 * first Text, including inactive children. It then slides the column up with its Tween and, once
 * the slide stops, waits three more seconds before hiding it. If UIModel has no column or either
 * child component is missing, nothing is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK;

namespace com.bribevex.Context.Game.GuangBo
{
    public class GuangBoColumnCommand : GuangBoBaseCommand
    {
        [Inject]public String Content { get; set; }

        public override void Execute()
        {
            if (null != UIModel.GuangBoColumn)
            {
                Tween tween = UIModel.GuangBoColumn.GetComponentInChildren<Tween>(true);
                if (tween == null)
                {
                    LogManager.LogError("tween == null");
                    return;
                }
                
                Text tipsText = UIModel.GuangBoColumn.GetComponentInChildren<Text>(true);
                if (null == tipsText)
                {
                    LogManager.LogError("null == text");
                    return;
                }
                
                LanguageManager.SetText(tipsText, Content);
                // A two-second slide from y -38 up to y 0; only the second vector component
                // changes.
                tween.TweenData.Time = 2;
                tween.TweenData.From = new Vector4(0, -38, 0, 0);
                tween.TweenData.To = new Vector4(0, 0, 0, 0);
                tween.PerformActing();
                
                // Clearing old listeners first keeps repeated executions from stacking several
                // hide callbacks on the same tween.
                tween.OnStop.RemoveAllListeners();
                tween.OnStop.AddListener(() =>
                {
                    ManagerMediator.TaskQueueManager.DelayAction(
                    () =>
                    {
                        GameObjectHelper.SetActiveSilent(UIModel.GuangBoColumn, false);
                        tween.KillActing();
                    },
                    3);
                });
                GameObjectHelper.SetActiveSilent(UIModel.GuangBoColumn, true);
            }
        }
    }
}
