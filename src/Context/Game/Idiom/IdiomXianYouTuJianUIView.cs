/*
 * Shows the god-friend catalogue as a scroll list of every GodFriends template, using more than
 * one prefab. On show it reads a scroll y position and a hero id from the show parameters. It
 * jumps the content to that y when the value is positive. It then hands the table's template ids,
 * title index map and hero id to the scroll view, whose cells are filled by
 * IdiomXianYouTuJianElementView.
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
using Spine.Unity;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomXianYouTuJianUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/Cancel")]
        public EventTriggerListener Cancel;
        [AutoUIInject("Panel/ScrollView")]
        public XianYouTuJianScrollView ScrollView;
        [AutoUIInject("Panel/ScrollView/Viewport/Content")]
        public RectTransform Content;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Both parameters default to -1: then there is no jump, and no cell matches the hero
            // id, so no chip animation plays.
            int y = ShowParams.GetParam(0,-1);
            int heroID = ShowParams.GetParam(1,-1);
            var godFriendsTemplates = TableTemplateGodFriends.GodFriendsTemplates;
            var showTitleIndexDic = TableTemplateGodFriends.GodFriendsTypeShowTitleIndexDic;
            if (y > 0)
            {
                Content.anchoredPosition = new Vector2(0,y);
            }
            ScrollView.Init(godFriendsTemplates, showTitleIndexDic,heroID);
        }

        public class XianYouTuJianScrollView : UIScrollMultiElementView
        {
            private List<int> _templates;
            private Dictionary<string, int> _showTitleIndexDic;

            /// <summary>
            /// Template id of the friend whose chip gain is animated; -1 means none.
            /// </summary>
            private int _dianJiangHeroID;

            public XianYouTuJianScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
                : base(elementViewTransform, onClickDelegate)
            {
            }

            public void Init(List<int> templates, Dictionary<string, int> showTitleIndexDic,int heroID)
            {
                _templates = templates;
                _showTitleIndexDic = showTitleIndexDic;
                _dianJiangHeroID = heroID;
                InitUIWrapContent();
            }

            public override string GetElementPrefabResourcePath()
            {
                return PathUtils.IdiomXianYouTuJianElementViewResourcePath;
            }

            /// <summary>
            /// Chooses the prefab kind for each data index. Cells in the first row of their type's
            /// section get 1; later rows and -1 placeholder entries get 0, matching the element
            /// view's DownPos/UpPos split. Example with MaxPerLine 3 and a title index of 4:
            /// indices 4–6 get 1 and index 7 gets 0.
            /// </summary>
            public override int GetElementIndexFunc(int dataIndex)
            {
                if (_templates[dataIndex] == -1)
                {
                    return 0;
                }
                var template = ManagerMediator.DataManager.GetTableData<TableTemplateGodFriends>(_templates[dataIndex]);
                if (dataIndex >= _showTitleIndexDic[template.Type] + UiMultiWrapContent.MaxPerLine)
                {
                    return 0;
                }
                return 1;
            }

            public override int ElementCount()
            {
                return _templates.Count;
            }

            /// <summary>
            /// Indices outside the template list are ignored.
            /// </summary>
            public override void OnInitializeElement(GameObject go, int elementIndex, bool isRefresh = false)
            {
                if (null == go || elementIndex < 0 || elementIndex >= ElementCount()) {
                    return;
                }

                go.TouchAutoInjectUI<IdiomXianYouTuJianElementView>().Refresh(_templates[elementIndex],_showTitleIndexDic,UiMultiWrapContent.MaxPerLine,elementIndex,_dianJiangHeroID);
            }
        }
    }
}
