/*
 * Labels the buttons with distinct random lines from the IdiomXuanXiuText entry. When one is
 * clicked, it draws a ChouXianYou reward from the model and opens the IdiomGetSomethingSuccess
 * screen with it. The Ps object is hidden on show and turned on one second later.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.context.api;
using strange.extensions.mediation.api;
using DG.Tweening;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomXunXianUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/Buttons/Xun?",1,4)]
        public EventTriggerListener[] XunButtons;
        [AutoUIInject("Panel/Buttons/Xun?/Img/Txt",1,4)]
        public Text[] XunTxts;
        [AutoUIInject(nameof(Ps))]
        public GameObject Ps;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            GameObjectHelper.SetActiveSilent(Ps,false);
            // Entries in the text are separated by '|'.
            List<string> xunXians = ManagerMediator.TextDict.GetString(TextDictType.IdiomXuanXiuText).Split('|').ToList();
            List<int> indexs = new List<int>();
            // Each label gets a line no other label has: a drawn index is redrawn while it is
            // already used. The split text must therefore hold at least XunTxts.Length entries.
            for (int i = 0; i < XunTxts.Length; i++)
            {
                int xunXianIndex = UnityEngine.Random.Range(0, xunXians.Count);
                while (indexs.Contains(xunXianIndex))
                {
                    xunXianIndex = UnityEngine.Random.Range(0, xunXians.Count);
                }
                indexs.Add(xunXianIndex);
                XunTxts[i].text = xunXians[xunXianIndex];
            }

            ManagerMediator.TaskQueueManager.DelayAction(() =>
            {
                GameObjectHelper.SetActiveSilent(Ps, true);
            }, 1f);
        }

        internal void XunXian(int clickIndex)
        {
            int templateId = Model.GetChouXianYouTemplateId();

            var template = ManagerMediator.DataManager.GetTableData<TableTemplateChouXianYou>(templateId);
            // A missing template stops here without opening anything.
            if (template == null)
            {
                return;
            }

            // The third show parameter is the model's god-friend id only when the item id is 6,
            // and 0 otherwise.
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam()
            {
                UIName = UIDefine.Name.IdiomGetSomethingSuccess,
                ShowParams = new object[] { template.ItemId, template.Count ,template.ItemId == 6 ? Model.GetGodFirendId():0}
            });
        }
    }
}
